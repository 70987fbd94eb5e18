/*
 * UI state that only stores its context. TransitionTo ignores every requested type, so
 * context.uiState never changes from here.
 */
using Assets.Rafting3d.Scripts.Models;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Views
{
    public class InGameUiState : UIState
    {
        public InGameUiState(UIManagerView context)
        {
            this.context = context;
        }

        public override void TransitionTo(UIStateType type)
        {
        }
    }
}

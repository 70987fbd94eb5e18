/*
 * Base for UI states: each holds the UIManagerView and replaces context.uiState when asked to
 * transition.
 */
using Assets.Rafting3d.Scripts.Models;

namespace Assets.Rafting3d.Scripts.Views
{
    public abstract class UIState
    {
        public UIManagerView context;

        public abstract void TransitionTo(UIStateType type);
    }
}

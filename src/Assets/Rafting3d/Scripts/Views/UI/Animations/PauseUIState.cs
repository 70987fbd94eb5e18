/*
 * Pause overlay state: shows the pause node on entry and hides it inside each case rather than
 * before the switch. A request for any unlisted type leaves both the node visible and this state
 * in place.
 */
using Assets.Rafting3d.Scripts.Models;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Views
{
    internal class PauseUIState : UIState
    {
        public PauseUIState(UIManagerView context)
        {
            this.context = context;
            context.uiNodes.PauseUI.Show();
        }

        public override void TransitionTo(UIStateType type)
        {
            switch (type)
            {
                case UIStateType.Game:
                    context.uiNodes.PauseUI.Hide(true);
                    context.uiState = new GameUIState(context);
                    break;

                case UIStateType.Missions:
                    context.uiNodes.PauseUI.Hide(true);
                    context.uiState = new MissionsUIState(context);
                    break;
                case UIStateType.Start:
                    // Start hides the pause node with fast left false, while Game and Missions
                    // pass true.
                    context.uiNodes.PauseUI.Hide();
                    context.uiState = new StartUIState(context);
                    break;
            }
        }
    }
}

/*
 * Missions screen state: shows the missions node with fast set to true and hides it the same way
 * before every transition. It then builds the Start, GameOver, Garage or Pause state from the
 * requested type.
 */
using Assets.Rafting3d.Scripts.Models;

namespace Assets.Rafting3d.Scripts.Views
{
    public class MissionsUIState : UIState
    {
        public MissionsUIState(UIManagerView context)
        {
            this.context = context;
            context.uiNodes.MissionsUI.Show(true);
        }

        public override void TransitionTo(UIStateType type)
        {
            context.uiNodes.MissionsUI.Hide(true);

            switch (type)
            {
                case UIStateType.Start:
                    context.uiState = new StartUIState(context, false);
                    break;
                case UIStateType.GameOver:
                    context.uiState = new GameOverUIState(context, true);
                    break;
                case UIStateType.Garage:
                    context.uiState = new GarageUIState(context);
                    break;
                case UIStateType.Pause:
                    // Reaching Pause from here makes PauseUIState show the pause node, so a later
                    // Game request resumes through PauseUIState.
                    context.uiState = new PauseUIState(context);
                    break;
            }
        }
    }
}

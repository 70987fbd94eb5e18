/*
 * Shows the in-game HUD on entry and hides it before switching to the pause, game-over or tutorial
 * state. Other requested types leave context.uiState unchanged.
 */
using Assets.Rafting3d.Scripts.Models;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Views
{
    public class GameUIState : UIState
    {
        public GameUIState(UIManagerView context)
        {
            this.context = context;
            context.uiNodes.GameUI.Show();
        }

        public override void TransitionTo(UIStateType type)
        {
            context.uiNodes.GameUI.Hide();
            switch (type)
            {
                case UIStateType.Pause:
                    context.uiState = new PauseUIState(context);
                    break;
                case UIStateType.GameOver:
                    context.uiNodes.GameUI.Hide();
                    // false reaches GameOverUI.Show as its fast flag, unlike the true passed from
                    // the menu states.
                    context.uiState = new GameOverUIState(context, false);
                    break;
                case UIStateType.Tutorial:
                    context.uiNodes.GameUI.Hide();
                    context.uiState = new TutorialUIState(context);
                    break;
            }
        }
    }
}

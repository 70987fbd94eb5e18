/*
 * Game-over screen state: construction blocks input, shows the game-over node and unblocks input
 * after a delay. Leaving hides the node and installs the next state, whose constructor shows its
 * own UI.
 */
using Assets.Rafting3d.Scripts.Models;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Views
{
    public class GameOverUIState : UIState
    {
        public GameOverUIState(UIManagerView context, bool fast)
        {
            this.context = context;
            context.BlockInterface(true);
            context.uiNodes.GameOverUI.Show(fast);
            // StartCoroutine needs a MonoBehaviour, so the coroutine runs on the UIManagerView.
            // WaitForSeconds counts scaled time, so the one-second wait does not end while
            // Time.timeScale is 0.
            context.StartCoroutine(WaitBeforeUnlock());
        }

        public override void TransitionTo(UIStateType type)
        {
            context.uiNodes.GameOverUI.Hide();
            switch (type)
            {
                case UIStateType.Game:
                    context.uiState = new GameUIState(context);
                    break;
                case UIStateType.Garage:
                    context.uiState = new GarageUIState(context);
                    break;
                case UIStateType.Start:
                    context.uiState = new StartUIState(context);
                    break;
                case UIStateType.Missions:
                    context.uiState = new MissionsUIState(context);
                    break;
                case UIStateType.Settings:
                    context.uiState = new SettingsUIState(context);
                    break;
            }
        }

        private System.Collections.IEnumerator WaitBeforeUnlock()
        {
            yield return  new WaitForSeconds(1f);
            context.BlockInterface(false);
        }
    }
}

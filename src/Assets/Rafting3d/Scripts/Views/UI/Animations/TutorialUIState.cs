/*
 * Tutorial screen state: activates the tutorial GameObject on entry and deactivates it before each
 * transition to Settings, Start or Game.
 */
using Assets.Rafting3d.Scripts.Models;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Views
{
    internal class TutorialUIState : UIState
    {
        public TutorialUIState(UIManagerView context)
        {
            this.context = context;
            context.uiNodes.TutorialUI.SetActive(true);
        }

        public override void TransitionTo(UIStateType type)
        {
            context.uiNodes.TutorialUI.SetActive(false);
            switch (type)
            {
                case UIStateType.Settings:
                    context.uiState = new SettingsUIState(context);
                    break;
                case UIStateType.Start:
                    context.uiState = new StartUIState(context);
                    break;
                case UIStateType.Game:
                    // Entering Game from here restores Time.timeScale to 1 and records in the game
                    // state model that the tutorial has been shown, before the game HUD state
                    // takes over.
                    Time.timeScale = 1;
                    context.GameStateModel.TutorialHasEverShown.Value = true;
                    context.uiState = new GameUIState(context);
                    break;
            }
        }
    }
}

/*
 * Owns the UI state machine: Init hides every UI node and installs the start state. After that,
 * each change of GameStateModel.CurrentUIState is passed to the current state, which replaces
 * uiState with the next one.
 */
using Assets.Rafting3d.Scripts.Models;
using Assets.Rafting3d.Scripts.Signals.ViewSignals;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Views
{
    public sealed class UIManagerView : View
    {
        public UINodes uiNodes;
        public UIState  uiState;

        [Inject]
        public GameStateModelBase GameStateModel { get; set; }

        [Inject]
        public CrystallsRewardNeedToBeShown CrystallsRewardNeedToBeShown { get; set; }

        [PostConstruct]
        public void Init()
        {
            GameStateModel.CurrentUIState.ValueChangedEvent += UIStateChanged;
            uiNodes.StartUI.Hide(true);
            uiNodes.GameUI.Hide(true);
            uiNodes.PauseUI.Hide(true);
            uiNodes.GameOverUI.Hide();
            uiNodes.GarageUI.SetActive(false);
            uiNodes.ShopUI.SetActive(false);
            uiNodes.SettingsUI.SetActive(false);
            uiNodes.TutorialUI.SetActive(false);
            // All nodes are hidden before StartUIState is built, so afterwards only the start menu
            // is visible and input is unblocked.
            uiNodes.BlockerNode.SetActive(false);
            uiState = new StartUIState(this, true);
        }

        public void BlockInterface(bool toTrue)
        {
            uiNodes.BlockerNode.SetActive(toTrue);
        }

        private void UIStateChanged()
        {
            // The new value goes to whichever state is current now, so what a request does depends
            // on that state's TransitionTo.
            uiState.TransitionTo(GameStateModel.CurrentUIState.Value);
        }
    }
}

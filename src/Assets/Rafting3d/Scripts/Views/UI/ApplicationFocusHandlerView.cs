/*
 * When the application loses focus during Game or PreGame, this switches the UI to Pause and
 * dispatches the pause signal with false. Regaining focus, or losing it in any other game state,
 * does nothing.
 */
using strange.extensions.mediation.impl;
using Assets.Rafting3d.Scripts.Models;
using Assets.Rafting3d.Scripts.Models.Missions;
using Assets.Rafting3d.Scripts.Signals.ViewSignals;
using UnityEngine;
using UnityEngine.UI;
using Assets.Rafting3d.Scripts.Views.UI;

namespace Assets.Rafting3d.Scripts.Views.UI
{
    public class ApplicationFocusHandlerView : View
    {
        [Inject]
        public GameStateModelBase GameStateModel { get; set; }

        [Inject]
        public UISignals.PauseSignal PauseSignal { get; set; }
        
        [Inject]
        public UISignals.ChangeUIStateSignal ChangeUIStateSignal { get; set; }

        
        
        /// <summary>
        /// Unity calls this on the MonoBehaviour whenever the application gains or loses focus.
        /// </summary>
        private void OnApplicationFocus(bool hasFocus)
        {
            if (!hasFocus)
            {
                if (GameStateModel.CurrentGameState.Value == GameState.Game || 
                    GameStateModel.CurrentGameState.Value == GameState.PreGame) 
                {
                    // The UI state changes before the pause signal is sent, so listeners to that
                    // signal already see the Pause UI state.
                    ChangeUIStateSignal.Dispatch(UIStateType.Pause);
                    PauseSignal.Dispatch(false);
                }
            }
        }
    }
}

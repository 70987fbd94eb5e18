/*
 * Runs a two-step in-game tutorial each time the object is enabled. The game is frozen by setting
 * Time.timeScale to 0 and a prompt is shown; a tap reported through OnZoneTapped then sends the
 * turn signal and restores time. After the second tap the tutorial is marked as shown and the UI
 * switches to the Game state.
 */
using System.Collections;
using Assets.Rafting3d.Scripts.Models;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Views.UI
{
    public class InGameTutorialView : View
    {
        [SerializeField]
        private GameObject FirstNode;
        [SerializeField]
        private GameObject SecondNode;

        bool inputPassed;

        #region Injects

        [Inject]
        public GameStateModelBase ModelBase { get; set; }
        [Inject]
        public UISignals.ChangeUIStateSignal ChangeUiStateSignal { get; set; }
        [Inject]
        public UISignals.TurnBoatSignal TurnBoatSignal { get; set; }

        #endregion

        #region Initialization

        [PostConstruct]
        public void Init()
        {

        }

        void OnEnable()
        {
            StartCoroutine(RunTutorialQueue());
        }

        #endregion

        IEnumerator RunTutorialQueue()
        {
            inputPassed = false;
            FirstNode.SetActive(true);
            SecondNode.SetActive(false);
            // The scale saved here is the one both resumes restore, so time returns to whatever it
            // was when the tutorial began.
            var oldTimeScale = Time.timeScale;
            Time.timeScale = 0;
            // Polling with yield return null still advances every frame while timeScale is 0,
            // unlike WaitForSeconds.
            while (!inputPassed)
            {
                yield return null;
            }
            // In this first step BoatRotationEnabled is true only for the dispatch and false right
            // after it.
            ModelBase.BoatRotationEnabled.Value = true;
            TurnBoatSignal.Dispatch();
            ModelBase.BoatRotationEnabled.Value = false;
            // Time has to run again before the wait below, because WaitForSeconds uses scaled time
            // and would never finish at scale 0.
            Time.timeScale = oldTimeScale;
            FirstNode.SetActive(false);
            yield return new WaitForSeconds(.4f);
            Time.timeScale = 0;
            // Reset here so that a tap made during the first step or the pause does not skip the
            // second prompt.
            inputPassed = false;

            SecondNode.SetActive(true);
            while (!inputPassed)
            {
                yield return null;
            }
            ModelBase.BoatRotationEnabled.Value = true;
            TurnBoatSignal.Dispatch();
            ModelBase.BoatRotationEnabled.Value = true;
            Time.timeScale = oldTimeScale;
            ModelBase.TutorialHasEverShown.Value = true;
            ChangeUiStateSignal.Dispatch(UIStateType.Game);
        }

        #region Callbacks

        public void OnZoneTapped()
        {
            inputPassed = true;
        }

        #endregion
    }
}

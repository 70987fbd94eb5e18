/*
 * Displays the current mission's progress in a panel shown through the UINode Show/Hide pair; each
 * Show activates the object and refills the texts from the missions model. When every mission is
 * complete, the per-mission widgets are hidden and only the completed count is updated. Closing
 * hides the panel, asks for the previous UI state and plays a tap sound.
 */
using Assets.Rafting3d.Scripts.Models.Missions;
using strange.extensions.mediation.impl;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Rafting3d.Scripts.Views
{
    public class MissionsUIView : UINode
    {

        [SerializeField]
        private Text completeCountText;
        [SerializeField]
        private Text CurrentMissionTitleText;
        [SerializeField]
        private Text CurrentMissionDescriptionText;
        [SerializeField]
        private Scrollbar CompletionScrollBar;
        [SerializeField]
        private GameObject ScrollPick;
        [SerializeField]
        private GameObject[] ObjectsToHideIfAllMissionPassed;

        Mission currentMis;

        /// <summary>
        /// Fills in completed and total, so 3 of 10 missions reads 3/10.
        /// </summary>
        private const string toCompleteTextMask = "{0}/{1}";

        #region Injects

        [Inject]
        public UISignals.PreviousUISignal PreviousUISignal { get; set; }
        [Inject]
        public UISignals.PlayAudioSignal AudioSignal { get; set; }
        [Inject]
        public Models.Missions.IMissionsDataModel MissionsDataModel { get; set; }

        #endregion

        #region Interaction

        public override void Show(bool fast = false)
        {
            gameObject.SetActive(true);
           
            // Refilled on every Show, so the panel reflects the model at the moment it opens.
            FillValues();
        }

        public override void Hide(bool fast = false)
        {
            gameObject.SetActive(false);
        }
        
        public void OnCloseClicked()
        {
            // The panel hides itself directly before sending the previous-UI signal.
            Hide(true);
            PreviousUISignal.Dispatch();
            AudioSignal.Dispatch(AudioClips.ButtonTap);
        }

        #endregion

        #region Filling

        void FillValues()
        {
            currentMis = MissionsDataModel.CurrentMission;

            // With no current mission the panel keeps its old contents and only a log entry is
            // written.
            if (currentMis == null)
            {
                Debug.Log("error null");
                return;
            }

            // With all missions done, the objects in ObjectsToHideIfAllMissionPassed are hidden,
            // and the title, description and bar keep whatever they showed before.
            if (MissionsDataModel.MissionsCountComplete == MissionsDataModel.MissionsCount)
            {
                foreach (var go in ObjectsToHideIfAllMissionPassed)
                {
                    go.SetActive(false);
                }

                completeCountText.text = String.Format(toCompleteTextMask, MissionsDataModel.MissionsCountComplete, MissionsDataModel.MissionsCount);

                return;
            }

            completeCountText.text = String.Format(toCompleteTextMask, MissionsDataModel.MissionsCountComplete, MissionsDataModel.MissionsCount);
            CurrentMissionTitleText.text = currentMis.Title;
            CurrentMissionDescriptionText.text = currentMis.Description;

            // The cast makes this a floating-point ratio, so progress 3 of 10 gives a bar size of
            // 0.3.
            CompletionScrollBar.size = (float)currentMis.CurrentParameter / currentMis.TargetParameter;

            // ScrollPick appears only once some progress exists.
            ScrollPick.SetActive(currentMis.CurrentParameter != 0);
        }

        #endregion
    }
}

/*
 * Shows short pop-ups when a mission is completed or a new hero becomes available, and merges the
 * two into one combined pop-up when both arrive close together. Each kind of model change event
 * starts its own coroutine, which waits 0.5 s, shows its pop-up for 2 s and then hides all
 * pop-ups. Two flags mark which kind is pending or visible. If one kind starts while the other's
 * coroutine is running, that coroutine is stopped and BothNotifications shows the combined pop-up
 * instead.
 */
using Assets.Rafting3d.Scripts.Models;
using Assets.Rafting3d.Scripts.Models.Missions;
using System.Collections;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
namespace Assets.Rafting3d.Scripts.Views.UI
{
    public class NotificationsView : View
    {
        #region Injects

        [Inject]
        public GameStateModelBase GameStateModelBase { get; set; }
        [Inject]
        public IMissionsDataModel MissionsDataModel { get; set; }

        #endregion

        [SerializeField]
        private Text MissionCompleteText;
        [SerializeField]
        private GameObject MissionComplete;
        [SerializeField]
        private GameObject NewHeroAvaliable;
        [SerializeField]
        private GameObject MissionCompleteAndNewHeroAvaliable;

        /// <summary>
        /// Each flag is true from its coroutine's start until it hides the pop-up; a repeat event
        /// of the same kind arriving while it is true is dropped.
        /// </summary>
        bool NewHeroIEnumWaiting;
        bool NewMissionsIEnumWaiting;
        /// <summary>
        /// Kept so that the other kind's coroutine can be stopped by reference.
        /// </summary>
        IEnumerator missionNotification, newHeroNotification;

        enum NotificationType
        {
            NewHeroTip = 0,
            MissionCompleteTip = 1,
            MissionAndHeroTip = 2
        }

        #region Initialization

        string missionString;

        [PostConstruct]
        public void Init()
        {
            GameStateModelBase.NewHeroByMissionsAvaliableHashCode.ValueChangedEvent += StartNewHeroNotifyCoroutine;
            MissionsDataModel.LastMissionComplete.ValueChangedEvent += StartMissionsNotifyCoroutine;
            // The label's authored text serves as the localization key. It is read once here,
            // before ShowNotification overwrites the label.
            missionString = GameHelpers.Localize.Localizer.Instance.GetString(MissionCompleteText.text);
        }

        #endregion

        #region Notifications

        void StartMissionsNotifyCoroutine()
        {
            StartCoroutine(missionNotification = MissionNotification());
        }

        void StartNewHeroNotifyCoroutine()
        {
            StartCoroutine(newHeroNotification = NewHeroNotification());
        }

        System.Collections.IEnumerator MissionNotification()
        {
            // A second mission event arriving while one is pending or showing is ignored.
            if (NewMissionsIEnumWaiting) yield break;

            if (NewHeroIEnumWaiting)
            {
                // The other kind's flag is cleared here because the stopped coroutine never
                // reaches its own reset. If its pop-up is already visible, it stays until
                // BothNotifications hides all three.
                NewHeroIEnumWaiting = false;
                StopCoroutine(newHeroNotification);
                StartCoroutine(BothNotifications());
                yield break;
            }

            NewMissionsIEnumWaiting = true;

            yield return new WaitForSeconds(0.5f);

            ShowNotification(NotificationType.MissionCompleteTip);

            yield return new WaitForSeconds(2f);

            HideNotifications();

            NewMissionsIEnumWaiting = false;
        }

        IEnumerator NewHeroNotification()
        {
            if (NewHeroIEnumWaiting) yield break;
            if (NewMissionsIEnumWaiting)
            {
                NewMissionsIEnumWaiting = false;
                StopCoroutine(missionNotification);
                StartCoroutine(BothNotifications());
                yield break;
            }

            NewHeroIEnumWaiting = true;

            yield return new WaitForSeconds(0.5f);

            ShowNotification(NotificationType.NewHeroTip);

            yield return new WaitForSeconds(2f);

            HideNotifications();

            NewHeroIEnumWaiting = false;
        }

        /// <summary>
        /// Sets neither flag, so events arriving during the combined pop-up start new coroutines.
        /// </summary>
        IEnumerator BothNotifications()
        {
            yield return new WaitForSeconds(0.5f);

            ShowNotification(NotificationType.MissionAndHeroTip);

            yield return new WaitForSeconds(2f);

            HideNotifications();
        }

        void ShowNotification(NotificationType tipType)
        {
            // The text always names the last completed mission, even for a hero-only pop-up.
            int missionId = MissionsDataModel.LastMissionComplete.Value.Id;

            // The 1-based mission number is inserted after the first word, so a two-word text with
            // Id 3 becomes first word, 4, second word. A single-word text gets no number, and runs
            // of spaces collapse to one.
            var list = missionString.Split(new string[] { " " }, System.StringSplitOptions.RemoveEmptyEntries).ToList();

            if (list.Count > 1)
            {
                list.Insert(1, (missionId + 1).ToString());
            }

            MissionCompleteText.text = string.Join(" ", list.ToArray());

            // Only the chosen pop-up is switched on; any others already showing stay on.
            switch (tipType)
            {
                case NotificationType.MissionAndHeroTip:
                    MissionCompleteAndNewHeroAvaliable.SetActive(true);
                    break;
                case NotificationType.MissionCompleteTip:
                    MissionComplete.SetActive(true);
                    break;
                case NotificationType.NewHeroTip:
                    NewHeroAvaliable.SetActive(true);
                    break;
            }
        }

        void HideNotifications()
        {
            MissionComplete.SetActive(false);
            NewHeroAvaliable.SetActive(false);
            MissionCompleteAndNewHeroAvaliable.SetActive(false);
        }

        #endregion
    }
}

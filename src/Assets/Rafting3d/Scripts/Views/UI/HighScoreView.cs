/*
 * Shows a new-best-score effect at most once per game state change. StateChanged arms a flag. The
 * first score change that beats the stored best clears the flag and starts two coroutines, one
 * showing the visuals for 3.5 seconds and one playing a sound after 0.6 seconds.
 */
using System.Collections;
using Assets.Rafting3d.Scripts.Models;
using UnityEngine;
using strange.extensions.mediation.impl;

namespace Assets.Rafting3d.Scripts.Views.UI
{
    public class HighScoreView : View
    {
        [SerializeField]
        private GameObject ScoreVisuals;
        [SerializeField]
        private GameObject ScoreEmitter;

        #region Injects

        [Inject]
        public GameStateModelBase ModelBase { get; set; }
        [Inject]
        public UISignals.PlayAudioSignal PlayAudioSignal { get; set; }

        #endregion

        bool newFloat;

        [PostConstruct]
        public void Init()
        {
            ScoreVisuals.SetActive(false);
            ScoreEmitter.SetActive(false);
            ModelBase.CurrentScore.ValueChangedEvent += CurrentScoreChanged;
            ModelBase.CurrentGameState.ValueChangedEvent += StateChanged;
        }

        private void CurrentScoreChanged()
        {
            // The flag stays armed while the score is at or below the best. Example: with a best
            // of 50, scores of 49 and 50 do nothing and 51 triggers the effect.
            if (!newFloat || ModelBase.CurrentScore.Value <= ModelBase.BestScore.Value) return;
            // With a best score of 0 the flag is disarmed without any effect, so a game played
            // with no prior best shows nothing.
            if (ModelBase.BestScore.Value == 0)
            {
                newFloat = false;
                return;
            }
            newFloat = false;

            StartCoroutine(ShowBestscore());
            StartCoroutine(PlaySoundDelayed());
        }

        private void StateChanged()
        {
            // Any game state change arms the check, whatever the new state is.
            newFloat = true;
        }

        System.Collections.IEnumerator ShowBestscore()
        {
            ScoreVisuals.SetActive(true);
            ScoreEmitter.SetActive(true);
            // WaitForSeconds counts scaled time, so the effect stays up for as long as
            // Time.timeScale is 0.
            yield return new WaitForSeconds(3.5f);
            ScoreVisuals.SetActive(false);
            ScoreEmitter.SetActive(false);
        }

        public System.Collections.IEnumerator PlaySoundDelayed()
        {
            yield return new WaitForSeconds(.6f);
            PlayAudioSignal.Dispatch(AudioClips.NewBestScore);
        }
    }
}

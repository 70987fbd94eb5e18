/*
 * Counts score changes across sessions. After the first game start, each change of CurrentScore to
 * a non-zero value adds one, is saved and is checked against the target.
 */
using Assets.Rafting3d.Scripts.Signals.ViewSignals;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Models.Missions
{
    public class MissionCollectScoreTotal : Mission
    {
        public MissionCollectScoreTotal(Mission mission, IInjectionBinder binder)
            : base(mission, binder)
        {
        }

        public override void Init()
        {
            base.Init();

            stateModel = binder.GetInstance<GameStateModelBase>();
            stateModel.CurrentScore.ValueChangedEvent += ScoreChanged;
            LoadParamFromPrefs();
            CheckCompletion();
        }

        public void ScoreChanged()
        {
            if (!overwaitedNewGame) return;
            // Skipping zero keeps a score reset to 0 from counting as progress.
            if (stateModel.CurrentScore.Value == 0) return;

            CurrentParameter ++;
            SaveParamToPrefs();
            CheckCompletion();
        }

        protected override void Discard()
        {
            base.Discard();
            stateModel.CurrentScore.ValueChangedEvent -= ScoreChanged;
        }
    }
}

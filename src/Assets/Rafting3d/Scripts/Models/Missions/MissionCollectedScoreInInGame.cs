/*
 * Mirrors the current score as progress within a game. Each score change after the first game
 * start copies CurrentScore into CurrentParameter and checks it, and any change of game state
 * resets progress to 0.
 */
using Assets.Rafting3d.Scripts.Signals.ViewSignals;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Models.Missions
{
    public class MissionCollectedScoreInInGame : Mission
    {
        public MissionCollectedScoreInInGame(Mission mission, IInjectionBinder binder)
            : base(mission, binder)
        {
        }

        public override void Init()
        {
            base.Init();
            stateModel = binder.GetInstance<GameStateModelBase>();
            stateModel.CurrentGameState.ValueChangedEvent += StateChanged;
            stateModel.CurrentScore.ValueChangedEvent += ScoreCollected;
        }
      
        public void StateChanged()
        {
            CurrentParameter = 0;
        }

        public void ScoreCollected()
        {
            if (!overwaitedNewGame) return;
            // Progress is the score itself, not a count of changes, so a target of 500 completes
            // once the score reaches 500. Nothing is saved.
            CurrentParameter = stateModel.CurrentScore.Value;
            CheckCompletion();
        }

        protected override void Discard()
        {
            base.Discard();
            stateModel.CurrentGameState.ValueChangedEvent -= StateChanged;
            stateModel.CurrentScore.ValueChangedEvent -= ScoreCollected;
        }
    }
}

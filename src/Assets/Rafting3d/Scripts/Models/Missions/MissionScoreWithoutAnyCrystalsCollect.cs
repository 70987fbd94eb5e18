/*
 * Counts score changes in a game where no crystal is collected. Counting is on only while the
 * state is Game, and each score change then adds one. Any crystal signal sets progress to zero and
 * stops counting until the state next changes to Game.
 */
using Assets.Rafting3d.Scripts.Signals.ViewSignals;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Models.Missions
{
    public class MissionScoreWithoutAnyCrystalsCollect : Mission
    {
        private CrystalCollectedSignal crystalColectedSignal;
        private bool calculate;

        public MissionScoreWithoutAnyCrystalsCollect(Mission mission, IInjectionBinder binder)
            : base(mission, binder)
        {
        }

        public override void Init()
        {
            base.Init();

            stateModel = binder.GetInstance<GameStateModelBase>();
            stateModel.CurrentGameState.ValueChangedEvent += StateChanged;
            stateModel.CurrentScore.ValueChangedEvent += ScoreChanged;
            crystalColectedSignal = binder.GetInstance<CrystalCollectedSignal>();
            crystalColectedSignal.AddListener(CrystalsChanged);
        }

        public void StateChanged()
        {
            // Entering Game turns counting on without clearing progress. Any other state clears
            // it.
            calculate = stateModel.CurrentGameState.Value == GameState.Game;            
            if(!calculate)
            {
                CurrentParameter = 0;
            }
        }

        private void ScoreChanged()
        {
            if(calculate)
            {
                // Unlike the score-total mission, a change to zero counts here too, and nothing is
                // saved.
                CurrentParameter++;
                CheckCompletion();
            }
        }

        private void CrystalsChanged()
        {
            CurrentParameter = 0;
            calculate = false;
        }

        protected override void Discard()
        {
            base.Discard();
            stateModel.CurrentGameState.ValueChangedEvent -= StateChanged;
            stateModel.CurrentScore.ValueChangedEvent -= ScoreChanged;
            crystalColectedSignal.RemoveListener(CrystalsChanged);
        }
    }
}

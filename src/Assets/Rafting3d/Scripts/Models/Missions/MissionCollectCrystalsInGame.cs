/*
 * Counts the crystals collected within one game. Any change of game state resets the count, and
 * each crystal signal adds one once a game has started since Init.
 */
using Assets.Rafting3d.Scripts.Signals.ViewSignals;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Models.Missions
{
    public class MissionCollectCrystalsInGame : Mission
    {
        private CrystalCollectedSignal crystalColSignal;

        public MissionCollectCrystalsInGame(Mission mission, IInjectionBinder binder)
            : base(mission, binder)
        {
        }

        public override void Init()
        {
            base.Init();
            crystalColSignal = binder.GetInstance<CrystalCollectedSignal>();
            stateModel = binder.GetInstance<GameStateModelBase>();
            crystalColSignal.AddListener(CrystalCollected);
            stateModel.CurrentGameState.ValueChangedEvent += StateChanged;
        }

        /// <summary>
        /// Runs on every state change, not only on game start, so leaving Game also sets progress
        /// back to zero.
        /// </summary>
        public void StateChanged()
        {
            CurrentParameter = 0;
        }  

        public void CrystalCollected()
        {
            if (!overwaitedNewGame) return;

            // Progress is not saved, so it starts over in each session.
            CurrentParameter++;
            CheckCompletion();
        }

        protected override void Discard()
        {
            base.Discard();
            crystalColSignal.RemoveListener(CrystalCollected);
            stateModel.CurrentGameState.ValueChangedEvent -= StateChanged;
        }
    }
}

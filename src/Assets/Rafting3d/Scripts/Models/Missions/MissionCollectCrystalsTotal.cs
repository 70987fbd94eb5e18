/*
 * Counts crystals across games and sessions. Each crystal signal after the first game start adds
 * one and saves the total under the mission's id.
 */
using Assets.Rafting3d.Scripts.Signals.ViewSignals;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Models.Missions
{
    public class MissionCollectCrystalsTotal : Mission
    {
        private CrystalCollectedSignal crystalColSignal;

        public MissionCollectCrystalsTotal(Mission mission, IInjectionBinder binder)
            : base(mission, binder)
        {
        }

        public override void Init()
        {
            base.Init();
            crystalColSignal = binder.GetInstance<CrystalCollectedSignal>();
            crystalColSignal.AddListener(CrystalCollected);
            LoadParamFromPrefs();
            CheckCompletion();
        }

        public void CrystalCollected()
        {
            if (!overwaitedNewGame) return;

            CurrentParameter++;
            // Saving comes before the check, so the crystal that completes the mission is written
            // and then deleted by Discard, which leaves no key.
            SaveParamToPrefs();
            CheckCompletion();
        }

        protected override void Discard()
        {
            base.Discard();
            crystalColSignal.RemoveListener(CrystalCollected);
        }
    }
}

/*
 * Counts crystals collected in a run only while none has been missed. Crystal signals raise
 * collectedInGame. On each boat sector change, the level rows from sectorFromCalc up to four
 * sectors behind the boat are scanned, and each row containing a Bonus_1x1 field counts as one
 * expected crystal. Falling short resets the count and moves the scan start to the current sector;
 * otherwise the count becomes progress.
 */
using System.Linq;
using Assets.Rafting3d.Scripts.Models.GameLevelModel;
using Assets.Rafting3d.Scripts.Signals.ViewSignals;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Models.Missions
{
    public class MissionCollectCrystalsWithoutLoseAnyone : Mission
    {
        private bool enabledCalc;
        private int collectedInGame;
        private IGameLevelModel levelModel;
        private CrystalCollectedSignal crystalColSignal;
        private int sectorFromCalc;

        public MissionCollectCrystalsWithoutLoseAnyone(Mission mission, IInjectionBinder binder)
            : base(mission, binder)
        {
        }

        public override void Init()
        {
            base.Init();

            crystalColSignal = binder.GetInstance<CrystalCollectedSignal>();
            stateModel = binder.GetInstance<GameStateModelBase>();
            levelModel = binder.GetInstance<IGameLevelModel>();
            stateModel.CurrentBoatSector.ValueChangedEvent += BoatSectorChanged;
            crystalColSignal.AddListener(CrystalCollected);
            stateModel.CurrentGameState.ValueChangedEvent += StateChanged;
        }

        /// <summary>
        /// Any state change restarts counting from sector 0.
        /// </summary>
        public void StateChanged()
        {
            enabledCalc = true;
            collectedInGame = 0;
            CurrentParameter = 0;
            sectorFromCalc = 0;
        }

        public void CrystalCollected()
        {
            if (enabledCalc) collectedInGame++;
        }

        private void BoatSectorChanged()
        {
            if (!enabledCalc) return;

            // Example: at sector 10, rows 0 to 5 are checked. At sector 4 or lower the loop does
            // not run and no crystal is expected.
            int targSectorAway = stateModel.CurrentBoatSector.Value - 4; // 4 - откатываемся назад!!!

            int needToCollect = 0;
            // Every sector change scans again from the same start, so the expected total covers
            // the whole stretch since the last reset, not one step. A row with several Bonus_1x1
            // fields still counts once.
            for (int i = sectorFromCalc; i < targSectorAway; i++)
            {
                LevelFieldType[] row = levelModel.GetRowAtPosition(i);
                if (row.Any(x => x == LevelFieldType.Bonus_1x1))
                {
                    needToCollect++;
                }
            }

            if (collectedInGame < needToCollect)
            {
                collectedInGame = 0;
                CurrentParameter = collectedInGame;
                sectorFromCalc = stateModel.CurrentBoatSector.Value;
            }
            else
            {
                CurrentParameter = collectedInGame;
                CheckCompletion();
            }
        }

        protected override void Discard()
        {
            base.Discard();
            crystalColSignal.RemoveListener(CrystalCollected);
            stateModel.CurrentGameState.ValueChangedEvent -= StateChanged;
            stateModel.CurrentBoatSector.ValueChangedEvent -= BoatSectorChanged;
        }
    }
}

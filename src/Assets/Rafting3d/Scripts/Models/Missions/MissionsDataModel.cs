/*
 * Loads the mission list from a resource, restores from PlayerPrefs how many missions are
 * complete, and builds the current mission by reflection from the saved entry at that index.
 * Completing a mission records it as the last one complete, raises the count, saves the count at
 * once and builds the next mission. After the final mission, the last entry is rebuilt but never
 * started.
 */
using System;
using BrivaZo.Model;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Models.Missions
{
    /// <summary>The missions of the MissionParameters asset, played in order; how many are complete is saved.</summary>
    public sealed class MissionsDataModel : IMissionsDataModel
    {
        private const string prefabDataNameNoExt = "MissionParameters";
        private const string MissionsCompleteKey = "MissionsDataModel.MissionsCountComplete";

        private readonly DynamicValue<Mission> lastMissionComplete = new DynamicValue<Mission>();
        private MissionParameters parameters;

        [Inject]
        public IInjectionBinder InjectionBinder { get; set; }

        public Mission CurrentMission { get; private set; }

        public int MissionsCount { get { return parameters.MissionSaves.Length; } }

        public int MissionsCountComplete { get; private set; }

        public DynamicValue<Mission> LastMissionComplete { get { return lastMissionComplete; } }

        public bool ToShowLastComplete { get; set; }

        [PostConstruct]
        public void Init()
        {
            parameters = Resources.Load<MissionParameters>(prefabDataNameNoExt);
            // GetInt returns 0 for a key that was never saved, so a first run starts at the first
            // mission.
            MissionsCountComplete = PlayerPrefs.GetInt(MissionsCompleteKey);
            CreateCurrentMission();
        }

        public void CompleteCurrentMission()
        {
            LastMissionComplete.Value = CurrentMission;
            ToShowLastComplete = true;
            MissionsCountComplete++;
            PlayerPrefs.SetInt(MissionsCompleteKey, MissionsCountComplete);
            CreateCurrentMission();
        }

        /// <summary>The current mission as the Mission subclass its type names; once all are complete, the last one, not started.</summary>
        private void CreateCurrentMission()
        {
            // With 3 missions and 3 complete, Min(3, 2) picks index 2, so the index never passes
            // the end of the array.
            var saved = parameters.MissionSaves[Mathf.Min(MissionsCountComplete, MissionsCount - 1)];
            // The saved type's name must match a class in Mission's namespace; for example,
            // PlayTotalOfGames resolves to MissionPlayTotalOfGames.
            var type = Type.GetType(typeof(Mission).Namespace + ".Mission" + saved.MissionType);
            // Every Mission subclass needs a constructor that takes the saved entry and the
            // injection binder, in that order.
            CurrentMission = (Mission)Activator.CreateInstance(type, saved, InjectionBinder);
            if (MissionsCountComplete < MissionsCount)
                CurrentMission.Init();
        }
    }
}

using BrivaZo.Model;

namespace Assets.Rafting3d.Scripts.Models.Missions
{
    /// <summary>One value per Mission subclass: the class is "Mission" + the value's name.</summary>
    public enum MissionType
    {
        CollectCrystalsInGame,
        CollectCrystalsTotal,
        CollectCrystalsWithoutLoseAnyone,
        CollectScoreTotal,
        CollectedScoreInInGame,
        PlayTotalOfGames,
        ScoreWithoutAnyCrystalsCollect
    }

    public interface IMissionsDataModel
    {
        Mission CurrentMission { get; }

        int MissionsCount { get; }

        int MissionsCountComplete { get; }

        DynamicValue<Mission> LastMissionComplete { get; }

        bool ToShowLastComplete { get; set; }

        /// <summary>The current mission is complete: it becomes the last complete one, to be shown, and the next one starts.</summary>
        void CompleteCurrentMission();
    }
}

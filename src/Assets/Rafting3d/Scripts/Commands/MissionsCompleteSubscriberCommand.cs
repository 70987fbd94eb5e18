using Assets.Rafting3d.Scripts.Models.Missions;
using strange.extensions.command.impl;

namespace Assets.Rafting3d.Scripts.Commands
{
    /// <summary>Follows the missions: when the current one completes, the next starts and the heroes bought by missions are looked at.</summary>
    public class MissionsCompleteSubscriberCommand : Command
    {
        [Inject]
        public IMissionsDataModel MissionsDataModel { get; set; }

        [Inject]
        public NeedRefreshForGarageItems NeedRefreshForGarageItems { get; set; }

        public override void Execute()
        {
            if (MissionsDataModel.MissionsCountComplete < MissionsDataModel.MissionsCount)
                MissionsDataModel.CurrentMission.MissionComplete += OnMissionComplete;
        }

        private void OnMissionComplete()
        {
            MissionsDataModel.CompleteCurrentMission();
            NeedRefreshForGarageItems.Dispatch();
            Execute();
        }
    }
}

/*
 * Clears the flag that CompleteCurrentMission raises, once the last completed mission has been
 * displayed to the player.
 */
using Assets.Rafting3d.Scripts.Models.Missions;
using strange.extensions.command.impl;

namespace Assets.Rafting3d.Scripts.Commands
{
    public class CompleteMissionShownCommand : Command
    {
        [Inject]
        public IMissionsDataModel MissionsDataModel { get; set; }

        public override void Execute()
        {
            MissionsDataModel.ToShowLastComplete = false;
        }
    }
}

using Assets.Rafting3d.Scripts.Models;
using strange.extensions.command.impl;

namespace Assets.Rafting3d.Scripts.Commands
{
    /// <summary>Back to the previous screen; the one left becomes the previous (the garage keeps where it was opened from).</summary>
    public class PreviousUICommand : Command
    {
        [Inject]
        public GameStateModelBase GameStateModel { get; set; }

        public override void Execute()
        {
            var back = GameStateModel.PreviousUIState.Value;
            GameStateModel.PreviousUIState.Value = GameStateModel.CurrentUIState.Value;
            GameStateModel.CurrentUIState.Value = back;
        }
    }
}

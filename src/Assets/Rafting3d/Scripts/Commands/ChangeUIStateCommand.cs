/*
 * Switches the UI to the screen the signal carries and remembers the screen being left, so
 * PreviousUICommand can return to it.
 */
using Assets.Rafting3d.Scripts.Models;
using strange.extensions.command.impl;

namespace Assets.Rafting3d.Scripts.Commands
{
    public class ChangeUIStateCommand : Command
    {
        [Inject]
        public GameStateModelBase GameStateModel { get; set; }

        [Inject]
        public UIStateType State { get; set; }

        public override void Execute()
        {
            // This has to run first, because setting the current value before it would lose the
            // screen being left.
            GameStateModel.PreviousUIState.Value = GameStateModel.CurrentUIState.Value;
            GameStateModel.CurrentUIState.Value = State;
        }
    }
}

using Assets.Rafting3d.Scripts.Models;
using strange.extensions.command.impl;

namespace Assets.Rafting3d.Scripts.Commands
{
    /// <summary>Home: PreGame makes the boat's state machine give way to a fresh start state, which waits in Menu for the next Play.</summary>
    public class GoToMenuCommand : Command
    {
        [Inject]
        public GameStateModelBase GameStateModel { get; set; }

        public override void Execute()
        {
            GameStateModel.CurrentGameState.Value = GameState.PreGame;
            GameStateModel.CurrentGameState.Value = GameState.Menu;
        }
    }
}

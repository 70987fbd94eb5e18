using Assets.Rafting3d.Scripts.Models;
using strange.extensions.command.impl;

namespace Assets.Rafting3d.Scripts.Commands
{
    /// <summary>
    /// Home: the boat's state machine only swaps its finished state (defeated or floating) for a fresh start state when
    /// PreGame comes, and only sets off when PreGame comes again; so PreGame, then Menu, where the fresh state waits.
    /// </summary>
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

using Assets.Rafting3d.Scripts.Models;
using strange.extensions.command.impl;

namespace Assets.Rafting3d.Scripts.Commands
{
    /// <summary>
    /// Another run at once: PreGame makes the boat's finished state machine give way to a fresh start state,
    /// Menu resets the river, and PreGame again sets the fresh state off.
    /// </summary>
    public class RestartGameCommand : Command
    {
        [Inject]
        public GameStateModelBase GameStateModel { get; set; }

        public override void Execute()
        {
            GameStateModel.CurrentGameState.Value = GameState.PreGame;
            GameStateModel.CurrentGameState.Value = GameState.Menu;
            GameStateModel.CurrentGameState.Value = GameState.PreGame;
        }
    }
}

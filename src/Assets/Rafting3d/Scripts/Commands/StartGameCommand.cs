using Assets.Rafting3d.Scripts.Models;
using strange.extensions.command.impl;

namespace Assets.Rafting3d.Scripts.Commands
{
    /// <summary>A run begins: in PreGame the boat's state machine sets off from the bridge.</summary>
    public class StartGameCommand : Command
    {
        [Inject]
        public GameStateModelBase GameStateModel { get; set; }

        public override void Execute()
        {
            GameStateModel.CurrentGameState.Value = GameState.PreGame;
        }
    }
}

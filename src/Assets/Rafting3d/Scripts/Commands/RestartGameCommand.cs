using Assets.Rafting3d.Scripts.Models;

namespace Assets.Rafting3d.Scripts.Commands
{
    /// <summary>Another run at once: home, as GoToMenuCommand goes, then PreGame sets the boat's fresh start state off.</summary>
    public class RestartGameCommand : GoToMenuCommand
    {
        public override void Execute()
        {
            base.Execute();
            GameStateModel.CurrentGameState.Value = GameState.PreGame;
        }
    }
}

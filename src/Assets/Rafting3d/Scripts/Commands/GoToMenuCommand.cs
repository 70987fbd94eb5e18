using Assets.Rafting3d.Scripts.Models;
using Assets.Rafting3d.Scripts.Views.Common;
using Assets.Rafting3d.Scripts.Views.Player;
using strange.extensions.command.impl;
using strange.extensions.context.impl;

namespace Assets.Rafting3d.Scripts.Commands
{
    /// <summary>
    /// Home: the boat's state machine only swaps its finished state (defeated or floating) for a fresh start state when
    /// PreGame comes, and only sets off when PreGame comes again; so PreGame, then Menu, where the fresh state waits.
    /// A start state still setting off would set off once more on PreGame: its pending coroutines are stopped instead.
    /// ShopGame then puts a fresh start state in, the boat on the bridge, and cancels a pending steps sound.
    /// </summary>
    public class GoToMenuCommand : Command
    {
        [Inject]
        public GameStateModelBase GameStateModel { get; set; }

        [Inject]
        public ContextView ContextView { get; set; }

        public override void Execute()
        {
            var boat = ContextView.gameObject.GetComponentInChildren<BoatObstacleAnimationView>();
            boat.StopAllCoroutines();
            if (!(boat.currentState is StartGameState))
                GameStateModel.CurrentGameState.Value = GameState.PreGame;
            GameStateModel.CurrentGameState.Value = GameState.ShopGame;
            GameStateModel.CurrentGameState.Value = GameState.Menu;
        }
    }
}

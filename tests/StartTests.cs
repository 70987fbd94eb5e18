/*
 * Runs the game once and checks that it starts on the start screen in the menu state, with its
 * prefabs live and injected. The boat view and the riff manager view must both hold the very state
 * model the player resolves.
 */
using Assets.Rafting3d.Scripts.Models;
using Assets.Rafting3d.Scripts.Views;
using Assets.Rafting3d.Scripts.Views.LevelCreators;
using UnityEngine;
using Xunit;

namespace Rafting3d.Tests
{
    public class StartTests
    {
        [Fact]
        public void The_game_starts_on_the_start_screen_with_its_prefabs_live_and_injected()
        {
            var player = Game.Start();
            // Later Assert.Same checks compare references against this one instance.
            var model = player.Get<GameStateModelBase>();

            Assert.Equal(UIStateType.Start, model.CurrentUIState.Value);
            Assert.Equal(GameState.Menu, model.CurrentGameState.Value);
            // The start UI must be the first thing printed under the screen header.
            Assert.StartsWith("--- screen ---\nUI: StartUI", player.Screen());
            Assert.Contains("Title: Magic River", player.Screen());
            Assert.Contains(Engine.Printed, l => l.StartsWith("[Heyzap] started"));
            Assert.True(Social.localUser.authenticated);

            var boat = player.Root.GetComponentInChildren<BoatView>();
            Assert.Same(model, boat.GameStateModel);
            Assert.NotNull(boat.GetComponent<BoatViewMediator>());
            Assert.Same(model, player.Root.GetComponentInChildren<RiffManagerView>().GameStateModelBase);
            Assert.Contains("Boat_Raccoon", player.Screen());
            // More than sixty box colliders under the root means the coasts were built.
            Assert.True(player.Root.GetComponentsInChildren<BoxCollider>().Length > 60, "the coasts are laid");
        }
    }
}

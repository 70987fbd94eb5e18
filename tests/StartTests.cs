using System.Linq;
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
            var model = player.Get<GameStateModelBase>();

            Assert.Equal(UIStateType.Start, model.CurrentUIState.Value);
            Assert.Equal(GameState.Menu, model.CurrentGameState.Value);
            Assert.StartsWith("--- screen ---\nUI: StartUI", player.Screen());
            Assert.Contains("Title: Magic River", player.Screen());
            Assert.Contains(Engine.Printed, l => l.StartsWith("[Heyzap] started"));
            Assert.True(Social.localUser.authenticated);

            var boat = player.Root.GetComponentInChildren<BoatView>();
            Assert.Same(model, boat.GameStateModel);
            Assert.NotNull(boat.GetComponent<BoatViewMediator>());
            Assert.Same(model, player.Root.GetComponentInChildren<RiffManagerView>().GameStateModelBase);
            Assert.Contains("Boat_Raccoon", player.Screen());
            Assert.True(player.Root.GetComponentsInChildren<BoxCollider>().Length > 60, "the coasts are laid");
        }

        [Fact]
        public void Play_sets_the_boat_off_from_the_bridge_and_the_river_is_generated_ahead_as_it_runs()
        {
            var player = Game.Start();
            var model = player.Get<GameStateModelBase>();

            player.Do("OnPlayClicked");
            Assert.Equal(GameState.PreGame, model.CurrentGameState.Value);
            Assert.Equal(UIStateType.Game, model.CurrentUIState.Value);
            player.Do("wait 6");

            Assert.Equal(GameState.Game, model.CurrentGameState.Value);
            Assert.Contains("UI: GameUI", player.Screen());
            Assert.True(model.CurrentScore.Value >= 1);
            Assert.Equal(model.CurrentBoatSector.Value / 10, model.CurrentScore.Value);
            var rows = player.Root.GetComponentInChildren<RiffManagerView>().gameObject.GetComponentsInChildren<Transform>().Where(t => t.name == "Riff Row").ToList();
            Assert.Contains(rows, r => r.position.z > model.CurrentBoatSector.Value + 30);
        }
    }
}

/*
 * Plays whole runs through the example root and checks what the player would see and hear. Screen
 * text comes from player.Screen, and sounds, leaderboard reports and other service lines come from
 * Engine.Printed, which some tests clear just before the action they check. The tests cover
 * scrolling and scoring, turning by tap, crystals, crashes and saved best scores, restart and home
 * from game over and from pause, pausing on lost focus, the sound setting, the tutorial, and the
 * floor on crystals. Model and BoatX are shorthands for the state model and the boat's sideways
 * position.
 */
using System.Linq;
using Assets.Rafting3d.Scripts.Models;
using Assets.Rafting3d.Scripts.Signals.ViewSignals;
using Assets.Rafting3d.Scripts.Views.Common;
using Assets.Rafting3d.Scripts.Views.LevelCreators;
using UnityEngine;
using Xunit;

namespace Rafting3d.Tests
{
    /// <summary>A run, played through the root as the example plays it.</summary>
    public class RunTests
    {
        private static GameStateModelBase Model(Rafting3d.Example.Player player)
        {
            return player.Get<GameStateModelBase>();
        }

        /// <summary>
        /// Reads the boat view's x; a turn moves it to negative x, as the tap test shows.
        /// </summary>
        private static float BoatX(Rafting3d.Example.Player player)
        {
            return player.Root.GetComponentInChildren<BoatObstacleAnimationView>().transform.position.x;
        }

        [Fact]
        public void The_river_scrolls_faster_and_faster_scores_a_point_each_ten_sectors_and_is_laid_ahead_and_cleared_behind()
        {
            var player = Game.StartSeasoned();
            var model = Model(player);
            player.Do("OnPlayClicked");
            // Play first enters PreGame, and the run itself starts within the RunUntil limit of 4.
            Assert.Equal(GameState.PreGame, model.CurrentGameState.Value);
            Assert.Contains("UI: GameUI", player.Screen());
            Assert.True(Game.RunUntil(() => model.CurrentGameState.Value == GameState.Game, 4));

            var boat = player.Root.GetComponentInChildren<BoatObstacleAnimationView>().transform;
            var start = boat.position.z;
            player.Do("wait 3");
            var first = boat.position.z - start;
            player.Do("wait 3");
            var second = model.CurrentBoatSector.Value;

            // The distance covered in the second 3 seconds must exceed the first by more than 0.2,
            // which shows the river speeding up.
            Assert.True(boat.position.z - start - first > first + 0.2f, "the river speeds up");
            // Integer division: at sector 47 the score is 4.
            Assert.Equal(second / 10, model.CurrentScore.Value);
            Assert.Contains("Score: " + model.CurrentScore.Value, player.Screen());
            var rows = player.Root.GetComponentInChildren<RiffManagerView>().gameObject.GetComponentsInChildren<Transform>().Where(t => t.name == "Riff Row").ToList();
            // Reef rows are laid more than 30 sectors ahead of the boat, and none is left more
            // than 11 behind it.
            Assert.Contains(rows, r => r.position.z > second + 30);
            Assert.DoesNotContain(rows, r => r.position.z < second - 11);
            Assert.DoesNotContain(" 0 fish", player.Screen());

            model.CurrentBoatSector.Value = 300;
            // Jumping far ahead and back, then waiting, must leave exactly one background piece,
            // so pieces behind the boat are removed.
            model.CurrentBoatSector.Value = second;
            player.Do("wait 3");
            Assert.Single(player.Root.GetComponentInChildren<BackgroundView>().transform.Cast<Transform>());
        }

        [Fact]
        public void A_tap_turns_the_boat_aside_with_a_paddle_stroke_but_not_before_it_has_set_off()
        {
            var player = Game.StartSeasoned();
            var model = Model(player);
            player.Do("OnPlayClicked");
            player.Do("tap");
            // A tap during PreGame does not turn the boat.
            Assert.Equal(0, model.BoatRotationPhase.Value);

            Game.RunUntil(() => model.BoatRotationEnabled.Value, 5);
            player.Do("wait 4");
            // Cleared so the assertion sees only the sound of the next tap.
            Engine.Printed.Clear();
            player.Do("tap");
            player.Do("wait 0.5");

            Assert.Equal(-1, model.BoatRotationPhase.Value);
            // The first tap turns the boat left, past −0.3, with the Oar2 stroke; the second tap
            // brings it back with Oar1.
            Assert.True(BoatX(player) < -0.3f);
            Assert.Contains("[sound] Oar2", Engine.Printed);
            Engine.Printed.Clear();
            player.Do("tap");
            player.Do("wait 1");
            Assert.True(BoatX(player) > -0.3f);
            Assert.Contains("[sound] Oar1", Engine.Printed);
        }

        [Fact]
        public void Passing_over_a_crystal_adds_one_with_a_sound()
        {
            var player = Game.StartSeasoned(3);
            var model = Model(player);
            player.Do("OnPlayClicked");
            Game.RunUntil(() => model.CurrentGameState.Value == GameState.Game, 4);
            var boat = player.Root.GetComponentInChildren<BoatObstacleAnimationView>().transform.parent;
            // Finds the nearest crystal more than 2 ahead of the boat; the boat moved is the
            // parent of the animation view.
            System.Func<BonusObstacle> next = () => player.Root.GetComponentsInChildren<BonusObstacle>().Where(c => c.transform.position.z > boat.position.z + 2).OrderBy(c => c.transform.position.z).FirstOrDefault();
            Assert.True(Game.RunUntil(() => next() != null, 10));
            var crystal = next().transform;

            Assert.True(Game.RunUntil(() => crystal.position.z - boat.position.z < 0.8f, 10));
            // Once the crystal is within 0.8, the boat is moved sideways onto its x so that it
            // passes over the crystal.
            boat.position = new Vector3(crystal.position.x, boat.position.y, boat.position.z);
            Game.RunUntil(() => model.CrystalsCount.Value > 0, 1);

            Assert.Equal(1, model.CrystalsCount.Value);
            Assert.Contains("[sound] TakeGem", Engine.Printed);
            Assert.Contains("Crystals: 1", player.Screen());
        }

        [Fact]
        public void A_crash_ends_the_run_with_score_and_best_on_the_game_over_screen_and_the_best_and_crystals_are_kept()
        {
            var prefs = Game.NewPrefsFile("{\"GameStateModel.TutorialHasEverShown\":1}");
            var player = Game.Start(1, prefs);
            var model = Model(player);
            // Five crystals are added before the run so the saved count can be checked after
            // restarting.
            player.Get<ViewTryChangeCrystalsCountSignal>().Dispatch(5);
            player.Do("OnPlayClicked");

            // With no taps the boat runs until it crashes.
            Assert.True(Game.RunUntil(() => model.CurrentUIState.Value == UIStateType.GameOver));
            var score = model.CurrentScore.Value;
            Assert.True(score > 0);
            Assert.Equal(score, model.BestScore.Value);
            Assert.Contains("[sound] BoatCrush", Engine.Printed);
            // The label texts themselves begin with "Score: " and "Best: ", so the word appears
            // twice in the screen line.
            Assert.Contains("Score: Score: " + score, player.Screen());
            Assert.Contains("Best: Best: " + score, player.Screen());
            Assert.Contains("[Social] report score " + score + " to YOUR_LEADERBOARD_ID", Engine.Printed);

            player.Do("wait 1.5");
            player.Do("OnRestartClicked");
            player.Do("wait 1");
            model.CurrentScore.Value = 0;
            player.Root.GetComponentInChildren<BoatObstacleAnimationView>().Defeat();
            // A later defeat with score 0 leaves the best score unchanged.
            Assert.Equal(score, model.BestScore.Value);

            // A new player on the same prefs file keeps both the best score and the 5 crystals.
            var again = Model(Game.Start(1, prefs));
            Assert.Equal(score, again.BestScore.Value);
            Assert.Equal(5, again.CrystalsCount.Value);
        }

        [Fact]
        public void Restart_and_home_from_game_over_and_from_pause_each_lead_to_a_new_run()
        {
            var player = Game.StartSeasoned();
            var model = Model(player);
            // A run counts as going only when both the game state and the UI are in Game.
            System.Func<bool> running = () => model.CurrentGameState.Value == GameState.Game && model.CurrentUIState.Value == UIStateType.Game;
            player.Do("OnPlayClicked");
            player.Do("wait 5");
            player.Do("OnPauseClicked");
            player.Do("OnHomeClicked");
            player.Do("wait 6");
            Assert.Equal(GameState.Menu, model.CurrentGameState.Value);
            // Going home from pause mid-run returns to the menu with the score reset to 0.
            Assert.Equal(0, model.CurrentScore.Value);

            player.Do("OnPlayClicked");
            Game.PlayUntilGameOver(player);

            player.Do("OnRestartClicked");
            Assert.True(Game.RunUntil(running, 2));
            Game.PlayUntilGameOver(player);

            player.Do("OnHomeClicked");
            // Home from game over shows the start screen at once, and the state reaches Menu
            // within the wait.
            Assert.Contains("UI: StartUI", player.Screen());
            player.Do("wait 2");
            Assert.Equal(GameState.Menu, model.CurrentGameState.Value);
            player.Do("OnPlayClicked");
            Assert.True(Game.RunUntil(running, 4));
            player.Do("wait 5");

            player.Do("OnPauseClicked");
            Engine.Printed.Clear();
            player.Do("OnRestartClicked");
            Assert.True(Game.RunUntil(running, 2));
            player.Do("wait 5");
            // Exactly one Oar1 sound is printed in the 5 seconds after a restart from pause.
            Assert.Single(Engine.Printed, "[sound] Oar1");

            player.Do("OnPauseClicked");
            player.Do("OnHomeClicked");
            player.Do("wait 2");
            Assert.Equal(GameState.Menu, model.CurrentGameState.Value);
            player.Do("OnPlayClicked");
            Assert.True(Game.RunUntil(running, 4));
            player.Do("OnPauseClicked");
            player.Do("OnHomeClicked");
            player.Do("wait 3");
            // Going home right after a run starts still brings back the start bridge.
            Assert.Contains("start bridge", player.Screen());
        }

        [Fact]
        public void Pause_freezes_the_run_until_resumed_and_sound_switched_off_stays_off_after_a_restart()
        {
            var prefs = Game.NewPrefsFile("{\"GameStateModel.TutorialHasEverShown\":1}");
            var player = Game.Start(1, prefs);
            var model = Model(player);
            player.Do("OnPlayClicked");
            player.Do("wait 4");

            player.Do("OnPauseClicked");
            var sector = model.CurrentBoatSector.Value;
            player.Do("wait 2");
            // While paused, the boat stays in the same sector.
            Assert.Equal(sector, model.CurrentBoatSector.Value);
            Assert.Contains("UI: PauseUI", player.Screen());

            player.Do("OnSoundClicked");
            Assert.Contains("[Sound: SoundOff]", player.Screen());
            Engine.Printed.Clear();
            player.Do("OnResumeClicked");
            player.Do("tap");
            player.Do("wait 1");
            Assert.True(model.CurrentBoatSector.Value > sector);
            // With sound off, the tap after resuming prints no sound line.
            Assert.DoesNotContain(Engine.Printed, l => l.StartsWith("[sound]"));

            // Losing focus pauses the run, just as the pause button does.
            player.Do("focus false");
            Assert.Contains("UI: PauseUI", player.Screen());
            sector = model.CurrentBoatSector.Value;
            player.Do("wait 1");
            Assert.Equal(sector, model.CurrentBoatSector.Value);
            player.Do("OnMissionsClicked");
            player.Do("focus false");
            // Losing focus while the missions screen is open over the pause keeps the pause screen
            // and shows the notifications with it.
            Assert.Contains("UI: PauseUI Notifications", player.Screen());
            player.Do("OnResumeClicked");
            player.Do("wait 1");
            Assert.True(model.CurrentBoatSector.Value > sector);

            // The sound setting is saved to the prefs file.
            Assert.False(Model(Game.Start(1, prefs)).SoundOn.Value);
        }

        [Fact]
        public void The_first_run_stops_for_the_two_tap_tutorial_later_runs_do_not_and_the_start_screen_shows_it_too()
        {
            // Empty prefs, so the tutorial has never been shown and the first run must stop for
            // it.
            var prefs = Game.NewPrefsFile();
            var player = Game.Start(1, prefs);
            var model = Model(player);
            player.Do("OnTutorialClicked");
            Assert.Contains("First: Tap to turn the boat", player.Screen());
            player.Do("OnCloseClicked");
            Assert.Contains("UI: StartUI", player.Screen());

            player.Do("OnPlayClicked");
            Assert.True(Game.RunUntil(() => model.CurrentUIState.Value == UIStateType.Tutorial, 10));
            var sector = model.CurrentBoatSector.Value;
            player.Do("wait 1");
            // During the tutorial the river stands still.
            Assert.Equal(sector, model.CurrentBoatSector.Value);
            player.Do("tap");
            player.Do("wait 1");
            Assert.Contains("Second: Tap again to turn it back", player.Screen());
            player.Do("tap");
            player.Do("wait 1");
            Assert.Contains("UI: GameUI", player.Screen());
            // After the second tap the run resumes and moves on by more than 3 sectors in one
            // second.
            Assert.True(model.CurrentBoatSector.Value > sector + 3);
            Assert.True(model.TutorialHasEverShown.Value);

            Game.PlayUntilGameOver(player);
            player.Do("OnRestartClicked");
            // Later runs never enter the tutorial, and the flag is saved for new sessions.
            Assert.False(Game.RunUntil(() => model.CurrentUIState.Value == UIStateType.Tutorial, 10));
            Assert.True(Model(Game.Start(1, prefs)).TutorialHasEverShown.Value);
        }

        [Fact]
        public void Crystals_never_go_below_zero()
        {
            var player = Game.Start();
            var model = Model(player);
            var signal = player.Get<ViewTryChangeCrystalsCountSignal>();

            signal.Dispatch(3);
            // A change that would take 3 down to −2 is refused and leaves 3, while −3 reaching
            // exactly 0 is allowed.
            signal.Dispatch(-5);
            Assert.Equal(3, model.CrystalsCount.Value);
            signal.Dispatch(-3);
            Assert.Equal(0, model.CrystalsCount.Value);
        }
    }
}

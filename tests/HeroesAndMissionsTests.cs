/*
 * Each test starts the example through Game.Start or Game.StartSeasoned, sometimes from a prefs
 * file built as JSON by Game.NewPrefsFile. It then drives the game with player.Do commands, reads
 * the text the UI shows with player.Screen, and pulls bound models and signals with player.Get.
 * Persistence is checked by starting a second player on the same prefs file and reading the same
 * model again. The last two tests skip the UI: one regenerates the mission asset in place, and one
 * builds missions of each type and feeds them state changes and crystal signals directly.
 */
using System.Linq;
using Assets.Rafting3d.Scripts.Models;
using Assets.Rafting3d.Scripts.Models.GameLevelModel;
using Assets.Rafting3d.Scripts.Models.Missions;
using Assets.Rafting3d.Scripts.Signals.ViewSignals;
using strange.extensions.injector.api;
using UnityEngine;
using Xunit;

namespace Rafting3d.Tests
{
    /// <summary>The garage, heroes bought with crystals or missions, the gift and the missions, through the root as the example plays them.</summary>
    public class HeroesAndMissionsTests
    {
        /// <summary>
        /// A prefs fragment that marks the tutorial as already shown, so a run does not stop for
        /// it; the tests splice it into the JSON object they pass to Game.NewPrefsFile.
        /// </summary>
        private const string Seasoned = "\"GameStateModel.TutorialHasEverShown\":1";

        /// <summary>
        /// Single throws when no garage position or more than one has the id, so a wrong id fails
        /// the test at once rather than yielding a default.
        /// </summary>
        private static GaragePosition Hero(Rafting3d.Example.Player player, int id)
        {
            return player.Get<IGarageModel>().GarageCollect.garagePositions.Single(p => p.id == id);
        }


        [Fact]
        public void The_garage_lists_the_heroes_selects_an_owned_one_for_the_next_run_and_sends_a_mission_hero_to_the_missions()
        {
            // With two missions saved as complete, the mission hero with id 2 is already owned
            // (its count is reached, as the missions test below shows). Another hero still shows
            // the lock for five missions, and one shows the crystal price.
            var player = Game.Start(1, Game.NewPrefsFile("{" + Seasoned + ",\"MissionsDataModel.MissionsCountComplete\":2}"));
            var model = player.Get<GameStateModelBase>();

            player.Do("OnGarageClicked");
            player.Do("OnPointerClick -1");
            Assert.Contains("UI: GarageUI", player.Screen());
            Assert.Contains("MissionLocked: Complete 5 missions", player.Screen());
            Assert.Contains("Locked: 100 crystals", player.Screen());
            Assert.Equal(GarageItemType.Bought, Hero(player, 2).ItemType.Value);

            // Hero 4 is still locked behind missions, so clicking it opens the missions screen
            // instead of selecting it, and closing that screen returns to the garage, not to the
            // start screen.
            player.Do("OnPointerClick 4");
            Assert.Equal(UIStateType.Missions, model.CurrentUIState.Value);
            player.Do("OnCloseClicked");
            Assert.Equal(UIStateType.Garage, model.CurrentUIState.Value);
            // Clicking an owned hero makes it the selected hero for the next run; closing the
            // garage then leads back to the start screen.
            player.Do("OnPointerClick 2");
            Assert.Equal(2, player.Get<IHeroSelectionModel>().CurrentSelectedHeroID.Value);
            player.Do("OnCloseClicked");
            Assert.Equal(UIStateType.Start, model.CurrentUIState.Value);

            player.Do("OnPlayClicked");
            // The run spawns the selected hero's boat, whose clone name appears in the screen
            // text.
            Assert.Contains("hero Boat_Beaver(Clone)", player.Screen());
        }

        [Fact]
        public void At_game_over_100_crystals_buy_and_select_a_random_crystal_hero_kept_after_a_restart_and_fewer_buy_nothing()
        {
            // 120 crystals is enough for exactly one hero at 100 crystals, so the first purchase
            // leaves 20 and the second must fail.
            var prefs = Game.NewPrefsFile("{" + Seasoned + ",\"GameStateModel.CrystalsCount\":120}");
            var player = Game.Start(2, prefs);
            var model = player.Get<GameStateModelBase>();
            var bought = 0;
            ((GarageModel)player.Get<IGarageModel>()).BoughtItemsChanged += () => bought = player.Get<IGarageModel>().GetBoughtCount();
            player.Do("OnPlayClicked");
            Game.PlayUntilGameOver(player);
            Assert.Contains("BuyHero: A new hero for 100 crystals", player.Screen());

            player.Do("OnBuyHeroButtonClicked");
            // The wait lets the purchase screen finish before the selection and the crystal count
            // are read.
            player.Do("wait 1.5");
            // The bought hero is picked at random, so the test finds it through the selection the
            // purchase made instead of fixing an id.
            var hero = Hero(player, player.Get<IHeroSelectionModel>().CurrentSelectedHeroID.Value);
            Assert.Equal(20, model.CrystalsCount.Value);
            Assert.Equal(GarageItemBuyType.Crystals, hero.BuyType);
            Assert.Equal(GarageItemType.Bought, hero.ItemType.Value);
            Assert.Contains("HeroTaken: New hero unlocked!", player.Screen());
            // Two owned after the event: the hero owned before the purchase plus the new one.
            Assert.Equal(2, bought);

            // With 20 crystals left the second click spends nothing, prints the warning, and the
            // owned count stays at two.
            player.Do("OnBuyHeroButtonClicked");
            player.Do("wait 1.5");
            Assert.Equal(20, model.CrystalsCount.Value);
            Assert.Contains("Warning!! GameStateModel.CrystalsCount.Value < 100", Engine.Printed);
            Assert.Equal(2, player.Get<IGarageModel>().GarageCollect.garagePositions.Count(p => p.ItemType.Value == GarageItemType.Bought));

            player.Do("OnRestartClicked");
            Assert.Contains("hero Boat_" + hero.Name + "(Clone)", player.Screen());
            // A fresh player on the same prefs file shows that both the purchase and the selection
            // were saved.
            player = Game.Start(2, prefs);
            Assert.Equal(GarageItemType.Bought, Hero(player, hero.id).ItemType.Value);
            Assert.Equal(hero.id, player.Get<IHeroSelectionModel>().CurrentSelectedHeroID.Value);
        }

        [Fact]
        public void The_gift_gives_ten_crystals_once_a_run()
        {
            var player = Game.StartSeasoned(11);
            var model = player.Get<GameStateModelBase>();
            player.Do("OnPlayClicked");
            Game.PlayUntilGameOver(player);
            Assert.Contains("Gift: A free gift! Open it", player.Screen());

            // The second click in the same run adds nothing: starting from 0, two clicks give 10,
            // not 20.
            player.Do("OnGiftClicked");
            player.Do("wait 1.5");
            player.Do("OnGiftClicked");
            player.Do("wait 1.5");

            Assert.Equal(10, model.CrystalsCount.Value);
        }

        [Fact]
        public void Playing_completes_the_first_mission_shows_it_starts_the_next_and_a_mission_hero_unlocks_at_its_count()
        {
            // Only the tutorial flag is saved, so the missions begin at the first one with nothing
            // complete.
            var prefs = Game.NewPrefsFile("{" + Seasoned + "}");
            var player = Game.Start(1, prefs);
            var model = player.Get<GameStateModelBase>();
            var missions = player.Get<IMissionsDataModel>();
            player.Do("OnMissionsClicked");
            Assert.Contains("Title: Mission 1", player.Screen());
            Assert.Contains("Description: Score points in one run", player.Screen());
            Assert.Contains("Completed: 0/21", player.Screen());
            player.Do("OnCloseClicked");

            player.Do("OnPlayClicked");
            // The first mission, scoring points in one run, completes during the very first run,
            // within the RunUntil limit of 15.
            Assert.True(Game.RunUntil(() => missions.MissionsCountComplete == 1, 15));
            player.Do("wait 1");
            Assert.Contains("MissionComplete: Mission 1 complete!", player.Screen());
            // The mission titled "Mission 1" has id 0; the next current mission counts games
            // played.
            Assert.Equal(0, missions.LastMissionComplete.Value.Id);
            Assert.Equal(MissionType.PlayTotalOfGames, missions.CurrentMission.MissionType);
            // The completion stays flagged for showing only until that run ends.
            Assert.True(missions.ToShowLastComplete);
            Game.PlayUntilGameOver(player);
            Assert.False(missions.ToShowLastComplete);

            // Kept to prove that the value changes once a mission hero becomes available.
            var hash = model.NewHeroByMissionsAvaliableHashCode.Value;
            player.Do("OnRestartClicked");
            Assert.True(Game.RunUntil(() => model.CurrentGameState.Value == GameState.Game, 2));
            // Starting the restarted run counts as the first game for the new mission; one mission
            // complete is not enough to unlock hero 2.
            Assert.Equal(1, missions.CurrentMission.CurrentParameter);
            Assert.Equal(GarageItemType.Locked, Hero(player, 2).ItemType.Value);
            Game.PlayUntilGameOver(player);

            // A new player on the same prefs file keeps both the completed count and the game
            // count of the current mission.
            player = Game.Start(1, prefs);
            model = player.Get<GameStateModelBase>();
            missions = player.Get<IMissionsDataModel>();
            Assert.Equal(1, missions.MissionsCountComplete);
            Assert.Equal(1, missions.CurrentMission.CurrentParameter);
            player.Do("OnPlayClicked");
            Assert.True(Game.RunUntil(() => model.CurrentGameState.Value == GameState.Game, 4));
            // Starting this run is the second game, which completes the second mission, and two
            // completed missions unlock hero 2.
            Assert.Equal(2, missions.MissionsCountComplete);
            Assert.Equal(GarageItemType.Bought, Hero(player, 2).ItemType.Value);
            Assert.NotEqual(hash, model.NewHeroByMissionsAvaliableHashCode.Value);
            // When a mission completion also unlocks a hero, the combined banner is shown in place
            // of the plain mission banner.
            Assert.True(Game.RunUntil(() => player.Screen().Contains("MissionAndHero: "), 1));
            Assert.DoesNotContain("MissionComplete: ", player.Screen());
            // Hero 4 needs five missions, so it stays locked at two.
            Assert.Equal(GarageItemType.Locked, Hero(player, 4).ItemType.Value);
        }

        [Fact]
        public void The_editor_generates_the_mission_list_from_its_groups_as_the_asset_holds_it()
        {
            // Starting the game first lets Resources.Load find the mission asset.
            Game.Start();
            var parameters = Resources.Load<MissionParameters>("MissionParameters");
            // Copied before clearing so the regenerated list can be compared with what the asset
            // held.
            var saved = parameters.MissionSaves.ToArray();
            parameters.MissionSaves = new Mission[0];

            parameters.Generate();

            // One mission is generated per value in each group, and there is one group per mission
            // type.
            Assert.Equal(parameters.valuesToGenerate.Sum(g => g.values.Length), parameters.MissionSaves.Length);
            Assert.Equal(parameters.valuesToGenerate.Length, System.Enum.GetValues(typeof(MissionType)).Length);
            // Regeneration must reproduce the saved missions field for field and in the same
            // order.
            Assert.Equal(saved.Select(m => m.Id + m.Title + m.MissionType + m.TargetParameter + m.Description),
                parameters.MissionSaves.Select(m => m.Id + m.Title + m.MissionType + m.TargetParameter + m.Description));
            // Assert.Equal on sequences also compares lengths, so this holds only with seven
            // groups; the first seven missions follow the groups' TypeOrderToGenerate, one per
            // group.
            Assert.Equal(parameters.valuesToGenerate.Select(g => g.TypeOrderToGenerate), parameters.MissionSaves.Take(7).Select(m => m.MissionType));
        }

        [Fact]
        public void Each_mission_type_counts_its_own_way()
        {
            var player = Game.Start();
            var binder = player.Get<IInjectionBinder>();
            var model = player.Get<GameStateModelBase>();
            var crystal = player.Get<CrystalCollectedSignal>();
            System.Func<MissionType, int, Mission> start = (type, target) =>
            {
                // Finds the subclass for the type by editing Mission's assembly-qualified name:
                // for CollectCrystalsTotal, ".Mission," becomes ".MissionCollectCrystalsTotal,".
                // It is built from a template mission with id 100 plus the type and the given
                // target, together with the binder, and is returned after Init.
                var mission = (Mission)System.Activator.CreateInstance(System.Type.GetType(typeof(Mission).AssemblyQualifiedName.Replace(".Mission,", ".Mission" + type + ",")),
                    new Mission(null, null) { Id = 100 + (int)type, MissionType = type, Title = "MISSION 0", TargetParameter = target }, binder);
                mission.Init();
                return mission;
            };
            // Moving through PreGame into Game is how a run starts, and the per-run missions reset
            // their counts on it.
            System.Action newRun = () => { model.CurrentGameState.Value = GameState.PreGame; model.CurrentGameState.Value = GameState.Game; };

            var inGame = start(MissionType.CollectCrystalsInGame, 3);
            var total = start(MissionType.CollectCrystalsTotal, 3);
            var noCrystals = start(MissionType.ScoreWithoutAnyCrystalsCollect, 3);
            var games = start(MissionType.PlayTotalOfGames, 2);
            var scoreTotal = start(MissionType.CollectScoreTotal, 5);
            var withoutLoss = start(MissionType.CollectCrystalsWithoutLoseAnyone, 5);
            var completed = 0;
            total.MissionComplete += () => completed++;
            // A crystal before any run has started is not counted, even by the running total.
            crystal.Dispatch();
            Assert.Equal(0, total.CurrentParameter);

            newRun();
            model.CurrentScore.Value = 1;
            model.CurrentScore.Value = 2;
            // Scores 1 then 2 give 2 for both, so the total adds the rises (1 + 1) rather than
            // summing the values (1 + 2 = 3).
            Assert.Equal(2, noCrystals.CurrentParameter);
            Assert.Equal(2, scoreTotal.CurrentParameter);
            crystal.Dispatch();
            crystal.Dispatch();
            Assert.Equal(2, inGame.CurrentParameter);
            Assert.Equal(2, total.CurrentParameter);
            // Taking any crystal drops the score-without-crystals mission back to 0.
            Assert.Equal(0, noCrystals.CurrentParameter);
            // A new instance of the same type already reads 2, so the running total is kept
            // outside the instance.
            Assert.Equal(2, start(MissionType.CollectCrystalsTotal, 3).CurrentParameter);

            newRun();
            // A new run clears the in-game crystal count, while the games mission has now counted
            // two run starts.
            Assert.Equal(0, inGame.CurrentParameter);
            Assert.Equal(2, games.CurrentParameter);
            model.CurrentScore.Value = 0;
            // Dropping the score to 0 at the new run subtracts nothing from the score total.
            Assert.Equal(2, scoreTotal.CurrentParameter);
            crystal.Dispatch();
            // The third crystal reaches the target of 3, so the completion event fires once.
            Assert.Equal(1, completed);

            newRun();
            var level = player.Get<IGameLevelModel>();
            // Rows with crystals among the first 300 rows of the river, found so the boat can be
            // moved past them.
            var bonusRows = Enumerable.Range(0, 300).Where(i => level.GetRowAtPosition(i).Contains(LevelFieldType.Bonus_1x1)).ToList();
            crystal.Dispatch();
            model.CurrentBoatSector.Value = bonusRows[0] + 5;
            // With a crystal taken before the first crystal row, passing that row counts 1.
            Assert.Equal(1, withoutLoss.CurrentParameter);
            model.CurrentBoatSector.Value = bonusRows[1] + 5;
            // Passing the next crystal row without taking another crystal resets the streak to 0.
            Assert.Equal(0, withoutLoss.CurrentParameter);
        }
    }
}

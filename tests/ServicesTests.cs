/*
 * Checks the game's outside services through the example root: in-app purchases, the no-ads
 * purchase and interstitials, the store, social and achievement pages, rewarded videos, sharing
 * and number-dependent word forms. InAppStore.PayForTests decides whether a purchase answers paid.
 * Engine.Printed records the store, link, social, ad and share lines, which the tests compare
 * alongside the screen text.
 */
using System.Linq;
using Assets.Rafting3d.Scripts.Models;
using Assets.Rafting3d.Scripts.Signals.ViewSignals;
using Store;
using UnityEngine;
using Xunit;

namespace Rafting3d.Tests
{
    /// <summary>Shop, settings, links, ads and share, through the root as the example plays them; the services are stand-ins.</summary>
    public class ServicesTests
    {

        [Fact]
        public void A_crystal_pack_is_only_given_when_the_store_answers_paid()
        {
            var player = Game.Start();
            var model = player.Get<GameStateModelBase>();
            player.Do("OnShopClicked");
            Assert.Contains("Cost: +500", player.Screen());

            // By default the store answers not paid, so no crystals are given.
            player.Do("BuyClick 1");
            Assert.Equal(0, model.CrystalsCount.Value);
            Assert.Contains("[store] purchase com.YOUR_COMPANY.magicriver.CrystalsPack2: not paid", Engine.Printed);

            InAppStore.PayForTests(true);
            player.Do("BuyClick 1");
            player.Do("BuyClick 3");
            // Once paid, the two packs together take the count from 0 to 10500.
            Assert.Equal(10500, model.CrystalsCount.Value);
            Assert.Contains("Crystals: 10500", player.Screen());
        }

        [Fact]
        public void No_ads_once_paid_is_saved_restored_and_ends_the_interstitials_that_come_every_fifth_death()
        {
            var prefs = Game.NewPrefsFile();
            var player = Game.Start(1, prefs);
            var model = player.Get<GameStateModelBase>();
            var death = player.Get<InterstitialTimeEventSignal>();
            // Counts only the interstitial lines printed so far.
            System.Func<int> interstitials = () => Engine.Printed.Count(l => l == "[Heyzap] interstitial shown");
            player.Do("OnSettingsClicked");
            // Clicking while the store answers not paid leaves no-ads off.
            player.Do("OnAdsClicked");
            Assert.False(model.NoAddsPurchsed.Value);
            for (var i = 0; i < 10; i++)
                death.Dispatch();
            // Ten deaths give two interstitials, one at every fifth death.
            Assert.Equal(2, interstitials());

            InAppStore.PayForTests(true);
            player.Do("OnAdsClicked");
            Assert.True(model.NoAddsPurchsed.Value);
            for (var i = 0; i < 10; i++)
                death.Dispatch();
            // After the paid no-ads purchase, ten more deaths add none.
            Assert.Equal(2, interstitials());

            model.NoAddsPurchsed.Value = false;
            player.Do("OnRestoreClicked");
            // Restore sets no-ads again after the flag is cleared, and the flag is saved to the
            // prefs file.
            Assert.True(model.NoAddsPurchsed.Value);
            Assert.True(Game.Start(1, prefs).Get<GameStateModelBase>().NoAddsPurchsed.Value);
        }

        [Fact]
        public void Settings_and_start_screen_open_the_store_page_social_pages_achievements_and_leaderboard()
        {
            var player = Game.Start();
            player.Do("OnFacebookClicked");
            player.Do("OnTwitterClicked");
            player.Do("OnSettingsClicked");
            player.Do("OnRateClicked");
            player.Do("OnAchievementsClicked");
            player.Do("OnRankClicked");

            // The two social pages come from the start screen, the store page comes from settings,
            // and the achievements and leaderboard screens are opened for the current OS user; the
            // filter keeps only those lines, in order.
            Assert.Equal(new[]
            {
                "[open url] https://www.facebook.com/YOUR_FACEBOOK_PAGE",
                "[open url] https://twitter.com/YOUR_TWITTER_PAGE",
                "[open url] https://play.google.com/store/apps/details?id=YOUR_ANDROID_APP_ID",
                "[Social] achievements screen for " + System.Environment.UserName,
                "[Social] leaderboard screen for " + System.Environment.UserName
            }, Engine.Printed.Where(l => l.StartsWith("[open url]") || l.StartsWith("[Social] a") || l.StartsWith("[Social] l")));
        }

        [Fact]
        public void After_four_skipped_videos_the_game_over_screen_offers_one_and_shows_the_reward_and_the_score_is_shared()
        {
            var player = Game.StartSeasoned(2);
            player.Do("OnPlayClicked");
            Game.PlayUntilGameOver(player);
            var score = player.Get<GameStateModelBase>().CurrentScore.Value;
            player.Do("OnShareClicked");
            // Sharing at game over puts the run's score in the message.
            Assert.Contains(Engine.Printed, l => l.StartsWith("[share] Magic River: OMG! I scored " + score + " points in #MagicRiver!"));

            // The first three game-over screens offer no video; only the fourth does.
            for (var run = 2; run <= 4; run++)
            {
                Assert.DoesNotContain("Video: Watch a video for a reward", player.Screen());
                player.Do("OnRestartClicked");
                Game.PlayUntilGameOver(player);
            }
            Assert.Contains("Video: Watch a video for a reward", player.Screen());

            player.Do("OnVideoButtonPressed");
            player.Do("wait 1");
            Assert.Contains("[Heyzap] rewarded video shown: default", Engine.Printed);
            Assert.Contains("AfterVideo: Thanks for watching: here is your reward", player.Screen());
        }

        [Fact]
        public void Texts_take_the_word_forms_their_number_needs_and_a_language_without_forms_takes_English_ones()
        {
            var player = Game.Start();
            player.Get<GameStateModelBase>().CurrentScore.Value = 1;
            player.Get<UISignals.OpenShareSignal>().Dispatch();
            // A score of 1 takes the singular "point".
            Assert.Contains(Engine.Printed, l => l.StartsWith("[share] Magic River: OMG! I scored 1 point in #MagicRiver!"));

            // The Russian form of this text falls back to the English singular, "mission", for 1.
            Assert.Equal("Complete 1 mission", player.Get<IWordsCasesModel>().CorrectlyPlugToString("Complete {0} missions", 1, SystemLanguage.Russian));
        }
    }
}

/*
 * Commands that lead out of the game: the app's store page for rating, the game's social pages,
 * and the platform's achievements and leaderboard screens.
 */
using Assets.Rafting3d.Scripts.Services.Achievments;
using strange.extensions.command.impl;
using UISignals;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Commands
{
    public class OpenRateUsCommand : Command
    {
        /// <summary>
        /// Application.OpenURL passes this page to the system, which opens it outside the game.
        /// </summary>
        private const string androidAppLink = @"https://play.google.com/store/apps/details?id=YOUR_ANDROID_APP_ID";

        public override void Execute()
        {
            Application.OpenURL(androidAppLink);
        }
    }

    public class OpenViralLinkCommand : Command
    {
        private const string facebookLink = @"https://www.facebook.com/YOUR_FACEBOOK_PAGE";
        private const string twitterLink = @"https://twitter.com/YOUR_TWITTER_PAGE";

        [Inject]
        public ViralType ViralType { get; set; }

        public override void Execute()
        {
            // Only Facebook picks the first page; every other ViralType value opens the Twitter
            // page.
            Application.OpenURL(ViralType == ViralType.Facebook ? facebookLink : twitterLink);
        }
    }

    public class OpenAchievementsCommand : Command
    {
        [Inject]
        public IAchievementsService AchievementsService { get; set; }

        /// <summary>
        /// Both screen commands delegate to the injected service, so the platform's social UI shows
        /// above the game.
        /// </summary>
        public override void Execute()
        {
            AchievementsService.ShowAchievements();
        }
    }

    public class OpenRankCommand : Command
    {
        [Inject]
        public IAchievementsService AchievementsService { get; set; }

        public override void Execute()
        {
            AchievementsService.ShowLeaderboard();
        }
    }
}

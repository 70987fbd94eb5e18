/*
 * Signs the local user in to the platform's social service and reports scores to one leaderboard,
 * logging failures without retrying.
 */
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Services.Achievments
{
    /// <summary>Achievements and the leaderboard through Unity's Social API.</summary>
    public sealed class AchievementsService : IAchievementsService
    {
        private const string LeaderboardId = "YOUR_LEADERBOARD_ID";

        public void Init()
        {
            // Authenticate is asynchronous, and its callback runs only once sign-in has finished.
            Social.localUser.Authenticate(success =>
            {
                if (!success)
                    Debug.Log("Social sign-in failed");
            });
        }

        public void ShowAchievements()
        {
            Social.ShowAchievementsUI();
        }

        public void ShowLeaderboard()
        {
            // Called without an id, this opens the platform's general leaderboard view rather than
            // LeaderboardId specifically.
            Social.ShowLeaderboardUI();
        }

        public void ReportScore(int score)
        {
            // The callback reports only whether the submission succeeded.
            Social.ReportScore(score, LeaderboardId, success =>
            {
                if (!success)
                    Debug.Log("The score was not reported");
            });
        }
    }
}

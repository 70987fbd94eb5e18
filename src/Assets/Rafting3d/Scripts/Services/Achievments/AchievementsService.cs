using UnityEngine;

namespace Assets.Rafting3d.Scripts.Services.Achievments
{
    /// <summary>Achievements and the leaderboard through Unity's Social API.</summary>
    public sealed class AchievementsService : IAchievementsService
    {
        public void Init()
        {
            Social.localUser.Authenticate(success =>
            {
                if (!success)
                    Debug.Log("Social sign-in failed");
            });
        }
    }
}

/*
 * Social features the commands use: sign-in, score reports, and the achievements and leaderboard
 * screens.
 */
namespace Assets.Rafting3d.Scripts.Services.Achievments
{
    public interface IAchievementsService
    {
        void Init();

        void ReportScore(int score);

        void ShowAchievements();

        void ShowLeaderboard();
    }
}

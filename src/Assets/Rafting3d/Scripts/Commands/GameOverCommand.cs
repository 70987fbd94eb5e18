using Assets.Rafting3d.Scripts.Models;
using Assets.Rafting3d.Scripts.Services.Achievments;
using strange.extensions.command.impl;
using UISignals;

namespace Assets.Rafting3d.Scripts.Commands
{
    /// <summary>After the boat is destroyed: the best score is kept and the score reported, one more video reward is skipped, the Game Over screen shows.</summary>
    public class GameOverCommand : Command
    {
        [Inject]
        public GameStateModelBase GameStateModel { get; set; }

        [Inject]
        public IAchievementsService AchievementsService { get; set; }

        [Inject]
        public ChangeUIStateSignal ChangeUIStateSignal { get; set; }

        public override void Execute()
        {
            var score = GameStateModel.CurrentScore.Value;
            if (score > GameStateModel.BestScore.Value)
                GameStateModel.BestScore.Value = score;
            AchievementsService.ReportScore(score);
            GameStateModel.TimesVideoRewardSkipped.Value++;
            ChangeUIStateSignal.Dispatch(UIStateType.GameOver);
        }
    }
}

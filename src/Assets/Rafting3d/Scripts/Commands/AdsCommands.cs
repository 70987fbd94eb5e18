using Assets.Rafting3d.Scripts.Models;
using Assets.Rafting3d.Scripts.Models.GameDesignData;
using strange.extensions.command.impl;
using UISignals;

namespace Assets.Rafting3d.Scripts.Commands
{
    /// <summary>At each death: an interstitial once every TimesInterstitialSkippedLimit deaths, never once no ads are bought.</summary>
    public class InterstitialTimeCommand : Command
    {
        [Inject]
        public GameStateModelBase GameStateModel { get; set; }

        [Inject]
        public IDesignDataModel DesignDataModel { get; set; }

        public override void Execute()
        {
            if (GameStateModel.NoAddsPurchsed.Value)
                return;
            if (++GameStateModel.InterstitialTimeOccurs < DesignDataModel.Data.otherDesignData.TimesInterstitialSkippedLimit)
                return;
            GameStateModel.InterstitialTimeOccurs = 0;
            HZInterstitialAd.show();
        }
    }

    /// <summary>Shows the rewarded video; once it is watched to the end, the reward is received.</summary>
    public class RewardedVideoCommand : Command
    {
        private const string Tag = "default";

        [Inject]
        public VideoRewardReceivedSignal VideoRewardReceivedSignal { get; set; }

        public override void Execute()
        {
            HZIncentivizedAd.SetDisplayListener((state, tag) =>
            {
                if (state == "incentivized_result_complete")
                    VideoRewardReceivedSignal.Dispatch();
            });
            HZIncentivizedAd.show(Tag);
            HZIncentivizedAd.fetch(Tag);
        }
    }
}

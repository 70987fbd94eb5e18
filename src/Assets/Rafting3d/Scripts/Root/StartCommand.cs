/*
 * Runs startup: sets a 60 fps target with vsync, initializes achievements, runs the prefab and
 * mission-subscription commands, and puts the UI in its Start state. Only when the device has
 * network access does it start Heyzap ads and fetch a rewarded ad if none is ready.
 */
using Assets.Rafting3d.Scripts.Commands;
using Assets.Rafting3d.Scripts.Models;
using Assets.Rafting3d.Scripts.Services.Achievments;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Root
{
  public class StartCommand : Command
  {
    private const string HeyZapInitKey = @"YOUR_HEYZAP_PUBLISHER_ID";

    [Inject]
    public CreatePrefabsCommand CreatePrefabsCommand { get; set; }
    [Inject]
    public MissionsCompleteSubscriberCommand MissionsCompleteSubscriberCommand { get; set; }

    [Inject]
    public GameStateModelBase GameStateModel { get; set; }

    [Inject]
    public IAchievementsService AchievementsService { get; set; }

    public override void Execute()
    {
      Application.targetFrameRate = 60;
      QualitySettings.vSyncCount = 1;
      
      AchievementsService.Init();
      CreatePrefabsCommand.Execute();
      MissionsCompleteSubscriberCommand.Execute();
      // Previous is set before current, so CurrentUIState listeners that read PreviousUIState
      // already see Start.
      GameStateModel.PreviousUIState.Value = UIStateType.Start;
      GameStateModel.CurrentUIState.Value = UIStateType.Start;

      if (Application.internetReachability == NetworkReachability.NotReachable)
        return;

      HeyzapAds.start(HeyZapInitKey, HeyzapAds.FLAG_NO_OPTIONS);

      if (!HZIncentivizedAd.isAvailable("default"))
        HZIncentivizedAd.fetch("default");
    }
  }  
}

/*
 * Wires the game together for the Strange IoC framework. It binds the models and the achievements
 * service as singletons, every signal type in the assembly as a singleton, a few commands for
 * direct use, signals to the commands they trigger, and views to their mediators. Once the
 * bindings are mapped, Launch runs StartCommand by hand.
 */
using System.Linq;
using Assets.Rafting3d.Scripts.Commands;
using Assets.Rafting3d.Scripts.Models;
using Assets.Rafting3d.Scripts.Models.GameDesignData;
using Assets.Rafting3d.Scripts.Models.GameLevelModel;
using Assets.Rafting3d.Scripts.Models.Missions;
using Assets.Rafting3d.Scripts.Models.ObjectPool;
using Assets.Rafting3d.Scripts.Services.Achievments;
using Assets.Rafting3d.Scripts.Signals.ViewSignals;
using Assets.Rafting3d.Scripts.Views;
using Assets.Rafting3d.Scripts.Views.LevelCreators;
using strange.extensions.context.impl;
using strange.extensions.signal.impl;
using UISignals;

namespace Assets.Rafting3d.Scripts.Root
{
    public sealed class GameContext : Context
    {
        public GameContext(ContextView view) : base(view)
        {
        }

        protected override void mapBindings()
        {
            // ToSingleton keeps one shared instance per binding, so every command and mediator
            // injected with GameStateModelBase reads and writes the same state.
            injectionBinder.Bind<GameStateModelBase>().To<GameStateModel>().ToSingleton();
            injectionBinder.Bind<IDesignDataModel>().To<DesignDataModel>().ToSingleton();
            injectionBinder.Bind<ILevelTypeResolver>().To<LevelTypeResolver>().ToSingleton();
            injectionBinder.Bind<IGameLevelModel>().To<GameLevelModel>().ToSingleton();
            injectionBinder.Bind<IGarageModel>().To<GarageModel>().ToSingleton();
            injectionBinder.Bind<IHeroSelectionModel>().To<HeroSelectionModel>().ToSingleton();
            injectionBinder.Bind<IObjectPoolModel>().To<ObjectPoolModel>().ToSingleton();
            injectionBinder.Bind<IWordsCasesModel>().To<WordsCasesModel>().ToSingleton();
            injectionBinder.Bind<IMissionsDataModel>().To<MissionsDataModel>().ToSingleton();
            injectionBinder.Bind<IAchievementsService>().To<AchievementsService>().ToSingleton();

            // Signals are found by reflection rather than listed. Any subclass of BaseSignal in
            // this assembly, whether or not it carries values, becomes a singleton, so a
            // dispatcher and its listeners share one instance.
            foreach (var signal in GetType().Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(BaseSignal))))
                injectionBinder.Bind(signal).ToSingleton();

            // These commands are bound for injection rather than to a signal, so they can be
            // fetched from the binder and executed directly, as Launch does with StartCommand.
            injectionBinder.Bind<StartCommand>();
            injectionBinder.Bind<CreatePrefabsCommand>();
            injectionBinder.Bind<MissionsCompleteSubscriberCommand>();
            injectionBinder.Bind<GameOverCommand>();

            // Each dispatch of one of these signals creates a new command, injects the signal's
            // value into it (such as a UIStateType, an InAppType or a bool), and then calls
            // Execute.
            commandBinder.Bind<ChangeUIStateSignal>().To<ChangeUIStateCommand>();
            commandBinder.Bind<PreviousUISignal>().To<PreviousUICommand>();
            commandBinder.Bind<StartGameSignal>().To<StartGameCommand>();
            commandBinder.Bind<RestartGameSignal>().To<RestartGameCommand>();
            commandBinder.Bind<GoToMenuSignal>().To<GoToMenuCommand>();
            commandBinder.Bind<PauseSignal>().To<PauseCommand>();
            commandBinder.Bind<PlayAudioSignal>().To<PlayAudioCommand>();
            commandBinder.Bind<ViewTryChangeCrystalsCountSignal>().To<ViewTryChangeCrystalsCountCommand>();
            commandBinder.Bind<NeedRefreshForGarageItems>().To<RefreshGarageItemsCommand>();
            commandBinder.Bind<CompleteMissionShownSignal>().To<CompleteMissionShownCommand>();
            commandBinder.Bind<InnAppPurchaseInvokeSignal>().To<InAppPurchaseCommand>();
            commandBinder.Bind<RemoveAdsSignal>().To<RemoveAdsCommand>();
            commandBinder.Bind<OpenRateUsSignal>().To<OpenRateUsCommand>();
            commandBinder.Bind<OpenViralLinkSignal>().To<OpenViralLinkCommand>();
            commandBinder.Bind<OpenAchievementsSignal>().To<OpenAchievementsCommand>();
            commandBinder.Bind<OpenRankSignal>().To<OpenRankCommand>();
            commandBinder.Bind<InterstitialTimeEventSignal>().To<InterstitialTimeCommand>();
            commandBinder.Bind<PressedRewardedVideoSignal>().To<RewardedVideoCommand>();
            commandBinder.Bind<TurnBoatSignal>().To<TurnBoatCommand>();
            commandBinder.Bind<SoundTurnSignal>().To<SoundTurnCommand>();
            commandBinder.Bind<OpenShareSignal>().To<ShareScoreCommand>();

            // As a view of one of these types registers with the context, Strange creates the
            // bound mediator for it and injects that mediator.
            mediationBinder.Bind<SceneScrollView>().To<ScreenScrollMediator>();
            mediationBinder.Bind<BoatView>().To<BoatViewMediator>();
            mediationBinder.Bind<CameraView>().To<EmptyViewMediator>();
            mediationBinder.Bind<RiffManagerView>().To<RiffManagerViewMediator>();
            mediationBinder.Bind<CoastManagerView>().To<CoastManagerViewMediator>();
            mediationBinder.Bind<FishGeneratorView>().To<EmptyFishMediator>();
            mediationBinder.Bind<ScoreBoardView>().To<EmptyScoreBoardMediator>();
            mediationBinder.Bind<ScoreBoardUIView>().To<ScoreBoardUIMediator>();
            mediationBinder.Bind<ScoreBoardPhysView>().To<ScoreBoardPhysViewMediator>();
            mediationBinder.Bind<FrogView>().To<FrogViewMediator>();
            mediationBinder.Bind<RiverClusterView>().To<RiverClusterViewMediator>();
        }

        protected override void Launch()
        {
            // The command is fetched through the binder so that its injected properties are set
            // before Execute runs.
            injectionBinder.GetInstance<StartCommand>().Execute();
        }
    }
}

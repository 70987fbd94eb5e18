/*
 * Links the boat's animation and collisions to game state. It holds an IPlayerAnimationState, a
 * new StartGameState at construction and on ShopGame, and forwards events to it: a new game on
 * PreGame, a left or right turn when the rotation phase moves, and death on hitting a
 * BoatDestructor. State changes also show or hide the bridge and schedule a footsteps sound. The
 * public Start*, Defeat and RaiseInterstitialEvent methods let callers set the game state or raise
 * signals; the state object is constructed with a reference to this view.
 */
using System.Collections;
using Assets.Rafting3d.Scripts.Models;
using Assets.Rafting3d.Scripts.Models.GameDesignData;
using Assets.Rafting3d.Scripts.Signals.ViewSignals;
using Assets.Rafting3d.Scripts.Views.Player;
using strange.extensions.mediation.impl;
using UISignals;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Views.Common
{
    public sealed class BoatObstacleAnimationView : View,  IObstacle
    {
        [SerializeField] private Animation boatAnimator = null;
        [SerializeField] public Animation obstacleAnimation = null;

        [SerializeField] public Animation CirclesAnimation = null;
        [SerializeField] public GameObject CirclesAnimationGo = null;

        [SerializeField] private ObstacleType obsType = ObstacleType.Default;

        /// <summary>
        /// Last rotation phase seen during Game, compared with the next phase to tell the turn
        /// direction; reset to 0 for each new game.
        /// </summary>
        private int prevRotation = 0;

        /// <summary>
        /// Explicit IObstacle implementation backed by the inspector field, so it is reachable only
        /// through the interface.
        /// </summary>
        ObstacleType IObstacle.ObstacleType
        {
            get { return obsType; }
            set { obsType = value; }
        }

        [Inject]
        public GameStateModelBase GameStateModel { get; set; }

        [Inject]
        public IDesignDataModel DesignDataModel { get; set; }

        [Inject]
        public PlayAudioSignal AudioSignal { get; set; }

        [Inject]
        public SetBridgeShownSignal SetBridgeShownSignal { get; set; }

        [Inject]
        public SetDefaultBoatRotation SetDefaultBoatRotation { get; set; }

        [Inject]
        public BoatDestroyedSignal BoatDestroyedSignal { get; set; }

        [Inject]
        public CrystalCollectedSignal CrystalCollectedSignal { get; set; }

        [Inject]
        public InterstitialTimeEventSignal InterstitialTimeEventSignal { get; set; }

        /// <summary>
        /// Current animation state; ResetAnimations replaces it with a fresh StartGameState.
        /// </summary>
        public IPlayerAnimationState currentState;

        [PostConstruct]
        public void Init()
        {
            GameStateModel.BoatRotationPhase.ValueChangedEvent += OnBoatRotationChanged;
            GameStateModel.CurrentGameState.ValueChangedEvent += GameStateChanged;
            // Created before GameStateChanged runs, so the PreGame branch there can call
            // StartNewGame on it.
            currentState = new StartGameState(boatAnimator, this, DesignDataModel.Data.otherDesignData.DelayBeforeTutorial);
            SetDefaultBoatRotation.AddListener(SetDefaultRotation);
            // Applies the current state at once, so the view matches a state set before it
            // subscribed.
            GameStateChanged();
        }

        protected override void  OnDestroy()
        {
            base.OnDestroy();

            // Removes the handlers added in Init so the model and signal no longer call into the
            // destroyed view.
            GameStateModel.BoatRotationPhase.ValueChangedEvent -= OnBoatRotationChanged;
            GameStateModel.CurrentGameState.ValueChangedEvent -= GameStateChanged;
            SetDefaultBoatRotation.RemoveListener(SetDefaultRotation);
        }

        void SetDefaultRotation()
        {
            transform.localRotation = Quaternion.Euler(0, 0, 0);
        }

        /// <summary>
        /// The three checks are independent. ShopGame resets animations, stops the boat animation
        /// and pending footsteps, shows the bridge and recentres the boat. PreGame starts a new
        /// game and shows the bridge, with footsteps 2.1 s later, only after ChooseClosestHero or
        /// when a new hero is to be shown. Game hides the bridge after 2 s, and any other state
        /// cancels that.
        /// </summary>
        private void GameStateChanged()
        {
            if (GameStateModel.CurrentGameState.Value == GameState.ShopGame)
            {
                ResetAnimations();
                boatAnimator.Stop();
                CancelInvoke(nameof(RunStepsSound));
                SetBridgeShownSignal.Dispatch(true);
                transform.localPosition = Vector3.zero;
            }
            if (GameStateModel.CurrentGameState.Value == GameState.PreGame)
            {
                prevRotation = 0;
                currentState.StartNewGame();
            
                if (GameStateModel.PreviousUIState.Value == UIStateType.ChooseClosestHero 
                    || GameStateModel.HaveNewHeroToShowOnBridge.Value)
                {
                    SetBridgeShownSignal.Dispatch(true);
                    Invoke(nameof(RunStepsSound), 2.1f);
                }
                else
                {
                    SetBridgeShownSignal.Dispatch(false);
                }
            }
            if (GameStateModel.CurrentGameState.Value == GameState.Game)
            {
                Invoke(nameof(HideBridge), 2);
                StartNormalSwimming();
            }
            else
            {
                CancelInvoke(nameof(StartNormalSwimming));           
                CancelInvoke(nameof(HideBridge));
            }
        }

        /// <summary>
        /// Activates the circles object before playing, since a clip on an inactive object does not
        /// play.
        /// </summary>
        public void StartCirclesAnimation()
        {
            CirclesAnimationGo.SetActive(true);
            CirclesAnimation.Play();
        }

        /// <summary>
        /// Stops the circles clip, then hides its object.
        /// </summary>
        public void BreakCirclesAnimation()
        {
            CirclesAnimation.Stop();
            CirclesAnimationGo.SetActive(false);
        }

        private void HideBridge()
        {
            SetBridgeShownSignal.Dispatch(false);
        }

        private void RunStepsSound()
        {
            AudioSignal.Dispatch(AudioClips.PersonSteps);
        }

        private void StartNormalSwimming()
        {
        }

        public void ResetAnimations()
        {
            currentState = new StartGameState(boatAnimator, this, DesignDataModel.Data.otherDesignData.DelayBeforeTutorial);
            CancelInvoke(nameof(StartNormalSwimming));
        }

        public void StartFloating()
        {
            GameStateModel.CurrentGameState.Value = GameState.Game;
        }

        public void StartBegining()
        {
            GameStateModel.CurrentGameState.Value = GameState.PreGame;
        }

        public void StartDefeating()
        {
            GameStateModel.CurrentGameState.Value = GameState.PostGame;
        }

        public void RaiseInterstitialEvent()
        {
            InterstitialTimeEventSignal.Dispatch();
        }

        public void Defeat()
        {
            BoatDestroyedSignal.Dispatch();
        }

        void OnTriggerEnter(Collider col)
        {
            // The null check covers triggers that arrive before the model is injected; contacts
            // count only in Game or PreGame.
            if (GameStateModel == null)
                return;
            if (GameStateModel.CurrentGameState.Value != GameState.Game &&
                GameStateModel.CurrentGameState.Value != GameState.PreGame)
                return;

            var obstacle = col.GetComponent<IObstacle>();
            // A BoatDestructor plays the crash sound, moves the animation state to death and plays
            // the end-game sound 0.2 s later. A Bonus raises the crystal signal, which BoatView
            // turns into a sound and +1 crystal. Any other type is ignored.
            if (obstacle != null && obstacle.ObstacleType == ObstacleType.BoatDestructor)
            {
                AudioSignal.Dispatch(AudioClips.BoatCrush);
                currentState.Death();
                StartCoroutine(DelayedSoundPlay());
            }
            else if (obstacle != null && obstacle.ObstacleType == ObstacleType.Bonus)
            {
                CrystalCollectedSignal.Dispatch();
            }
        }

        IEnumerator DelayedSoundPlay()
        {
            yield return new WaitForSeconds(0.2f);

            AudioSignal.Dispatch(AudioClips.EndGame);
        }

        void OnBoatRotationChanged()
        {
            if (GameStateModel.CurrentGameState.Value != GameState.Game)
                return;

            // Only direction matters: phase 1 after 0 gives Turn(true), -1 after 0 gives
            // Turn(false). An equal value does nothing, and outside Game prevRotation keeps its
            // old value.
            if(GameStateModel.BoatRotationPhase.Value < prevRotation)
            {
                prevRotation = GameStateModel.BoatRotationPhase.Value;
                currentState.Turn(false);
            }
            else if (GameStateModel.BoatRotationPhase.Value > prevRotation)
            {
                prevRotation = GameStateModel.BoatRotationPhase.Value;
                currentState.Turn(true);
            }
        }
    }
}

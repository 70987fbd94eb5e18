/*
 * Drives the player's boat using injected model events and signals: game-state changes,
 * rotation-phase changes, crystal pickups and boat destruction. Init subscribes to these and
 * resets the boat. ChangedGameState chooses the camera behaviour and decides when steering is
 * enabled, in some cases after a delayed tutorial. OnBoatPhaseChanged turns the current rotation
 * phase into a target angle and a sideways speed, and Update eases toward both every frame while
 * the state is Game. The model's BoatRotationEnabled flag is the shared switch: while it is false,
 * phase changes leave the targets untouched.
 */
using Assets.Rafting3d.Scripts.Commands;
using Assets.Rafting3d.Scripts.Models;
using Assets.Rafting3d.Scripts.Models.GameDesignData;
using Assets.Rafting3d.Scripts.Signals.ViewSignals;
using strange.extensions.mediation.impl;
using System.Collections;
using System.Linq;
using UISignals;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Views
{
    public sealed class BoatView : View
    {
        [SerializeField] CameraView cameraView = null;
        [SerializeField] float maxStraifSpeed = 0;
        [SerializeField] Animation cameraAnimator = null;
        [SerializeField] GameObject BoatModel = null;
        [SerializeField] GameObject BoatParent = null;

        /// <summary>
        /// Local offset of BoatParent that SetDefaultState restores on every reset.
        /// </summary>
        private Vector3 DefaultPos = new Vector3(0, -0.495f, 0);

        /// <summary>
        /// Yaw angles in degrees from design data, indexed by phase plus targetRotationsMedian so
        /// that phase 0 selects the middle entry.
        /// </summary>
        private float[] targetRotations;
        /// <summary>
        /// Middle index, floor((Length - 1) / 2): 5 angles give 2, so phases -2..2 map to indices
        /// 0..4; 4 angles give 1.
        /// </summary>
        private int targetRotationsMedian;
        private float targetRotation;
        /// <summary>
        /// Target and current sideways speed; Update lerps currentSpeed toward targetSpeed.
        /// </summary>
        private float targetSpeed;
        private float currentSpeed;
        /// <summary>
        /// Used as the interpolation rate for both rotation and speed, and also as the divisor of
        /// the sideways step in Update.
        /// </summary>
        private float rotationSpeed;
        /// <summary>
        /// Pending tutorial coroutine, kept so that a later state change can stop it before it
        /// fires.
        /// </summary>
        private Coroutine tutorialRoutine;

        [Inject]
        public GameStateModelBase GameStateModel { get; set; }

        [Inject]
        public IGarageModel GarageModel { get; set; }

        [Inject]
        public IHeroSelectionModel  HeroSelectionModel { get; set; }

        [Inject]
        public GameOverCommand GameOverCommand { get; set; }

        [Inject]
        public IDesignDataModel DesignDataModel { get; set; }

        [Inject]
        public PlayAudioSignal AudioSignal { get; set; }

        [Inject]
        public ChangeUIStateSignal ChangeUiStateSignal { get; set; }

        [Inject]
        public BoatDestroyedSignal BoatDestroyedSignal { get; set; }

        [Inject]
        public CrystalCollectedSignal CrystalCollectedSignal { get; set; }

        [Inject]
        public SetDefaultBoatRotation SetDefaultBoatRotation { get; set; }

        [Inject]
        public UniversePaddingStarted UniversePaddingStarted { get; set; }

        [Inject]
        public ViewTryChangeCrystalsCountSignal ViewTryChangeCrystalsCountSignal { get; set; }

        [PostConstruct]
        public void Init()
        {
            // Steering starts disabled; ChangedGameState enables it only in the Game state.
            GameStateModel.BoatRotationEnabled.Value = false;
            targetRotations = DesignDataModel.Data.boatDesignData.RotateAngles;
            rotationSpeed = DesignDataModel.Data.boatDesignData.RotationSpeed;
            targetRotationsMedian = Mathf.FloorToInt((targetRotations.Length - 1) / 2f);
            GameStateModel.BoatRotationPhase.ValueChangedEvent += OnBoatPhaseChanged;
            BoatDestroyedSignal.AddListener(OnBoatDestroyed);
            GameStateModel.CurrentGameState.ValueChangedEvent += ChangedGameState;
            CrystalCollectedSignal.AddListener(CrystalCollected);
            SetDefaultState();
        }

        /// <summary>
        /// Returns the boat to its start pose: listeners of SetDefaultBoatRotation reset their own
        /// rotation, speeds and target angle are zeroed so Update carries no motion over, any
        /// pending StartRotation invoke is cancelled and the hero model is rebuilt.
        /// </summary>
        public void SetDefaultState()
        {
            SetDefaultBoatRotation.Dispatch();
            BoatParent.transform.localPosition = DefaultPos;
            currentSpeed = 0;
            targetSpeed = 0;
            targetRotation = 0;
            CancelInvoke("StartRotation");
            SwitchHeroToselected();
        }

        /// <summary>
        /// Replaces BoatModel with a new instance of the garage prefab for the selected hero id. It
        /// keeps the old model's local position and world rotation so the swap does not jump; with
        /// no previous model it uses the origin and the identity rotation.
        /// </summary>
        private void SwitchHeroToselected()
        {
            Vector3 boatPosition = Vector3.zero;
            Quaternion boatRotation = Quaternion.identity;

            if (BoatModel != null)
            {
                boatPosition = BoatModel.transform.localPosition;
                boatRotation = BoatModel.transform.rotation;
            }

            int id = HeroSelectionModel.CurrentSelectedHeroID.Value;
            Destroy(BoatModel);

            // The first garage entry whose id matches the selected hero supplies the prefab.
            BoatModel = Instantiate(GarageModel.GarageCollect
                .garagePositions.Where(pos => pos.id == id).Select(pos => pos.BoatPrefab).FirstOrDefault());
            BoatModel.transform.SetParent(BoatParent.transform);
            BoatModel.transform.localPosition = boatPosition;
            BoatModel.transform.rotation = boatRotation;
        }

        /// <summary>
        /// Each crystal plays the gem sound and requests a change of +1 to the crystal count.
        /// </summary>
        private void CrystalCollected()
        {
            AudioSignal.Dispatch(AudioClips.TakeGem);
            ViewTryChangeCrystalsCountSignal.Dispatch(1);
        }

        private void ChangedGameState()
        {
            // A tutorial still waiting from an earlier Game state is stopped, so it cannot open
            // the tutorial UI or enable steering in a later state.
            if (tutorialRoutine != null)
            {
                StopCoroutine(tutorialRoutine);
                tutorialRoutine = null;
            }

                // PreGame and ShopGame reset the boat. The intro camera animation plays for a new
                // hero on the bridge in PreGame, or after the ChooseClosestHero UI state; because
                // && binds tighter than ||, that second case applies in ShopGame too. Otherwise
                // the camera snaps to its tracking position.
                if (GameStateModel.CurrentGameState.Value == GameState.PreGame
                 || GameStateModel.CurrentGameState.Value == GameState.ShopGame)
                {
                    SetDefaultState();
                    if (GameStateModel.HaveNewHeroToShowOnBridge.Value && GameStateModel.CurrentGameState.Value == GameState.PreGame
                     || GameStateModel.PreviousUIState.Value == UIStateType.ChooseClosestHero)
                     {
                        cameraAnimator.Play("CameraStart");
                     }
                    else
                    {
                        cameraAnimator.Stop();
                        cameraView.SetBestPosition();
                    }
                }
                else
                {
                    cameraAnimator.Stop();
                    cameraView.SetBestPosition();
                }

                // Only Game enables steering, at once if the tutorial was already shown or else
                // after the tutorial delay; every other state disables it.
                if (GameStateModel.CurrentGameState.Value == GameState.Game)
                {
                    if (!GameStateModel.TutorialHasEverShown.Value)
                    {
                        tutorialRoutine = StartCoroutine(InvoceTutorial());
                    }
                    else
                    {
                        GameStateModel.BoatRotationEnabled.Value = true;
                    }
                }
                else
                {
                    GameStateModel.BoatRotationEnabled.Value = false;
                }
            
        }

        /// <summary>
        /// Waits the design-data delay, then switches the UI to the tutorial and enables steering;
        /// ChangedGameState stops this if the state changes first.
        /// </summary>
        IEnumerator InvoceTutorial()
        {
            yield return new WaitForSeconds(DesignDataModel.Data.otherDesignData.DelayBeforeTutorial);
            ChangeUiStateSignal.Dispatch(UIStateType.Tutorial);
            GameStateModel.BoatRotationEnabled.Value = true;
        }

        /// <summary>
        /// Phase is an offset from centre. With 5 angles and phase -1 the index is -1 + 2 = 1,
        /// which picks RotateAngles[1] and TapImpulses[1]; both arrays use the same index.
        /// </summary>
        private void OnBoatPhaseChanged()
        {
            if (!GameStateModel.BoatRotationEnabled.Value)
                return;
            targetRotation = targetRotations[GameStateModel.BoatRotationPhase.Value + targetRotationsMedian];

            targetSpeed = DesignDataModel.Data.boatDesignData.TapImpulses[GameStateModel.BoatRotationPhase.Value + targetRotationsMedian];
        }

        private void OnBoatDestroyed()
        {
            // The rotation phase goes back to centre before game over runs.
            GameStateModel.BoatRotationPhase.Value = 0;
            GameOverCommand.Execute();
        }

        private void Update()
        {
            // The boat moves and turns only in the Game state.
            if (GameStateModel.CurrentGameState.Value != GameState.Game)
                return;

            // Rotation and speed both ease by deltaTime * rotationSpeed per frame (Lerp clamps
            // this to 1). The sideways step divides by rotationSpeed: with currentSpeed 4,
            // rotationSpeed 2 and deltaTime 0.02, the parent moves 0.04 units along world X.
            BoatModel.transform.rotation = Quaternion.Slerp(BoatModel.transform.rotation, Quaternion.Euler(0, targetRotation, 0), Time.deltaTime * rotationSpeed);
            currentSpeed = Mathf.Lerp(currentSpeed, targetSpeed, Time.deltaTime * rotationSpeed);
            Vector3 velocity = BoatParent.transform.position;
            velocity.x += currentSpeed * Time.deltaTime / rotationSpeed;
            BoatParent.transform.position = velocity;
        }

    }
}

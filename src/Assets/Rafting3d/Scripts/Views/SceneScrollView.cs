/*
 * Scrolls the river by moving ScrollAnchor forward along z each frame while the game state is
 * Game, speeding up by a design-data increment per second. Init subscribes to game state changes.
 * Entering Game resets the speed to the start speed, entering PreGame or Menu snaps both anchors
 * back to the origin, and any other state just stops scrolling. Every frame, even while stopped,
 * the anchor's z is rounded up to a sector number. When that differs from the model's value, both
 * the current sector and the score are written.
 */
using Assets.Rafting3d.Scripts.Models;
using Assets.Rafting3d.Scripts.Models.GameDesignData;
using Assets.Rafting3d.Scripts.Models.GameLevelModel;
using Assets.Rafting3d.Scripts.Signals.ViewSignals;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Views
{
    public sealed class SceneScrollView : View
    {
        private const float OutOfUniverseRangeDetection = 60;

        private const float UniverseBackPaddingValue = 45;

        [SerializeField] private GameObject ScrollAnchor;
        [SerializeField] private GameObject LevelAnchor;

        [SerializeField] private double ScrollSpeed;

        private bool isEnabled;
        private int boatYPosition;
        private float scrollAnchorDeltaPadding = 0;

        [Inject]
        public GameStateModelBase GameStateModel { get; set; }

        [Inject]
        public IDesignDataModel DesignDataModel { get; set; }

        [Inject]
        public IGameLevelModel GameLevelModel { get; set; }

        [Inject]
        public UniversePaddingStarted UniversePaddingStartedSignal { get; set; }

        [PostConstruct]
        public void Init()
        {
            GameStateModel.CurrentGameState.ValueChangedEvent += ChangedScreen;
            // Sets a speed before the first Game state; ChangedScreen sets it again on each new
            // run.
            ScrollSpeed = DesignDataModel.Data.riverDesignData.RiverStartSpeed;
        }

        private void ResetLevelView()
        {
            ScrollAnchor.transform.localPosition = Vector3.zero;
            LevelAnchor.transform.localPosition = Vector3.zero;
            
            boatYPosition = 0;
            // After this the next Update computes sector 0, and if the model held another sector,
            // score drops to 0 as well.
            scrollAnchorDeltaPadding = 0;
        }
        
        private void ChangedScreen()
        {
            if (GameStateModel.CurrentGameState.Value == GameState.Game)
            {
                isEnabled = true;
                ScrollSpeed = DesignDataModel.Data.riverDesignData.RiverStartSpeed;
                return;
            }

            if (GameStateModel.CurrentGameState.Value == GameState.PreGame|| GameStateModel.CurrentGameState.Value == GameState.Menu)
            {
                ResetLevelView();
                isEnabled = false;
            }
            else
            {
                isEnabled = false;
            }
        }
        private void Update()
        {
            if (isEnabled)
            {
                float incrementStep = DesignDataModel.Data.riverDesignData.RiverIncrementerSpeed;

                // ScrollSpeed is a double, so the per-frame step is cast to float before it is
                // added to the position.
                ScrollAnchor.transform.position += new Vector3(0, 0, (float)(ScrollSpeed * Time.deltaTime));
                // Linear acceleration: with an increment of 0.5, speed grows by 5 units per second
                // over 10 s of play.
                ScrollSpeed += incrementStep * Time.deltaTime;
            }

            // Rounds up, so z of 12.3 gives sector 13 and z of exactly 0 gives sector 0.
            boatYPosition = Mathf.CeilToInt(ScrollAnchor.transform.position.z + scrollAnchorDeltaPadding);
            if (boatYPosition != GameStateModel.CurrentBoatSector.Value)
            {
                GameStateModel.CurrentBoatSector.Value = boatYPosition;

                // Score is sectors divided by ten, floored: sector 13 gives 1 and sector 20 gives
                // 2.
                GameStateModel.CurrentScore.Value = Mathf.FloorToInt(boatYPosition / 10f);
            }
        }
    }
}

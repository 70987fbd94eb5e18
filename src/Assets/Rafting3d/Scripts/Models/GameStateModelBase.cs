/*
 * Holds the game's shared mutable state as observable fields: commands write values, and listeners
 * subscribe to each field's change event. Most fields live only in memory. The three
 * DynamicValueSerializable fields load from PlayerPrefs under their keys when they are created and
 * save back whenever they are set.
 */
using System.Collections.Generic;
using Assets.Shapes.Scripts.Instruments;
using BrivaZo.Model;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Models
{
	#region TemporalyIndefined

    public abstract class GameStateModelBase
    {
        /// <summary>
        /// A plain int, so changing it raises no event.
        /// </summary>
        public int InterstitialTimeOccurs;
		public DynamicValue<int> BoatRotationPhase = new DynamicValue<int>();
        public DynamicValue<GameState> CurrentGameState = new DynamicValue<GameState>();
        public DynamicValue<UIStateType> PreviousUIState = new DynamicValue<UIStateType>();
        public DynamicValue<UIStateType> CurrentUIState = new DynamicValue<UIStateType>();
		public DynamicValue<int> CurrentBoatSector = new DynamicValue<int>();
        public DynamicValue<int> CurrentScore = new DynamicValue<int>();
        public DynamicValue<int> BestScore = new DynamicValue<int>();
        public DynamicValue<int> CrystalsCount = new DynamicValue<int>();
		public DynamicValue<bool> BoatScroll = new DynamicValue<bool>();
		public DynamicValue<bool> TutorialHasEverShown = new DynamicValue<bool>();
		public DynamicValue<bool> BoatRotationEnabled = new DynamicValue<bool>();
        public DynamicValue<bool> SoundOn = new DynamicValue<bool>();
        public DynamicValue<bool> NoAddsPurchsed = new DynamicValue<bool>();
		public DynamicValue<int>  TimesVideoRewardSkipped = new DynamicValue<int>();
        public DynamicValue<int> NewHeroByMissionsAvaliableHashCode = new DynamicValue<int>();
        public DynamicValue<int> LastHeroOpenedByButton = new DynamicValue<int>();
        public DynamicValue<int> CrystalsAtStartGame = new DynamicValue<int>();

        /// <summary>
        /// Keys must be unique; when the key is already stored, the saved value replaces the
        /// default of 0 at construction.
        /// </summary>
        public DynamicValueSerializable<int> GamesPlayed = new DynamicValueSerializable<int>(0, "GamesPlayed");
        /// <summary>
        /// Changing the list in place neither saves nor notifies; Save writes it, and reassigning
        /// the same list saves without raising the event.
        /// </summary>
        public DynamicValueSerializable<List<int>> GameScoresList = new DynamicValueSerializable<List<int>>(new List<int>(), "GameScoresList");
        public DynamicValueSerializable<List<int>> GameScoreSentDict = new DynamicValueSerializable<List<int>>(new List<int>(), "GameScoreSentDict");

        public DynamicValue<bool> HaveNewHeroToShowOnBridge = new DynamicValue<bool>();

	}
    #endregion
}

/*
 * Persists five values of the inherited game state to PlayerPrefs. Init copies each stored value
 * into its DynamicValue, then attaches a handler that writes the value back whenever it changes.
 * Booleans are stored as ints: 1 for true, 0 for false, and any non-zero value read back as true.
 */
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Models
{
	public sealed class GameStateModel : GameStateModelBase
	{

		const string BestScoreSavedKey = "GameStateModel.BestScore";
		const string CrystalsCountSavedKey = "GameStateModel.CrystalsCount";
		const string TutorialHasEverShownSavedKey = "GameStateModel.TutorialHasEverShown";
		const string SoundOnSavedKey = "GameStateModel.SoundOn";
		const string NoAddsPurchsedKey = "GameStateModel.NoAddsPurchsed";



		/// <summary>
		/// Each value is assigned before its handler is attached, so loading from PlayerPrefs does
		/// not immediately write the same value back. When no key is saved, best score, crystals
		/// and the no-ads flag keep the values the base class gave them.
		/// </summary>
		[PostConstruct]
		public void Init()
		{
			if (PlayerPrefs.HasKey(NoAddsPurchsedKey))
			{
				var val = (PlayerPrefs.GetInt(NoAddsPurchsedKey) == 0) ? false : true;
				NoAddsPurchsed.Value = val;
			}
			NoAddsPurchsed.ValueChangedEvent += OnNoaddsUpdate;

			if (PlayerPrefs.HasKey(BestScoreSavedKey))
			{
				var val = PlayerPrefs.GetInt(BestScoreSavedKey);
				BestScore.Value = val;

			}

			BestScore.ValueChangedEvent += OnBestUpdate;

			if (PlayerPrefs.HasKey(CrystalsCountSavedKey))
			{
				var val = PlayerPrefs.GetInt(CrystalsCountSavedKey);
				CrystalsCount.Value = val;

			}
			CrystalsCount.ValueChangedEvent += OnCrystalsUpdate;

			// Without a saved key, the tutorial counts as never shown (default 0) and, below,
			// sound counts as on (default 1).
			var tutorial = PlayerPrefs.GetInt(TutorialHasEverShownSavedKey, 0);
			TutorialHasEverShown.Value = tutorial == 0 ? false : true;

			TutorialHasEverShown.ValueChangedEvent += OnTutorialHasEverShownUpdate;

			var sound = PlayerPrefs.GetInt(SoundOnSavedKey, 1);
			SoundOn.Value = sound == 0 ? false : true;

			SoundOn.ValueChangedEvent += OnSoundOnUpdate;


		}

		void OnBestUpdate()
		{
			PlayerPrefs.SetInt(BestScoreSavedKey, BestScore.Value);
		}

		void OnNoaddsUpdate()
		{
			PlayerPrefs.SetInt(NoAddsPurchsedKey, NoAddsPurchsed.Value ? 1 : 0);
		}

		void OnCrystalsUpdate()
		{
			PlayerPrefs.SetInt(CrystalsCountSavedKey, CrystalsCount.Value);
		}

		void OnTutorialHasEverShownUpdate()
		{

			PlayerPrefs.SetInt(TutorialHasEverShownSavedKey, TutorialHasEverShown.Value ? 1 : 0);
		}

		void OnSoundOnUpdate()
		{
			PlayerPrefs.SetInt(SoundOnSavedKey, SoundOn.Value ? 1 : 0);
		}

	}
}

/*
 * Persists the selected hero id in PlayerPrefs. Init loads it, getting 0 when nothing is saved,
 * then subscribes so that each later change is written back.
 */
using BrivaZo.Model;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Models
{
    public class HeroSelectionModel : IHeroSelectionModel
    {
        private const string selectedHeroKey = "SelectedHeroValue";
        public readonly DynamicValue<int> CurrentSelectedHeroId = new DynamicValue<int>();
        DynamicValue<int> IHeroSelectionModel.CurrentSelectedHeroID { get { return CurrentSelectedHeroId; } }

        [PostConstruct]
        public void Init()
        {
            // Loaded before subscribing, so this first assignment does not trigger a save.
            CurrentSelectedHeroId.Value = PlayerPrefs.GetInt(selectedHeroKey);
            CurrentSelectedHeroId.ValueChangedEvent += SaveSelectedHeroId;
        }

        private void SaveSelectedHeroId()
        {
            PlayerPrefs.SetInt(selectedHeroKey, CurrentSelectedHeroId.Value);
        }
    }
}

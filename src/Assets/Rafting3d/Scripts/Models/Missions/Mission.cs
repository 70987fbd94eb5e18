/*
 * Base for missions that count progress toward TargetParameter. The constructor copies a template
 * mission. Init resolves the game state model from the binder, restores CurrentParameter saved
 * under a key built from the id, and checks completion at once. Subclasses subscribe to more
 * events and raise CurrentParameter; CheckCompletion fires MissionComplete, and Discard removes
 * the saved progress and the state subscription.
 */
using System;
using GameHelpers.Localize;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Models.Missions
{
    [Serializable]
    public class Mission
    {
        private const string MissionParametersHash = "MissionParametersHash";

        public int Id;
        public MissionType MissionType;
        public string Description = string.Empty;
        public string Title = string.Empty;
        [HideInInspector]
        public int CurrentParameter;
        public int TargetParameter;

        protected GameStateModelBase stateModel;
        protected IInjectionBinder binder;
        protected bool overwaitedNewGame;

        public event Action MissionComplete = ()=> { };

        /// <summary>
        /// The template Title must be a word, a space and an integer. "MISSION 0" becomes the
        /// localized first word followed by 1. A null template leaves every field at its default.
        /// </summary>
        public Mission(Mission mission, IInjectionBinder binder)
        {
            this.binder = binder;
            if (mission == null) return;

            Id = mission.Id;
            MissionType = mission.MissionType;
            TargetParameter = mission.TargetParameter;
            Description = mission.Description;
            var tmpSplitted = mission.Title.Split(' ');
            Title = Localizer.Instance.GetString(tmpSplitted[0]) + " " + (int.Parse(tmpSplitted[1]) + 1);
        }

        public virtual void Init()
        {
            stateModel = binder.GetInstance<GameStateModelBase>();
            stateModel.CurrentGameState.ValueChangedEvent += GameStateChanged;
            LoadParamFromPrefs();
            CheckCompletion();
        }

        protected void LoadParamFromPrefs()
        {
            if (PlayerPrefs.HasKey(MissionParametersHash + Id))
            {
                var loaded = PlayerPrefs.GetInt(MissionParametersHash + Id);
                CurrentParameter = loaded;
            }
        }

        protected void SaveParamToPrefs()
        {
            PlayerPrefs.SetInt(MissionParametersHash + Id, CurrentParameter);
            PlayerPrefs.Save();
        }

        public void DeleteFromPrefs()
        {
            PlayerPrefs.DeleteKey(MissionParametersHash + Id);
        }

        protected void CheckCompletion()
        {
            // Fires at CurrentParameter >= TargetParameter, so both 5 of 5 and 6 of 5 complete,
            // and Discard then removes the saved progress.
            if (CurrentParameter >= TargetParameter)
            {
                MissionComplete();
                Discard();
            }
        }

        protected virtual void Discard()
        {
            DeleteFromPrefs();
            stateModel.CurrentGameState.ValueChangedEvent -= GameStateChanged;
        }

        /// <summary>
        /// Subclass counters ignore events until the state has entered Game at least once after
        /// Init. The flag is never cleared.
        /// </summary>
        private void GameStateChanged()
        {
            if(stateModel.CurrentGameState.Value == GameState.Game)
            {
                overwaitedNewGame = true;
            }
        }
    }
}

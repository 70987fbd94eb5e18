/*
 * Counts games started. Each switch of the game state to Game adds one, saves the total under the
 * mission's id and checks the target, so the count carries over between sessions.
 */
using Assets.Rafting3d.Scripts.Signals.ViewSignals;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Models.Missions
{
    public class MissionPlayTotalOfGames: Mission
    {
        public MissionPlayTotalOfGames(Mission mission, IInjectionBinder binder)
            : base(mission, binder)
        {
        }

        public override void Init()
        {
            base.Init();
            stateModel = binder.GetInstance<GameStateModelBase>();
            stateModel.CurrentGameState.ValueChangedEvent += StateChanged;
        }

        public void StateChanged()
        {
            // Base Init restores the saved count before this handler is attached, so a stored 2
            // becomes 3 at the next game start.
            if(stateModel.CurrentGameState.Value == GameState.Game)
            {
                CurrentParameter++;
                SaveParamToPrefs();
                CheckCompletion();
            }
        }

        protected override void Discard()
        {
            base.Discard();
            stateModel.CurrentGameState.ValueChangedEvent -= StateChanged;
        }
    }
}

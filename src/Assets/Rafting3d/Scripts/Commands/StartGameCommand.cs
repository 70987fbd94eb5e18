using Assets.Rafting3d.Scripts.Models;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Commands
{
    /// <summary>A run begins, at normal speed (the tutorial opened from the start screen leaves time stopped): in PreGame the boat's state machine sets off from the bridge.</summary>
    public class StartGameCommand : Command
    {
        [Inject]
        public GameStateModelBase GameStateModel { get; set; }

        public override void Execute()
        {
            Time.timeScale = 1;
            GameStateModel.CurrentGameState.Value = GameState.PreGame;
        }
    }
}

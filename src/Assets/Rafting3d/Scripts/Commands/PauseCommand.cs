/*
 * Pauses or resumes game time: a time scale of zero halts everything driven by scaled time, and a
 * time scale of one restores normal speed.
 */
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Commands
{
    public class PauseCommand : Command
    {
        /// <summary>True when the game resumes.</summary>
        [Inject]
        public bool Resume { get; set; }

        public override void Execute()
        {
            Time.timeScale = Resume ? 1 : 0;
        }
    }
}

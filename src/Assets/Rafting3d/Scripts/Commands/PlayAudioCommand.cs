/*
 * Plays the injected clip once at the world origin, loaded from Resources under "Sounds/" plus the
 * enum value's name, but only while sound is on.
 */
using Assets.Rafting3d.Scripts.Models;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Commands
{
    public class PlayAudioCommand : Command
    {
        [Inject]
        public GameStateModelBase GameStateModel { get; set; }

        [Inject]
        public AudioClips Clip { get; set; }

        public override void Execute()
        {
            if (GameStateModel.SoundOn.Value)
                AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("Sounds/" + Clip), Vector3.zero);
        }
    }
}

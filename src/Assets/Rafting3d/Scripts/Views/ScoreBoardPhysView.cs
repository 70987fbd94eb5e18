/*
 * Scoreboard view holding an injected audio signal; its trigger handler takes no action.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UISignals;

namespace Assets.Rafting3d.Scripts.Views
{
    public sealed class ScoreBoardPhysView : View
    {
        [Inject]
        public PlayAudioSignal AudioSignal { get; set; }

        void OnTriggerEnter(Collider other)
        {
        }
	}
}

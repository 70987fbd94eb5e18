/*
 * Frog decoration that plays its animation and the frog jump sound whenever an IObstacle of type
 * Default enters its trigger; other types and non-obstacles are ignored.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UISignals;
using Assets.Rafting3d.Scripts.Views.Common;

namespace Assets.Rafting3d.Scripts.Views
{
    public sealed class FrogView : View 
    {
        [SerializeField] Animation anim = null;

        [Inject]
        public PlayAudioSignal AudioSignal { get; set; }

        void OnTriggerEnter(Collider other)
        {
            var obstacle = other.GetComponent<IObstacle>();
            if (obstacle != null && obstacle.ObstacleType == ObstacleType.Default)
            {
                anim.Play();
                AudioSignal.Dispatch(AudioClips.FrogJump);
            }
        }
	}
}

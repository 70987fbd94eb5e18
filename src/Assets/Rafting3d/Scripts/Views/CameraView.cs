/*
 * Keeps the camera at a fixed world offset from a target anchor every frame. Init records that
 * offset once. SetBestPosition applies the configured rotation and captures the current offset,
 * which the next Update uses for one frame before returning to the recorded one. It runs on
 * UniversePaddingStarted and when BoatView calls it.
 */
using Assets.Rafting3d.Scripts.Signals.ViewSignals;
using UnityEngine;
using strange.extensions.mediation.impl;

namespace Assets.Rafting3d.Scripts.Views
{
	public class CameraView : View 
	{
        [SerializeField] Transform targetAnchor = null;
        [SerializeField] Vector3 targetLocalPosition = Vector3.zero;
        [SerializeField] Vector3 targetLocalRotation = Vector3.zero;
        [SerializeField] float movingSpeed = 0;

        /// <summary>
        /// Offset captured once in Init and used by every normal Update.
        /// </summary>
        Vector3 realDeltaPos;
        Vector3 teleportDeltaPos;
        bool SkipOneUpdate = false;

		[Inject]
		public UniversePaddingStarted UniversePaddingStarted { get; set; } 

		[PostConstruct]
		public void Init()
		{
			UniversePaddingStarted.AddListener (SetBestPosition);
			realDeltaPos = targetAnchor.position - transform.position;
		}

		public void SetBestPosition()
		{
			teleportDeltaPos = targetAnchor.position - transform.position;
			transform.rotation = 	Quaternion.Euler(targetLocalRotation.x, targetLocalRotation.y, targetLocalRotation.z);
			// The next Update uses teleportDeltaPos once and then clears this flag.
			SkipOneUpdate = true;
		}

        void Update()
        {
            if (SkipOneUpdate)
            {
                transform.position = targetAnchor.position - teleportDeltaPos;
                SkipOneUpdate = false;
                return;
            }

            transform.position = targetAnchor.position - realDeltaPos;
        }
	}
}

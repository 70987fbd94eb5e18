/*
 * Crocodile hazard that starts harmless and turns lethal. The first Default obstacle in its
 * trigger starts StartSwimming, which slides the child model to its local origin, enlarges the
 * collider to the swimming bounds and retypes the Obstacle to BoatDestructor. Swim then moves it
 * sideways every frame until swimInterrupted is set. Another Default hit during the approach or
 * swim plays the eat animation and ends the swim, and a BoatDestructor hit while swimming reverses
 * direction. On UniversePaddingStarted it zeroes every trail's time for one frame and then
 * restores it, which clears the trail segments drawn so far.
 */
using Assets.Rafting3d.Scripts.Signals.ViewSignals;
using Assets.Rafting3d.Scripts.Views.Common;
using strange.extensions.mediation.impl;
using System;
using System.Collections;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Views.Environment
{
    public class CrocoView : View
    {
        private const string eatAnimKey = "Croco_Eat";

        [SerializeField] GameObject Crocodile = null;
        [SerializeField] TrailRenderer[] trails = null;
        [SerializeField] Obstacle obst = null;
        [SerializeField] BoxCollider coll = null;

        [SerializeField] bool swimmingLeft = false;

        [SerializeField] Bounds SwimmingColliderGeometry = new Bounds();

        [SerializeField] float swimSpeed = 0.0f;

        [SerializeField] Animation animat = null;

        Vector3 hitPos;
        /// <summary>
        /// swimStart is set when the approach begins and alreadySwimming once Swim runs; together
        /// they decide how each trigger is handled.
        /// </summary>
        bool swimStart = false;
        bool alreadySwimming = false;
        /// <summary>
        /// Only gates the editor gizmo.
        /// </summary>
        bool positioned = false;

        bool swimInterrupted = false;

        RaycastHit hit = new RaycastHit();
        Vector3 localHitDelta = Vector3.zero;

        /// <summary>
        /// Trail times saved by UniverseStartedPadding and restored by DelayedStartTrails, index
        /// for index with trails.
        /// </summary>
        float[] trailTimes = new float[0];

        [Inject]
        public UniversePaddingStarted UniversePaddingStartedSignal { get; set; }

        [PostConstruct]
        public void Init()
        {
            UniversePaddingStartedSignal.AddListener(UniverseStartedPadding);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UniversePaddingStartedSignal.RemoveListener(UniverseStartedPadding);
        }

        void UniverseStartedPadding()
        {
            trailTimes = Array.ConvertAll(trails, trail => trail.time);
            foreach (var trail in trails)
            {
                trail.time = 0;
            }
            StartCoroutine(DelayedStartTrails());
        }

        private IEnumerator DelayedStartTrails()
        {
            // Restoring at the end of the frame lets the zeroed times take effect for one frame
            // first.
            yield return new WaitForEndOfFrame();
            for (var i = 0; i < trails.Length; i++)
            {
                trails[i].time = trailTimes[i];
            }
        }

        void OnTriggerEnter(Collider col)
        {
           var obstacle = col.GetComponent<IObstacle>();

            if (obstacle == null)
                return;

            positioned = true;

            // The first Default contact starts the approach and returns. Later Default contacts,
            // once swimStart is set, play the eat animation and end the Swim loop.
            if (obstacle.ObstacleType == ObstacleType.Default && !swimStart)
            {
                StartCoroutine(StartSwimming());
                return;

            }
            else if (obstacle.ObstacleType == ObstacleType.Default && swimStart)
            {
                animat.Play(eatAnimKey);
                swimInterrupted = true;
            }

            // Reversal needs Swim to be running; before that, BoatDestructor contacts are ignored.
            if (obstacle.ObstacleType == ObstacleType.BoatDestructor && alreadySwimming)
            {
                swimmingLeft = !swimmingLeft;
            }
        }

        /// <summary>
        /// Moves at the constant rate (target - start) per second, so the approach takes about one
        /// second whatever the distance. From (0,0,-2) it moves 2 units/s along +z. The loop ends
        /// when the squared distance stops shrinking, that is on overshoot, and the position is
        /// then snapped exactly.
        /// </summary>
        IEnumerator StartSwimming()
        {
            swimStart = true;
            // Waits one frame before reading the start position.
            yield return null;
            Vector3 crocoDefPos = Crocodile.transform.localPosition;
            Vector3 targetPos = Vector3.zero;
            float prevMagnitude = float.MaxValue;
            while (Vector3.SqrMagnitude(Crocodile.transform.localPosition - targetPos) < prevMagnitude)
            {

                prevMagnitude = Vector3.SqrMagnitude(Crocodile.transform.localPosition - targetPos);
                Crocodile.transform.localPosition += (targetPos - crocoDefPos) * Time.deltaTime;
                yield return null;
            }
            Crocodile.transform.localPosition = targetPos;


            // The collider grows and the type changes only after arrival, so the crocodile becomes
            // a BoatDestructor only once it swims.
            coll.size = SwimmingColliderGeometry.size;
            coll.center = SwimmingColliderGeometry.center;
            obst.ObstacleType = ObstacleType.BoatDestructor;

            StartCoroutine(Swim());
        }

        IEnumerator Swim()
        {
            alreadySwimming = true;

            // Each swim gets a random change of up to ±1.5 to the serialized speed.
            swimSpeed += UnityEngine.Random.Range(-1.5f, 1.5f);
            while (!swimInterrupted)
            {
                // swimmingLeft true moves toward -X, false toward +X. Rotation and scale are
                // reapplied every frame so a direction flip shows at once.
                transform.position -= Vector3.right * swimSpeed * Time.deltaTime * (swimmingLeft ? 1 : -1);
                transform.localRotation = Quaternion.Euler(0, swimmingLeft ? 180 : 0, 0);
                transform.localScale = swimmingLeft ? new Vector3(1, 1, 1) : new Vector3(1, 1, -1);
                yield return null;
            }
        }

        /// <summary>
        /// Draws a unit cube at hit.point, but only after the first obstacle contact.
        /// </summary>
        void OnDrawGizmos()
        {
            if (positioned)
                Gizmos.DrawCube(hit.point, Vector3.one);
        }
    }
}

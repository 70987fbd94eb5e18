/*
 * A floating ice obstacle that drifts sideways and forward on its own and reverses its sideways
 * direction when it touches another floater or enters a BoatDestructor obstacle. Awake picks
 * random speeds and Update moves the object in local space. The trigger callbacks track which
 * floaters are currently overlapping and whether the object is inside a destructor zone.
 */
using Assets.Rafting3d.Scripts.Views.Common;
using strange.extensions.mediation.impl;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Views
{
    public class FloaterIce: View, IObstacle, IFloaterIce
    {
        [SerializeField]
        private ObstacleType obsType;
        /// <summary>
        /// Sideways speed in units per second, picked in Awake between 1 and 4; ChangeDirection
        /// flips its sign, so Speed can be negative.
        /// </summary>
        private float Xspeed;
        private float Yspeed;
        private bool movingRight;
        /// <summary>
        /// True while inside a BoatDestructor trigger; ChangeDirection does nothing then, so the
        /// floater keeps its heading until it leaves.
        /// </summary>
        private bool inBoatDestructor;

        /// <summary>
        /// Floaters still overlapping this one, added on trigger enter and removed on trigger exit.
        /// </summary>
        private readonly List<IFloaterIce> collided = new List<IFloaterIce>();

        public float Speed
        {
            get { return Xspeed; }
        }

        public void ChangeDirection()
        {
            if (!inBoatDestructor)
            {
                Xspeed = -Xspeed;
            }
        }

        private void Update()
        {
            var position = transform.localPosition;
            // Xspeed drives local X and Yspeed drives local Z, scaled by frame time; e.g. Xspeed
            // -2 over a 0.02 s frame moves 0.04 units left.
            position += new Vector3(Xspeed*Time.deltaTime, 0, Yspeed*Time.deltaTime);
            transform.localPosition = position;
        }

        protected override void Awake()
        {
            Xspeed = Random.Range(1f, 4f);
            Yspeed = Random.Range(2f, 2.5f);
        }

        private void OnTriggerEnter(Collider col)
        {
            var floater = col.GetComponent<IFloaterIce>();
            if (floater != null)
            {
                ChangeDirection();
                // On each new floater contact, every floater already touching this one also
                // reverses, not just the newcomer.
                foreach (var coll in collided)
                {
                    if (coll != null)
                    {
                        coll.ChangeDirection();
                    }
                }
                collided.Add(floater);
            }
            else
            {
                var obsComponent = col.GetComponent<IObstacle>();
                if (obsComponent != null)
                {
                    if (obsComponent.ObstacleType == ObstacleType.BoatDestructor)
                    {
                        if (!inBoatDestructor)
                        {
                            // The direction flips before the flag is set, because once
                            // inBoatDestructor is true, ChangeDirection is ignored.
                            ChangeDirection();
                        }
                        inBoatDestructor = true;
                    }
                }
            }
        }

        private void OnTriggerExit(Collider col)
        {
            var floater = col.GetComponent<IFloaterIce>();
            if (floater != null)
            {
                collided.Remove(floater);
            }
            else
            {
                var obsComponent = col.GetComponent<IObstacle>();
                if (obsComponent != null)
                {
                    if (obsComponent.ObstacleType == ObstacleType.BoatDestructor)
                    {
                        inBoatDestructor = false;
                    }
                }
            }
        }

        public ObstacleType ObstacleType
        {
            get { return obsType; }
            set { obsType = value; }
        }
    }
}

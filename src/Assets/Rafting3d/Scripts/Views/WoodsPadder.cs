/*
 * Nudges this object sideways for about a second when a BoatDestructor obstacle that is not a
 * floater enters its trigger, picking the direction at random.
 */
using System.Collections;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Views
{
    public class WoodsPadder : MonoBehaviour
    {
        private bool paddingStarted;

        private void OnTriggerEnter(Collider col)
        {
            var f = col.GetComponent<IFloater>();
            if (f != null) return;
            var o = col.GetComponent<Common.IObstacle>();
            if (o != null && o.ObstacleType == Common.ObstacleType.BoatDestructor && !paddingStarted)
            {
                // Random.Range with int arguments excludes the upper bound, so the value is 0
                // (negative x) or 1 (positive x).
                StartCoroutine(Padding(Random.Range(0, 2)));
            }
        }

        private IEnumerator Padding(int toRight)
        {
            paddingStarted = true;
            var lastTime = 0f;
            // Moves one unit per second of deltaTime, so the loop shifts the object by roughly one
            // unit; paddingStarted blocks a second run until this one ends.
            while (lastTime <= 1)
            {
                lastTime += Time.deltaTime;
                transform.Translate(Time.deltaTime * (toRight == 0 ? -1 : 1), 0, 0);
                yield return null;
            }

            paddingStarted = false;
        }
    }
}

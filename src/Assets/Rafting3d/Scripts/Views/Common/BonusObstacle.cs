/*
 * Bonus pickup marker that, when another IObstacle of type Default enters its trigger, cross-fades
 * its animation to the named clip over 0.2 seconds. Its own obstacle type is set in the inspector
 * and is exposed only through the IObstacle interface.
 */
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Views.Common
{
    public sealed class BonusObstacle : MonoBehaviour, IObstacle
    {
        private const string AnimatorCrossFade = "BonusGetFlower";

        [SerializeField] private ObstacleType obstacleType = ObstacleType.Default;
        [SerializeField] private Animation animationComponent = null;

        ObstacleType IObstacle.ObstacleType
        {
            get { return obstacleType; }
            set { obstacleType = value; }
        }

        void OnTriggerEnter(Collider col)
        {
            var obstacle = col.GetComponent<IObstacle>();
            if (obstacle != null)
            {
                if (obstacle.ObstacleType == ObstacleType.Default)
                {
                    animationComponent.CrossFade(AnimatorCrossFade, 0.2f);
                }
            }
        }
    }
}

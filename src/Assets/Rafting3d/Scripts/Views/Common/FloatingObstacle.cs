/*
 * Obstacle component whose inspector-set type and speed are exposed through IObstacle and
 * IFloater; the explicit IFloater.transform returns this component's own transform.
 */
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Views.Common
{
	class FloatingObstacle : MonoBehaviour, IObstacle, IFloater
	{
		[SerializeField]
		private float speed = 0.0f;

		[SerializeField]
		private ObstacleType obstacleType = ObstacleType.Default;

		public ObstacleType ObstacleType
		{
			get { return obstacleType;}
			set { obstacleType = value; }
		}

		public float Speed{ get { return speed; } }

		Transform IFloater.transform {
			get {
				return transform;
			}
		}
	}
}

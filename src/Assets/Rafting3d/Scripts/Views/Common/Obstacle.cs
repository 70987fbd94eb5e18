/*
 * Plain IObstacle component whose type comes from the inspector; ObstacleRiverDestroyer adds no
 * behaviour, only a separate type name.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

namespace Assets.Rafting3d.Scripts.Views.Common
{
    public class Obstacle : MonoBehaviour, IObstacle
    {
		[SerializeField]
		private ObstacleType obstacleType = ObstacleType.Default;

		public ObstacleType ObstacleType
		{
			get { return obstacleType;}
			set { obstacleType = value; }
		}
	}

    public class ObstacleRiverDestroyer : Obstacle
    {
        public ObstacleRiverDestroyer(){}
    }
}

/*
 * Drifting wood obstacle: on injection it picks a random speed for its field type from the design
 * data and a random yaw. Each frame it then moves its parent forward along local z. When it
 * touches a slower floater whose parent is further ahead in z, it takes that floater's speed from
 * then on.
 */
using Assets.Rafting3d.Scripts.Models;
using Assets.Rafting3d.Scripts.Models.GameDesignData;
using Assets.Rafting3d.Scripts.Views.Common;
using strange.extensions.mediation.impl;
using UnityEngine;
using GameLevelModel = Assets.Rafting3d.Scripts.Models.GameLevelModel;

namespace Assets.Rafting3d.Scripts.Views
{
    public class WoodFloaterView : View, IObstacle, IFloater
    {
        [SerializeField]
        private GameLevelModel.LevelFieldType type;

        [SerializeField]
        private ObstacleType ObstacleType;

        [SerializeField]
        private bool isSimpleWood;

        private float speed;

        ObstacleType IObstacle.ObstacleType { get { return ObstacleType; } set { ObstacleType = value; } }

        float IFloater.Speed { get { return speed; } }

        [Inject]
        public IDesignDataModel DesignDataModel { get; set; }

        [PostConstruct]
        public void Init()
        {
            // Other field types match no branch, so speed stays 0 and the wood does not move.
            if (type == GameLevelModel.LevelFieldType.WoodsVertical1x1)
                speed = Random.Range(DesignDataModel.Data.obstacleDesignData.WoodVertical1x1SpeedRange.x, DesignDataModel.Data.obstacleDesignData.WoodVertical1x1SpeedRange.y);
            else if (type == GameLevelModel.LevelFieldType.WoodsHorisontal1x1)
                speed = Random.Range(DesignDataModel.Data.obstacleDesignData.WoodHorisontal1x1SpeedRange.x, DesignDataModel.Data.obstacleDesignData.WoodHorisontal1x1SpeedRange.y);
            else if (type == GameLevelModel.LevelFieldType.WoodsHorisontal2x6)
                speed = Random.Range(DesignDataModel.Data.obstacleDesignData.WoodHorisontal2x6SpeedRange.x, DesignDataModel.Data.obstacleDesignData.WoodHorisontal2x6SpeedRange.y);

            transform.localRotation = Quaternion.Euler(0, Random.Range(0f, 360f), 0);
        }

        private void Update()
        {
            // Only z is ever written, so x and y of appl stay 0. For example, speed 2 at deltaTime
            // 0.02 moves the parent 0.04 units per frame.
            appl.z = speed * Time.deltaTime;
            transform.parent.localPosition += appl;
        }
        
        private void OnTriggerEnter(Collider col)
        {
            var f = col.GetComponent<IFloater>();
            if (f != null && f.Speed < speed)
            {
                // Example: this speed is 3, the other is 2 and the other's parent is ahead in z,
                // so speed drops to 2. A faster or trailing floater changes nothing.
                if (f.transform.parent.position.z > transform.parent.position.z)
                    speed = f.Speed;
            }
        }

        Transform IFloater.transform
        {
            get { return this.transform; }
        }

        Vector3 appl;
    }
}

/*
 * Places paired left and right coast pieces along the river ahead of the boat, choosing each piece
 * by the level type at its position. Init forces forwardSectorsToCreate to 34, subscribes to
 * sector and game-state changes and runs placement once; the coastsCreated flag makes later calls
 * return immediately. Pieces come from a pool of CoastClusterData entries. Each entry is a parent
 * object holding one left and one right prefab, marked Revealed while in use and parked at
 * hiddenPos otherwise.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Rafting3d.Scripts.Models;
using Assets.Rafting3d.Scripts.Models.GameLevelModel;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Views.LevelCreators
{
    public sealed class CoastManagerView : View
    {
        [SerializeField]
        private GameObject anchor;
        [SerializeField]
        private GameObject[] coastLeftPrefab;
        [SerializeField]
        private GameObject[] coastRightPrefab;
        [SerializeField]
        private float coastYSize;
        [SerializeField]
        private float startCreatingPositionY;
        [SerializeField]
        private int forwardSectorsToCreate;

        /// <summary>
        /// Once set, OnBoatPosChanged returns at once, so the layout happens a single time.
        /// </summary>
        private bool coastsCreated;

        [Inject]
        public GameStateModelBase GameStateModelBase { get; set; }

        [Inject]
        public ILevelTypeResolver LevelTypeResolver { get; set; }
        
        private bool inited;
        /// <summary>
        /// Keyed by the Z centre of each placed cluster, so a slot is never filled twice.
        /// </summary>
        private Dictionary<float, GameObject> instancedCoasts = new Dictionary<float, GameObject>();
        private List<CoastClusterData> poolDataBase = new List<CoastClusterData>();
        /// <summary>
        /// Unused pool entries are parked at (1000, 1000, 1000).
        /// </summary>
        private Vector3 hiddenPos = Vector3.one*1000;

        [PostConstruct]
        public void Init()
        {
            inited = true;
            // Replaces whatever value was serialized for this field.
            forwardSectorsToCreate = 34;
            GameStateModelBase.CurrentBoatSector.ValueChangedEvent += OnBoatPosChanged;
            GameStateModelBase.CurrentGameState.ValueChangedEvent += OnBoatPosChanged;
            OnBoatPosChanged();
        }
        
        private void OnBoatPosChanged()
        {
            if (coastsCreated)
            {
                return;
            }
            coastsCreated = true;
            var boatPosition = GameStateModelBase.CurrentBoatSector.Value;
            // Snaps the boat to a coast slot: boat 25, start 5, size 10 gives floor(2) = 2, so the
            // first centre is 2*10+5 = 25, followed by 35, 45 and so on.
            var firstCoastPosistion = Mathf.Floor((boatPosition - startCreatingPositionY)/coastYSize);
            var dictBoatPosition = firstCoastPosistion*coastYSize + coastYSize/2;
            var sectorsWithCoastsShouldBe = new List<float>();
            for (var i = 0; i < forwardSectorsToCreate; i++)
            {
                sectorsWithCoastsShouldBe.Add(dictBoatPosition + i*coastYSize);
            }

            foreach (var sectorsWithCoastsShoulBe in sectorsWithCoastsShouldBe)
            {
                if (instancedCoasts.ContainsKey(sectorsWithCoastsShoulBe))
                {
                    continue;
                }
                // The cast truncates the slot centre to an int before asking for the level type,
                // e.g. 25.5 becomes 25.
                var coast = GetCoastFromPool(LevelTypeResolver.GetLevelTypeForPosition((int) sectorsWithCoastsShoulBe));
                coast.transform.position = new Vector3(0, 0, sectorsWithCoastsShoulBe);
                instancedCoasts.Add(sectorsWithCoastsShoulBe, coast);
            }
        }

        /// <summary>
        /// Prefills the pool, returning at once when inited is already true.
        /// </summary>
        private void InitPool()
        {
            if (inited)
            {
                return;
            }
            inited = true;

            for (int i = 0; i < coastLeftPrefab.Length; i++)
            {
                // True for even indices, so types 0, 2, ... get four clusters each and odd types
                // get one.
                if ((i + 1) % 2 != 0)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        var riffCluster = CreateCoastCluster(i);
                        riffCluster.transform.position = hiddenPos;
                        CoastClusterData coastClusterData = new CoastClusterData
                        {
                            coastGameObject = riffCluster,
                            type = i
                        };
                        poolDataBase.Add(coastClusterData);
                    }
                }
                else
                {
                    var riffCluster = CreateCoastCluster(i);
                    riffCluster.transform.position = hiddenPos;
                    CoastClusterData coastClusterData = new CoastClusterData
                    {
                        coastGameObject = riffCluster,
                        type = i
                    };
                    poolDataBase.Add(coastClusterData);
                }
            }
        }

        private GameObject CreateCoastCluster(int type)
        {
            // An empty parent under anchor holds both halves at its origin, so the left and right
            // pieces move as one.
            var coastObj = new GameObject("CoastCluster");
            coastObj.transform.SetParent(anchor.transform);
            coastObj.transform.localPosition = new Vector3(0, 0, 0);
            GameObject coastLeft = Instantiate(coastLeftPrefab[type]);
            GameObject coastRight = Instantiate(coastRightPrefab[type]);
            coastLeft.transform.SetParent(coastObj.transform);
            coastRight.transform.SetParent(coastObj.transform);
            coastLeft.transform.localPosition = Vector3.zero;
            coastRight.transform.localPosition = Vector3.zero;
            return coastObj;
        }

        private GameObject GetCoastFromPool(int levelType)
        {
            if (!inited)
            {
                InitPool();
            }

            // Takes the first hidden cluster of the requested type, or builds and adds a new one,
            // so the pool grows on demand instead of running out.
            CoastClusterData riffClusterData = poolDataBase.FirstOrDefault(x => !x.Revealed && x.type == levelType);
            if (riffClusterData == null)
            {
                var riffCluster = CreateCoastCluster(levelType);
                riffCluster.transform.position = hiddenPos;
                CoastClusterData coastClusterData = new CoastClusterData
                {
                    coastGameObject = riffCluster,
                    type = levelType
                };
                poolDataBase.Add(coastClusterData);
                riffClusterData = coastClusterData;
            }
            riffClusterData.Revealed = true;
            return riffClusterData.coastGameObject;
        }

        private void ReturnToPool(GameObject coast)
        {
            coast.transform.position = hiddenPos;
            // First throws if the object did not come from this pool.
            var riffData = poolDataBase.First(x => x.coastGameObject == coast);
            riffData.Revealed = false;
        }

        public class CoastClusterData
        {
            public GameObject coastGameObject;
            public bool Revealed;
            /// <summary>
            /// Index into both coastLeftPrefab and coastRightPrefab.
            /// </summary>
            public int type;
        }

    }
}

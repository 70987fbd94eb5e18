/*
 * Spawns decorative fish as the boat advances. Each time the boat's sector enters a new cluster of
 * fishClusterSize sectors, one random fish prefab is placed ahead of it under the anchor and
 * stored under that cluster index. The fish from ClustersToSkip clusters behind the one being left
 * is destroyed. Entering PreGame destroys every stored fish.
 */
using Assets.Rafting3d.Scripts.Models;
using strange.extensions.mediation.impl;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Views
{
    public sealed class FishGeneratorView : View
    {

        /// <summary>
        /// Number of clusters a fish trails behind before it is removed.
        /// </summary>
        private const int ClustersToSkip = 4;

        [SerializeField] GameObject anchor = null;

        [SerializeField] float fishClusterSize = 0.0f;
        [SerializeField] float fishForwardPadding = 0.0f;
        [SerializeField] GameObject[] fishPrefabs = null;

        int prevCluster = 0;

        /// <summary>
        /// Cluster index mapped to the fish spawned for it.
        /// </summary>
        Dictionary<int, GameObject> instancedFishes = new Dictionary<int, GameObject>();

        [Inject]
        public GameStateModelBase GameStateModelBase { get; set; }

        [PostConstruct]
        public void Init()
        {
            GameStateModelBase.CurrentBoatSector.ValueChangedEvent += OnBoatPosChanged;
            GameStateModelBase.CurrentGameState.ValueChangedEvent += OnStateChanged;
        }

        void OnStateChanged()
        {
            if (GameStateModelBase.CurrentGameState.Value == GameState.PreGame)
            {
                foreach (var prefPair in instancedFishes)
                {
                    RemoveFish(prefPair.Value);
                }
                instancedFishes.Clear();
            }
        }

        void OnBoatPosChanged()
        {
            int currentSector = GameStateModelBase.CurrentBoatSector.Value;

            // With fishClusterSize 5, sectors 0 to 4 give cluster 0 and sector 12 gives cluster 2.
            // Removal is keyed on the cluster being left, so moving from 6 to 7 removes the fish
            // stored under 2.
            int cluster = Mathf.FloorToInt(currentSector / fishClusterSize);

            if (prevCluster != cluster)
            {
                if (instancedFishes.ContainsKey(prevCluster - ClustersToSkip))
                {
                    RemoveFish(instancedFishes[prevCluster - ClustersToSkip]);
                    instancedFishes.Remove(prevCluster - ClustersToSkip);
                }
                prevCluster = cluster;

                 GameObject newInstancedFish = SpawnFishes(cluster);

                // A cluster seen again overwrites its stored entry.
                if (instancedFishes.ContainsKey(cluster))
                {
                    instancedFishes[cluster] = newInstancedFish;
                }
                else
                {
                    instancedFishes.Add(cluster, newInstancedFish);
                }
            }
        }

        GameObject SpawnFishes(int cluster)
        {
            GameObject  fish = Instantiate(GetFish());
            float x = UnityEngine.Random.Range(-3f, 3f);
            float y = UnityEngine.Random.Range(-3f, 3f);
            Quaternion rot = Quaternion.Euler(0, UnityEngine.Random.Range(-180f, 180f), 0);
            Vector3 pos = new Vector3(x, 0, y);
            fish.transform.SetParent(anchor.transform);
            // Forward offset is cluster * size + padding: cluster 3 with size 5 and padding 10
            // sits 25 units along the anchor's forward, plus a random ±3 in X and Z.
            fish.transform.localPosition = pos + Vector3.forward * (cluster * fishClusterSize + fishForwardPadding);
            fish.transform.localRotation = rot;
            return fish;
        }

        public GameObject GetFish()
        {
            return fishPrefabs[Random.Range(0, fishPrefabs.Length)];
        }

        public void RemoveFish(GameObject objectToRemove)
        {
            Destroy(objectToRemove);
        }
	}
}

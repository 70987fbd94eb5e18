/*
 * Spawns rows of river obstacles around the boat and removes the rows left behind. Each row index
 * maps to a LevelFieldType array from GameLevelModel. CreateRow turns the non-water cells into
 * pooled prefab instances grouped under a "Riff Row" object, or returns null when nothing is
 * shown. On each sector change, rows are filled from the boat's sector up to spawnRange ahead, and
 * rows more than backSpawnRange behind are released. Entering PreGame regenerates the world,
 * clears every row and refills. Children go back through objectPool, while the row holder itself
 * is destroyed.
 */
using System;
using System.Collections.Generic;
using Assets.Rafting3d.Scripts.Models;
using Assets.Rafting3d.Scripts.Models.GameDesignData;
using Assets.Rafting3d.Scripts.Models.GameLevelModel;
using Assets.Rafting3d.Scripts.Models.ObjectPool;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Views.LevelCreators
{
    public sealed class RiffManagerView : View
    {
        [SerializeField]
        private GameObject scrollAnchor;
        /// <summary>
        /// Count of rows kept built ahead, starting at the boat's own row.
        /// </summary>
        [SerializeField]
        private int spawnRange;
        /// <summary>
        /// Rows further than this behind the boat are released.
        /// </summary>
        [SerializeField]
        private int backSpawnRange;
        [SerializeField]
        private GameObject[] riff1x1Prefabs;
        [SerializeField]
        private GameObject[] riff2x1Prefabs;
        [SerializeField]
        private GameObject[] riff2x2Prefabs;
        [SerializeField]
        private GameObject[] bonus1x1Prefabs;
        /// <summary>
        /// Used in halves: the first half for column 0, the second half for the last column.
        /// </summary>
        [SerializeField]
        private GameObject[] leftRiffCoast1x1Prefabs;
        [SerializeField]
        private GameObject[] leftBridgePrefabs;
        [SerializeField]
        private GameObject[] rightBridgePrefabs;
        [SerializeField]
        public GameObject LeftWood2x1;
        [SerializeField]
        public GameObject RightWood2x1;
        [SerializeField]
        private GameObject frogPrefab;
        [SerializeField]
        private GameObject[] bigBridgePrefab;
        /// <summary>
        /// Two entries per non-forest location type, indexed as (int)type*2 plus 0 or 1.
        /// </summary>
        [SerializeField]
        private GameObject[] ScreePrefabs;
        [SerializeField]
        private GameObject CrocodileLeft;
        [SerializeField]
        private GameObject CrocodileRight;
        [SerializeField]
        private GameObject WoodenVertical1x1Prefab;
        [SerializeField]
        private GameObject WoodenHorisontal1x1Prefab;
        [SerializeField]
        private GameObject ForestIsland;
        [SerializeField]
        private GameObject[] IceFloaters;
        /// <summary>
        /// Needs at least four entries: 0-1 for the left edge and 2-3 for the right.
        /// </summary>
        [SerializeField]
        private GameObject[] IceSidePrefabs;
        [SerializeField]
        private GameObject WoodsHorisontal2x6;

        
        /// <summary>
        /// Lowest row index not yet released; the removal scan starts here so earlier rows are not
        /// checked again.
        /// </summary>
        private int lastDeletedRowIndex;

        /// <summary>
        /// Row index to its holder object; a null value marks a row with nothing in it, so it is
        /// not rebuilt.
        /// </summary>
        private Dictionary<int, GameObject> instancedRiffRows = new Dictionary<int, GameObject>();
        
        [Inject]
        public GameStateModelBase GameStateModelBase { get; set; }
        
        [Inject]
        public IGameLevelModel GameLevelModel { get; set; }

        [Inject]
        public IDesignDataModel designData { get; set; }

        [Inject]
        public IObjectPoolModel objectPool { get; set; }
        
        [Inject]
        public ILevelTypeResolver LevelTResolver { get; set; }

        [PostConstruct]
        public void Init()
        {
            GameStateModelBase.CurrentBoatSector.ValueChangedEvent += OnBoatPosChanged;
            GameStateModelBase.CurrentGameState.ValueChangedEvent += OnStateChanged;
        }
        
        public void OnStateChanged()
        {
            switch (GameStateModelBase.CurrentGameState.Value)
            {
                case GameState.PreGame:
                    // The world is regenerated before clearing and refilling, so the refill reads
                    // the new rows; ClearData also sets lastDeletedRowIndex back to 0.
                    GameLevelModel.RegenerateWorld();
                    ClearData();
                    OnBoatPosChanged();
                    break;
                default:
                    break;
            }
        }

        private void ClearData()
        {
            foreach (var val in instancedRiffRows)
            {
                if (val.Value != null)
                {
                    // Children are gathered into a list first, so the loop over the Transform
                    // finishes before any child is handed to objectPool.
                    List<GameObject> toDelete = new List<GameObject>();
                    foreach (Transform child in val.Value.transform)
                    {
                        toDelete.Add(child.gameObject);
                    }
                    foreach (var gameObject in toDelete)
                    {
                        objectPool.DestroyObject(gameObject);
                    }
                    // Only the holder is destroyed; its children already went back to the pool.
                    Destroy(val.Value);
                }
            }
            instancedRiffRows.Clear();
            lastDeletedRowIndex = 0;
        }

        private void OnBoatPosChanged()
        {
            var boatPosition = GameStateModelBase.CurrentBoatSector.Value;
            // E.g. boat at 10 with spawnRange 20 ensures rows 10 through 29 exist.
            for (var i = boatPosition; i < boatPosition + spawnRange; i++)
            {
                if (instancedRiffRows.ContainsKey(i))
                {
                    continue;
                }
                var riffRow = CreateRow(GameLevelModel.GetRowAtPosition(i), i);
                // Stored even when null, so the ContainsKey check above skips empty rows next
                // time.
                instancedRiffRows.Add(i,riffRow);
                if (riffRow != null)
                {
                    riffRow.transform.parent = scrollAnchor.transform;
                    // Each row sits at local Z equal to its index under scrollAnchor, one unit per
                    // row.
                    riffRow.transform.localPosition = new Vector3(0, 0, i);
                }
            }

            // E.g. lastDeletedRowIndex 0, boat 15 and backSpawnRange 5 check rows 0 through 9; the
            // index advances only past rows that were found.
            for (var i = lastDeletedRowIndex; i < boatPosition - backSpawnRange; i++)
            {
                if (instancedRiffRows.ContainsKey(i))
                {
                    var riffRow = instancedRiffRows[i];
                    instancedRiffRows.Remove(i);
                    List<GameObject> toDelete = new List<GameObject>();
                    if (riffRow != null)
                    {
                        foreach (Transform child in riffRow.transform)
                        {
                            toDelete.Add(child.gameObject);
                        }
                    }
                    foreach (var gameObject in toDelete)
                    {
                        objectPool.DestroyObject(gameObject);
                    }
                    Destroy(riffRow);
                    lastDeletedRowIndex = i + 1;
                }
            }
        }

        private GameObject CreateRow(LevelFieldType[] levelTypesRow,int position)
        {
            GameObject rowObj = null;
            // Cell i is placed at local X of i minus Length/2 using integer division; e.g. length
            // 5 maps columns 0..4 to -2..2.
            for (var i = 0; i < levelTypesRow.Length; i++)
            {
                if (levelTypesRow[i] == LevelFieldType.Water)
                {
                    continue;
                }

                GameObject giObj = null;
                // Desert is only a default; only the bridge and scree cases read the resolved
                // type.
                var type = LocationType.Desert;

                switch (levelTypesRow[i])
                {
                    case LevelFieldType.Riff_2x2:
                        giObj = objectPool.CreateObject(riff2x2Prefabs[UnityEngine.Random.Range(0, riff2x2Prefabs.Length)]);
                        // The frog goes into the same cell as the 2x2 riff, and the row holder is
                        // created early if this is its first object.
                        if (UnityEngine.Random.Range(0f,1f) < designData.Data.otherDesignData.FrogSpawnChance)
                        {
                            var frog = objectPool.CreateObject(frogPrefab);
                            if (rowObj == null)
                            {
                                rowObj = new GameObject("Riff Row");
                            }
                            frog.transform.parent = rowObj.transform;
                            frog.transform.localPosition = new Vector3(i - levelTypesRow.Length/2, 0, 0);
                            var anim = frog.GetComponentInChildren<Animation>();
                            if (anim != null)
                            {
                                anim.Play("Default");
                            }
                        }
                        break;
                    case LevelFieldType.Riff_1x1:
                        // The edge columns use coast-attached variants from the two halves of
                        // leftRiffCoast1x1Prefabs.
                        if (i == 0)
                        {
                            giObj =
                            objectPool.CreateObject(leftRiffCoast1x1Prefabs[UnityEngine.Random.Range(0, leftRiffCoast1x1Prefabs.Length/2)]);
                        }
                        else if (i == levelTypesRow.Length - 1)
                        {
                            giObj =
                                objectPool.CreateObject(leftRiffCoast1x1Prefabs[
                                    UnityEngine.Random.Range(leftRiffCoast1x1Prefabs.Length/2,
                                        leftRiffCoast1x1Prefabs.Length)]);
                        }
                        else
                        {
                            giObj = objectPool.CreateObject(riff1x1Prefabs[UnityEngine.Random.Range(0, riff1x1Prefabs.Length)]);
                        }
                        break;
                    case LevelFieldType.Riff_2x1:
                        giObj = objectPool.CreateObject(riff2x1Prefabs[UnityEngine.Random.Range(0, riff2x1Prefabs.Length)]);
                        break;
                    case LevelFieldType.CoastTree_2x1:
                        // Column 0 gets the left tree and any other column gets the right one.
                        if (i == 0)
                        {
                            giObj = objectPool.CreateObject(LeftWood2x1);
                        }
                        else
                        {
                            giObj = objectPool.CreateObject(RightWood2x1);
                        }
                        break;
                    case LevelFieldType.Bonus_1x1:
                        giObj = objectPool.CreateObject(bonus1x1Prefabs[UnityEngine.Random.Range(0, bonus1x1Prefabs.Length)]);
                        var animator = giObj.GetComponentInChildren<Animation>();
                        if (animator != null)
                        {
                            animator.Play("BonusFlowerIdle");
                        }
                        break;
                    case LevelFieldType.IceFloater:
                        giObj = objectPool.CreateObject(IceFloaters[UnityEngine.Random.Range(0, IceFloaters.Length)]);
                        break;
                    case LevelFieldType.Bridge_2x1:
                        // Bridge variant index: 1 in Forest, 0 everywhere else.
                        int f = 0;
                        type = LevelTResolver.GetLevelTypeForPositionWithoutTransitions(position);
                        if (type == LocationType.Forest)
                        {
                            f = 1;
                        }
                        if (i == 0)
                        {
                            giObj = objectPool.CreateObject(leftBridgePrefabs[f]);
                        }
                        else
                        {
                            giObj = objectPool.CreateObject(rightBridgePrefabs[f]);
                        }
                        break;
                    case LevelFieldType.SideIce:
                        if (i == 0)
                        {
                            giObj = objectPool.CreateObject(IceSidePrefabs[UnityEngine.Random.Range(0,2)]);
                        }
                        else
                        {
                            giObj = objectPool.CreateObject(IceSidePrefabs[UnityEngine.Random.Range(2, 4)]);
                        }
                        break;
                    case LevelFieldType.BigBridgeFull:
                        giObj = objectPool.CreateObject(bigBridgePrefab[UnityEngine.Random.Range(0,bigBridgePrefab.Length)]);
                        break;
                    case LevelFieldType.WoodsVertical1x1:
                        giObj = objectPool.CreateObject(WoodenVertical1x1Prefab);
                        break;
                    case LevelFieldType.WoodsHorisontal1x1:
                        giObj = objectPool.CreateObject(WoodenHorisontal1x1Prefab);
                        break;
                    case LevelFieldType.Scree:
                        type = LevelTResolver.GetLevelTypeForPositionWithoutTransitions(position);
                        if (type == LocationType.Forest)
                        {
                            // In Forest the switch exits with giObj still null, so no scree is
                            // placed.
                            break;
                        }
                        // E.g. type value 2 picks index 4 or 5.
                        giObj = objectPool.CreateObject(ScreePrefabs[(int)type*2 + UnityEngine.Random.Range(0,2)]);
                        break;
                    case LevelFieldType.Crocodile:
                        // Columns past the middle get CrocodileLeft; for length 6, columns 4 and 5
                        // do.
                        giObj = objectPool.CreateObject(i > levelTypesRow.Length/2 ? CrocodileLeft: CrocodileRight);
                        break;
                    case LevelFieldType.ForestIsland:
                        giObj = objectPool.CreateObject(ForestIsland);
                        break;
                    case LevelFieldType.WoodsHorisontal2x6:
                        giObj = objectPool.CreateObject(WoodsHorisontal2x6);
                        break;

                     default:
                        // Unlisted field types are skipped without creating the row holder.
                        continue;
                }

                if (giObj != null)
                {
                    // The holder is created lazily, so a row with only water or skipped cells
                    // returns null.
                    if (rowObj == null)
                    {
                        rowObj = new GameObject("Riff Row");
                    }
                    giObj.transform.parent = rowObj.transform;
                    giObj.transform.localPosition = new Vector3(i - levelTypesRow.Length/2, 0, 0);
                }
            }
            return rowObj;
        }
    }
}

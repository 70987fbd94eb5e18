/*
 * Defines the ScriptableObject asset that carries tunable game design values. The values are
 * grouped into nested serializable classes for river speed, boat handling, obstacle and bonus
 * spawning, and other settings, and the asset also holds the image attached to score shares. Unity
 * serializes the nested instances inline in the asset, so inspector edits change the data read
 * through the design data model.
 */
using UnityEngine;
using System;

namespace Assets.Rafting3d.Scripts.Models.GameDesignData
{
  [Serializable]
  public sealed class DesignDataObject : ScriptableObject
  {
    public Texture2D ShareImage;

    public RiverDesignData riverDesignData;

    public BoatDesignData boatDesignData;

    public ObstacleDesignData obstacleDesignData;
    public BonusDesignData bonusDesignData;
    public OtherDesignData otherDesignData;

    [Serializable]
    public sealed class BoatDesignData
    {
      public float[] RotateAngles;
      public float[] TapImpulses;
      public float RotationSpeed;
    }

    [Serializable]
    public sealed class ObstacleDesignData
    {
      /// <summary>
      /// Range(0, 1) only limits the inspector slider to a probability between 0 and 1; nothing
      /// here checks the value at runtime.
      /// </summary>
      [Range(0, 1)]
      public float Riff1x1SpawnChanceInForestCluster;

      [Range(0, 1)]
      public float Riff2x2SpawnChanceInCluster;

      [Range(0, 1)]
      public float Riff2x1SpawnChanceInCluster;

      [Range(0, 1)]
      public float Bridge2x1SpawnChanceInCluster;

      [Range(0, 1)]
      public float Wood1x1VerticalSpawnChanceInCluster;
      [Range(0, 1)]
      public float Wood1x1HorisontalSpawnChanceInCluster;
      [Range(0, 1)]
      public float Wood2x6HorisontalSpawnChanceInCluster;


      [Range(0, 1)]
      public float BigBridgeSpawnChanceInCluster;

      [Range(0, 1)]
      public float ScreeSpawnChanceInCluster;

      [Range(0, 1)]
      public float CrocodileSpawnChanceInCluster;

      [Range(0, 1)]
      public float IslandSpawnChanceInCluster;

      [Range(0, 1)]
      public float IceFloaterSpawnChanceInCluster;

      [Range(0, 1)]
      public float SideIceSpawnChanceInCluster;

      public float IslandBeforeNoSpawnBorder;

      public float IslandLenght;

      public Vector2 WoodVertical1x1SpeedRange;

      public Vector2 WoodHorisontal1x1SpeedRange;

      public Vector2 WoodHorisontal2x6SpeedRange;           

      public int RowsInCluster;

      public int MinObstacleCellsInCluster;
      public int MaxObstacleCellsInCluster;

      public int DistanceBetweenClusters;

      public int RiffNumberInFirstRow;
      public int RiffNumberInSecondRow;


    }

    [Serializable]
    public sealed class BonusDesignData
    {
      public int MinBonusCellsInCluster;
      public int MaxBonusCellsInCluster;

      [Range(0,1)]
      public float BonusSpawnChance = 1;
    }

    [Serializable]
    public sealed class RiverDesignData
    {
      public float RiverStartSpeed;
      public float RiverIncrementerSpeed;

    }

    [Serializable]
    public sealed class OtherDesignData
    {
      [Tooltip("Delay (in seconds) after the boat started swimming, before tutorial is showed")]
      public float DelayBeforeTutorial;

      [Range(0, 1)]
      public float FrogSpawnChance;

      /// <summary>
      /// The initial limits of 4 and 5 likewise apply only to new data; values saved in the asset
      /// take precedence.
      /// </summary>
      public int TimesVideoRewardSkippedLimit = 4;
      public int TimesInterstitialSkippedLimit = 5;

      


    }


  }
}

/*
 * Serializable records of purchased garage items, each identified by item type and id, grouped in
 * an array by BoughtData.
 */
using System;
using BrivaZo.Model;
using UnityEngine;
using Assets.Rafting3d.Scripts.Services;
using Assets.Rafting3d.Scripts.Models.GameDesignData;
using Assets.Shapes.Scripts.Instruments;

namespace Assets.Rafting3d.Scripts.Models
{
  [Serializable]
  internal class BoughtItem
  {
    public GarageItemType itemType;
    public int id;
  }
  [Serializable]
  internal class BoughtData
  {
    public BoughtItem[] boughtItems;
  }
}

/*
 * Serializable entry of the garage asset: cost, id, buy type and display data, plus an observable
 * ItemType that GarageModel sets by id and saves.
 */
using UnityEngine;
using BrivaZo.Model;
using strange.extensions.signal.impl;

namespace Assets.Rafting3d.Scripts.Models
{
	[System.Serializable]
	public sealed class GaragePosition
	{
		public int cost;
		public int id;
		public int position;
		public GarageItemType DefaultPos;
		public GarageItemBuyType BuyType;
		public DynamicValue<GarageItemType> ItemType = new DynamicValue<GarageItemType>();
		public Sprite Image;
		public GameObject BoatPrefab;
		public string Name;
    }
}

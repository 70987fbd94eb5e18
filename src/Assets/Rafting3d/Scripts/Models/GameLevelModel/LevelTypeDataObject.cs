/*
 * Asset holding the per-region row ranges the resolver maps to location indices.
 */
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Models.GameLevelModel
{
	[System.Serializable]
	public class LevelTypeDataObject : ScriptableObject
	{
		public RangeInt[] LevelRegions;
		public RangeInt[] LevelRegionsWithoutTransition;
	}
}

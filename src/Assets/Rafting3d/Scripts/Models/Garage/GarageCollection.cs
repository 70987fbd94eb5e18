/*
 * Resource asset listing the garage positions that GarageModel reads and changes in place.
 */
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Models
{
	[System.Serializable]
	public sealed class GarageCollection : ScriptableObject
	{
		public GaragePosition[] garagePositions;
	}
}

/*
 * Maps a row position to a location index using row ranges loaded from a Resources asset.
 */
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Models.GameLevelModel
{
	public class LevelTypeResolver : ILevelTypeResolver
	{

		private LevelTypeDataObject levelTypes;

		/// <summary>
		/// Must run before either lookup, since both read levelTypes.
		/// </summary>
		[PostConstruct]
		public void Init()
		{
			levelTypes = Resources.Load<LevelTypeDataObject>(prefabDataNameNoExt);
		}

		/// <summary>
		/// The first range whose inclusive bounds contain pos wins; unmatched positions give 0.
		/// </summary>
		public int GetLevelTypeForPosition(int pos)
		{
			for (var i = 0; i < levelTypes.LevelRegions.Length; i++)
			{
				if (pos >= levelTypes.LevelRegions[i].low && pos <= levelTypes.LevelRegions[i].high)
					return i;

			}
			return 0;
		}

		/// <summary>
		/// The array index is cast to LocationType; unmatched positions give Rocks.
		/// </summary>
		public LocationType GetLevelTypeForPositionWithoutTransitions(int pos)
		{
			for (var i = 0; i < levelTypes.LevelRegionsWithoutTransition.Length; i++)
			{
				if (pos >= levelTypes.LevelRegionsWithoutTransition[i].low && pos <= levelTypes.LevelRegionsWithoutTransition[i].high)
					return (LocationType)i;
			}
			return LocationType.Rocks;
		}

		const string prefabDataPath = @"Assets\Rafting3d\Resources\";
		const string prefabDataName = @"LevelTypeDataObject.asset";
		const string prefabDataNameNoExt = @"LevelTypeDataObject";
	}
}

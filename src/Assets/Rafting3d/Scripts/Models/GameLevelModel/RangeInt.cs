/*
 * Serializable integer range; the resolver treats both low and high as inside it.
 */
namespace Assets.Rafting3d.Scripts.Models.GameLevelModel
{
	[System.Serializable]
	public class RangeInt
	{
		public int low;
		public int high;

		public RangeInt(int low, int high)
		{
			this.low = low;
			this.high = high;
		}
	}
}

/*
 * Names the kinds of thing a river cell can hold and the four location themes. Declares contracts
 * to rebuild the world, read one row of cells at a position, generate rows up to an index, and
 * resolve a position's location.
 */
namespace Assets.Rafting3d.Scripts.Models.GameLevelModel
{
    public enum LevelFieldType
    {
        Water,
        Riff_1x1,
        Riff_2x1,
        Riff_2x2,
        Bridge_2x1,
        BigBridgeFull,
        Scree,
        Crocodile,
        IceFloater,
        SideIce,
        Bonus_1x1,
        ForestIsland,
        CoastTree_2x1,
        WoodsVertical1x1,
        WoodsHorisontal1x1,
        WoodsHorisontal2x6
    }

    public enum LocationType
    {
        Rocks,
        Desert,
        Forest,
        Winter
    }

    public interface IGameLevelModel
    {
        void RegenerateWorld();

        LevelFieldType[] GetRowAtPosition(int pos);
    }

    public interface ILevelGenerator
    {
        void GenerateToIndex(int index);
    }

    public interface ILevelTypeResolver
    {
        int GetLevelTypeForPosition(int pos);

        LocationType GetLevelTypeForPositionWithoutTransitions(int pos);
    }
}

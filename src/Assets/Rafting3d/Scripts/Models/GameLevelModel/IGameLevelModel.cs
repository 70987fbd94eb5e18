namespace Assets.Rafting3d.Scripts.Models.GameLevelModel
{
    /// <summary>The generator writes the first name of each pair, the views read the second.</summary>
    public enum LevelFieldType
    {
        Free = 0,
        Water = Free,
        Riff_1x1,
        Riff_2x1,
        Riff_2x2,
        Bridge_2x1,
        BigBridgeFull,
        Scree,
        Crocodile,
        IceFloater,
        SideIce,
        Bonus,
        Bonus_1x1 = Bonus,
        Island,
        ForestIsland = Island,
        ForestCoastWood,
        CoastTree_2x1 = ForestCoastWood,
        Wood_1x1_Vertical,
        WoodsVertical1x1 = Wood_1x1_Vertical,
        Wood_1x1_Horisontal,
        WoodsHorisontal1x1 = Wood_1x1_Horisontal,
        Wood_2x6_Vertical,
        WoodsHorisontal2x6 = Wood_2x6_Vertical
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

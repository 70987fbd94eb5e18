/*
 * Binds the level model, location resolver and design data as singletons in a fresh
 * InjectionBinder, so the level and the resolver read the same design data. A fixed Unity random
 * seed keeps the generated river the same on every test run. Each test samples the first 1500 rows
 * in order and checks row width, caching, spread of obstacles, the obstacles allowed in each
 * location, the fixed opening rows and regeneration. ClusterStart mirrors the generator's layout
 * of clusters so that each row can be judged by the location where its cluster begins.
 */
using System.Linq;
using Assets.Rafting3d.Scripts.Models.GameDesignData;
using Assets.Rafting3d.Scripts.Models.GameLevelModel;
using strange.extensions.injector.impl;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Rafting3d.Tests
{
    /// <summary>The river: the real generator, resolver and design data, joined by injection as the game joins them.</summary>
    public class LevelTests
    {
        private const int Long = 1500;
        private readonly IGameLevelModel level;
        private readonly ILevelTypeResolver resolver;
        private readonly DesignDataObject.ObstacleDesignData design;

        public LevelTests()
        {
            UnityEngine.Random.InitState(7);
            var binder = new InjectionBinder();
            binder.Bind<IDesignDataModel>().To<DesignDataModel>().ToSingleton();
            binder.Bind<ILevelTypeResolver>().To<LevelTypeResolver>().ToSingleton();
            binder.Bind<IGameLevelModel>().To<GameLevelModel>().ToSingleton();
            level = binder.GetInstance<IGameLevelModel>();
            resolver = binder.GetInstance<ILevelTypeResolver>();
            design = binder.GetInstance<IDesignDataModel>().Data.obstacleDesignData;
        }

        private LevelFieldType[][] River()
        {
            // Rows are requested in order from 0, so the generator lays the river ahead as it
            // would during play.
            return Enumerable.Range(0, Long).Select(level.GetRowAtPosition).ToArray();
        }

        [Fact]
        public void A_long_river_is_generated_row_by_row_with_obstacles_and_crystals()
        {
            var river = River();

            // Every row holds 7 cells.
            Assert.All(river, row => Assert.Equal(7, row.Length));
            // Asking again for a generated row returns the same array, so rows are kept, not
            // rebuilt.
            Assert.Same(river[900], level.GetRowAtPosition(900));
            var cells = river.SelectMany(r => r).ToList();
            Assert.Contains(LevelFieldType.Bonus_1x1, cells);
            Assert.Contains(LevelFieldType.Riff_1x1, cells);
            // Each of the 15 blocks of 100 rows holds at least one cell that is not water, so no
            // long stretch is empty.
            Assert.All(Enumerable.Range(0, Long / 100), i => Assert.Contains(river.Skip(i * 100).Take(100).SelectMany(r => r), c => c != LevelFieldType.Water));
        }

        [Fact]
        public void Each_location_only_gets_its_own_obstacles()
        {
            var river = River();
            var found = river.SelectMany(r => r).Distinct().ToList();
            foreach (var type in new[] { LevelFieldType.Crocodile, LevelFieldType.ForestIsland, LevelFieldType.IceFloater, LevelFieldType.SideIce,
                LevelFieldType.BigBridgeFull, LevelFieldType.Scree, LevelFieldType.WoodsVertical1x1, LevelFieldType.CoastTree_2x1, LevelFieldType.Riff_2x2 })
                Assert.Contains(type, found);

            // Starts after the 32 opening rows, which ClusterStart does not cover.
            for (var row = 32; row < Long; row++)
            {
                var start = ClusterStart(row);
                // Obstacles are judged by the location at the first row of their cluster, not at
                // their own row.
                var location = resolver.GetLevelTypeForPositionWithoutTransitions(start);
                foreach (var cell in river[row])
                    switch (cell)
                    {
                        case LevelFieldType.Crocodile:
                            Assert.Equal(LocationType.Desert, location);
                            break;
                        case LevelFieldType.BigBridgeFull:
                            Assert.Equal(LocationType.Rocks, location);
                            break;
                        case LevelFieldType.Scree:
                        case LevelFieldType.Riff_2x2:
                            Assert.Contains(location, new[] { LocationType.Rocks, LocationType.Desert });
                            break;
                        case LevelFieldType.ForestIsland:
                        case LevelFieldType.CoastTree_2x1:
                        case LevelFieldType.WoodsVertical1x1:
                        case LevelFieldType.WoodsHorisontal1x1:
                        case LevelFieldType.WoodsHorisontal2x6:
                            Assert.Equal(LocationType.Forest, location);
                            break;
                        case LevelFieldType.IceFloater:
                            // Ice floaters are checked against the location 110 rows before their
                            // cluster starts, not the location at the cluster itself.
                            Assert.Equal(LocationType.Winter, resolver.GetLevelTypeForPositionWithoutTransitions(start - 110));
                            break;
                        case LevelFieldType.SideIce:
                            Assert.Equal(6, resolver.GetLevelTypeForPosition(start - 110));
                            break;
                    }
            }
        }

        [Fact]
        public void The_first_rows_are_a_calm_start_then_two_rows_of_reefs_the_first_with_an_empty_centre()
        {
            var river = River();

            // Rows 0 to 14 and 16 to 30 hold only water; rows 15 and 31 are the reef rows.
            Assert.All(Enumerable.Range(0, 15).Concat(Enumerable.Range(16, 15)), i => Assert.All(river[i], c => Assert.Equal(LevelFieldType.Water, c)));
            Assert.Equal(design.RiffNumberInFirstRow, river[15].Count(c => c == LevelFieldType.Riff_1x1));
            // Column 3 is the centre of the 7 cells, and it stays water in the first reef row.
            Assert.Equal(LevelFieldType.Water, river[15][3]);
            Assert.Equal(design.RiffNumberInSecondRow, river[31].Count(c => c == LevelFieldType.Riff_1x1));
        }

        [Fact]
        public void RegenerateWorld_starts_a_new_river()
        {
            var before = River();

            level.RegenerateWorld();
            var after = River();

            // After regeneration, rows are new arrays and the content from row 32 on differs,
            // while the opening rows come out the same.
            Assert.NotSame(before[100], after[100]);
            Assert.NotEqual(before.Skip(32).SelectMany(r => r), after.Skip(32).SelectMany(r => r));
            Assert.Equal(LevelFieldType.Water, after[15][3]);
            Assert.Equal(design.RiffNumberInFirstRow, after[15].Count(c => c == LevelFieldType.Riff_1x1));
        }

        /// <summary>Where the generator's cluster holding the row starts: after the 32 first rows, each is DistanceBetweenClusters empty rows, then RowsInCluster rows.</summary>
        private int ClusterStart(int row)
        {
            // Worked example, if the gap is 10 rows and a cluster is 5: the period is 15. Row 45
            // lies at offset 13, and 13 − 10 = 3, giving 45 − 3 = 42, the cluster's first row. Row
            // 50 lies at offset 3, inside the gap, giving 50 + 7 = 57, the start of the next
            // cluster. Gap rows are water, so the switch never judges them.
            var period = design.DistanceBetweenClusters + design.RowsInCluster;
            return row - ((row - 32) % period - design.DistanceBetweenClusters);
        }
    }
}

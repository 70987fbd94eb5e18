/*
 * Builds the river level row by row into a shared list of 7-cell rows. The constructor seeds an
 * opening stretch, and GenerateToIndex then appends a gap of empty rows followed by a generated
 * cluster until the requested index exists. Each cluster is laid out in a flat cell list, with a
 * free-cell list and an obstacle-cell budget as shared working state. A fixed sequence of
 * placement methods writes one anchor cell per object and claims whole columns; each method is
 * gated on the location type at the cluster's row, its own spawn chance and the remaining budget.
 * Adjacent single riffs are then merged, and the flat list is sliced back into rows.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Rafting3d.Scripts.Models.GameDesignData;
using UnityEngine;

namespace Assets.Rafting3d.Scripts.Models.GameLevelModel
{

	internal sealed class LevelGenerator : ILevelGenerator
	{
		/// <summary>
		/// Cells per row; cell index i in a cluster lies in row i / 7, column i % 7.
		/// </summary>
		private const int rowLength = 7;
		/// <summary>
		/// Rows subtracted from the cluster's start row before the ice placements look up their
		/// location.
		/// </summary>
		private const int IceSpawnPadding = 110;

		/// <summary>
		/// Row index of the last forest island; starting at int.MinValue lets the first island pass
		/// every distance check.
		/// </summary>
		private int LastIslandGeneratedPos = int.MinValue;

		private int minBonusCellsInCluster;
		private int maxBonusCellsInCluster;

		private int rowsInCluster;

		/// <summary>
		/// Caller-owned row list that this generator only appends to.
		/// </summary>
		private readonly IList<LevelFieldType[]> ListToFill;
		private readonly IDesignDataModel designData;
		private readonly ILevelTypeResolver levelTypeResolver;


		/// <summary>
		/// Working cells of the cluster being built, rowsInCluster * 7 long; an object occupies a
		/// single anchor cell holding its type, and other cells keep their default value.
		/// </summary>
		private List<LevelFieldType> list;
		/// <summary>
		/// Cell indices still open; placements remove whole columns from it, so a cell-picking
		/// helper never returns a column already used in this cluster.
		/// </summary>
		private List<int> freeSpaces;

		/// <summary>
		/// Remaining obstacle budget for the cluster; large objects set it to zero to end obstacle
		/// placement, and smaller ones subtract the cells they cover.
		/// </summary>
		private int obstacleCellsToFillLeft;

		/// <summary>
		/// Keeps a reference to the caller's list and fills its first 32 rows immediately;
		/// rowsInCluster is read only here, so later design-data changes to it do not apply.
		/// </summary>
		public LevelGenerator(IList<LevelFieldType[]> list, IDesignDataModel data, ILevelTypeResolver levelTypeResolver)
		{
			ListToFill = list;
			designData = data;
			this.levelTypeResolver = levelTypeResolver;
			rowsInCluster = data.Data.obstacleDesignData.RowsInCluster;

			GenerateFirstRaws();
		}

		/// <summary>
		/// Appends gap-plus-cluster blocks until index is a valid row, so the list can grow past
		/// index by part of a block; an index already present does nothing.
		/// </summary>
		public void GenerateToIndex(int index)
		{
			if (index >= ListToFill.Count)
			{
				while (index >= ListToFill.Count)
				{
					// After these gap rows, ListToFill.Count is the row where the cluster starts,
					// which is the position every placement method uses for its location lookup.
					for (var i = 0; i < designData.Data.obstacleDesignData.DistanceBetweenClusters; i++)
					{
						ListToFill.Add(new LevelFieldType[rowLength]);

					}
					var generatedCluster = GenerateNewCluster();

					foreach (var row in generatedCluster)
					{
						ListToFill.Add(row);
					}

				}
			}
		}

		/// <summary>
		/// Order matters: the large objects run first because they zero the budget or clear the
		/// free cells, which blocks the later methods; bonuses run before the riffs and bridges and
		/// spend no budget.
		/// </summary>
		IList<LevelFieldType[]> GenerateNewCluster()
		{
			list = new List<LevelFieldType>();
			freeSpaces = new List<int>();
			for (var i = 0; i < rowsInCluster * rowLength; i++)
			{
				list.Add(0);
				freeSpaces.Add(i);
			}

			// Random.Range with int arguments excludes the upper bound, hence the + 1 for an
			// inclusive min..max budget.
			obstacleCellsToFillLeft = Random.Range(designData.Data.obstacleDesignData.MinObstacleCellsInCluster, designData.Data.obstacleDesignData.MaxObstacleCellsInCluster + 1);


			GenerateForestIsland();

			GenerateCrocodiles();

			GenerateBigBridge();

			GenerateIceFloaters();

			GenerateSideIce();


			GenerateForestCoastWood();
			GenerateWoods_2x6_Horisontal();
			GenerateScree();

			GenerateBonuses();


			GenerateRiff_2x2();

			GenerateBridge_2x1();

			GenerateRiff_2x1();


			// Up to five passes of single-cell fillers, stopping once the budget is spent; forest
			// riffs do not spend it, so only the pass count bounds them.
			for (var i = 0; i < 5; i++)
			{
				if (obstacleCellsToFillLeft <= 0)
					break;
				GenerateRiff_1x1();
				GenerateWood_1x1_Vertical();
				GenerateWood_1x1_Horisontal();
			}

			ConvertRiffs();

			var newClusterList = new List<LevelFieldType[]>();


			for (var i = 0; i < rowsInCluster; i++)
			{
				// Slices row i back out of the flat list, cells 7 * i through 7 * i + 6.
				var fullRow = list.GetRange(rowLength * i, rowLength);

				newClusterList.Add(fullRow.ToArray());

			}

			return newClusterList;
		}


		/// <summary>
		/// Claims the column of index across every cluster row; e.g. with 3 rows, index 10 is
		/// column 3 and removes 3, 10 and 17. Removing an index already gone does nothing.
		/// </summary>
		void RemoveColumnFromFreeSpaces(int index)
		{
			var col = index % rowLength;
			for (var i = 0; i < rowsInCluster; i++)
				freeSpaces.Remove(col + i * rowLength);

		}

		/// <summary>
		/// In rocky stretches, may fill the cluster with one big bridge anchored at cell 0. It
		/// spawns only when a 0..1 roll is at or below the chance, and it spends the whole budget
		/// and clears every free cell, so nothing else, bonuses included, is placed.
		/// </summary>
		void GenerateBigBridge()
		{
			var lvlType = levelTypeResolver.GetLevelTypeForPositionWithoutTransitions(ListToFill.Count);

			if (lvlType != LocationType.Rocks)
				return;

			//checking for big bridges inside the 3 latest clusters
			//if one is present - do nothing
			if (designData.Data.obstacleDesignData.DistanceBetweenClusters + 3 < ListToFill.Count)
				for (var i = 0; i < 3; i++)
				{
					// Count - 1 - DistanceBetweenClusters steps back over the gap rows just
					// appended, so i = 0..2 reads the last three rows before that gap; e.g. gap 4
					// and Count 40 read rows 35, 34 and 33. The guard above keeps these indices
					// non-negative.
					var latestRows = ListToFill[ListToFill.Count - 1 - designData.Data.obstacleDesignData.DistanceBetweenClusters - i];
					if (latestRows.Any(x => x == LevelFieldType.BigBridgeFull))
						return;

				}

			//check for probability
			if (Random.Range(0, 1.0f) > designData.Data.obstacleDesignData.BigBridgeSpawnChanceInCluster)
				return;

			if (obstacleCellsToFillLeft < 3)
				return;

			list[0] = LevelFieldType.BigBridgeFull;
			obstacleCellsToFillLeft = 0;
			freeSpaces.Clear();

		}

		/// <summary>
		/// Desert counterpart of GenerateBigBridge with the same three-row look-back but no budget
		/// check; it places a crocodile and clears the cluster.
		/// </summary>
		void GenerateCrocodiles()
		{
			var lvlType = levelTypeResolver.GetLevelTypeForPositionWithoutTransitions(ListToFill.Count);

			if (lvlType != LocationType.Desert)
				return;

			//checking for crocodiles inside the 3 latest clusters
			//if one is present - do nothing
			if (designData.Data.obstacleDesignData.DistanceBetweenClusters + 3 < ListToFill.Count)
				for (var i = 0; i < 3; i++)
				{
					var latestRows = ListToFill[ListToFill.Count - 1 - designData.Data.obstacleDesignData.DistanceBetweenClusters - i];
					if (latestRows.Any(x => x == LevelFieldType.Crocodile))
						return;

				}

			//check for probability
			if (Random.Range(0, 1.0f) > designData.Data.obstacleDesignData.CrocodileSpawnChanceInCluster)
				return;

			// Random.Range(0, 2) returns 0 or 1, so the left edge (cell 0) and the right edge
			// (cell 6) of the first row are equally likely.
			list[Random.Range(0, 2) > 0 ? 0 : 6] = LevelFieldType.Crocodile;
			obstacleCellsToFillLeft = 0;
			freeSpaces.Clear();

		}

		/// <summary>
		/// Rocks or desert; uses the same look-back, chance rule and minimum budget of 3 as the big
		/// bridge, anchored at cell 0, and runs after the ice and forest placements, so it fires
		/// only if they left at least 3 budget.
		/// </summary>
		void GenerateScree()
		{
			var lvlType = levelTypeResolver.GetLevelTypeForPositionWithoutTransitions(ListToFill.Count);

			if (lvlType != LocationType.Rocks && lvlType != LocationType.Desert)
				return;

			//checking for screes inside the 3 latest clusters
			//if one is present - do nothing
			if (designData.Data.obstacleDesignData.DistanceBetweenClusters + 3 < ListToFill.Count)
				for (var i = 0; i < 3; i++)
				{
					var latestRows = ListToFill[ListToFill.Count - 1 - designData.Data.obstacleDesignData.DistanceBetweenClusters - i];
					if (latestRows.Any(x => x == LevelFieldType.Scree))
						return;

				}

			//check for probability
			if (Random.Range(0, 1.0f) > designData.Data.obstacleDesignData.ScreeSpawnChanceInCluster)
				return;

			if (obstacleCellsToFillLeft < 3)
				return;

			list[0] = LevelFieldType.Scree;
			obstacleCellsToFillLeft = 0;
			freeSpaces.Clear();

		}

		/// <summary>
		/// Rocks or desert: places one 2x2 riff when at least 4 budget cells remain, claiming the
		/// anchor's column and the column to its right.
		/// </summary>
		void GenerateRiff_2x2()
		{
			var lvlType = levelTypeResolver.GetLevelTypeForPositionWithoutTransitions(ListToFill.Count);

			if (lvlType != LocationType.Rocks && lvlType != LocationType.Desert)
				return;


			//check for probability
			if (Random.Range(0, 1.0f) > designData.Data.obstacleDesignData.Riff2x2SpawnChanceInCluster)
				return;

			if (obstacleCellsToFillLeft < 4)
				return;

			var cell = GetCellForRiff_2x2();

			if (cell == -1)
				return;

			list[cell] = LevelFieldType.Riff_2x2;
			RemoveColumnFromFreeSpaces(cell);
			RemoveColumnFromFreeSpaces(cell + 1);

			obstacleCellsToFillLeft -= 4;

		}

		/// <summary>
		/// Candidates are free cells outside the last column whose right, lower and lower-right
		/// neighbours are all free; a lower neighbour past the cluster is never in freeSpaces, so
		/// last-row cells drop out. Returns a uniformly random candidate, or -1 when none exists.
		/// </summary>
		int GetCellForRiff_2x2()
		{
			var shuffledSpaces = new List<int>();
			for (var i = 0; i < freeSpaces.Count; i++)
			{
				var val = freeSpaces[i];
				if (val % rowLength != 6 && val < rowsInCluster * 6
				    && freeSpaces.Contains(val + 1) && freeSpaces.Contains(val + rowLength)
				    && freeSpaces.Contains(val + rowLength + 1))
				{
					shuffledSpaces.Add(val);
				}
			}


			if (shuffledSpaces.Count == 0)
				return -1;

			return shuffledSpaces[Random.Range(0, shuffledSpaces.Count)];
		}

		/// <summary>
		/// Like GenerateRiff_2x2 with a 2x1 footprint and a cost of 2; a placement at a bank is
		/// later turned into a bridge by ConvertRiffs.
		/// </summary>
		void GenerateRiff_2x1()
		{
			var lvlType = levelTypeResolver.GetLevelTypeForPositionWithoutTransitions(ListToFill.Count);

			if (lvlType != LocationType.Rocks && lvlType != LocationType.Desert)
				return;


			//check for probability
			if (Random.Range(0, 1.0f) > designData.Data.obstacleDesignData.Riff2x1SpawnChanceInCluster)
				return;

			if (obstacleCellsToFillLeft < 2)
				return;

			var cell = GetCellForRiff_2x1();

			if (cell == -1)
				return;

			list[cell] = LevelFieldType.Riff_2x1;
			RemoveColumnFromFreeSpaces(cell);
			RemoveColumnFromFreeSpaces(cell + 1);

			obstacleCellsToFillLeft -= 2;

		}

		/// <summary>
		/// Free cells not in column 6 whose right neighbour is free; e.g. 13 is column 6 and is
		/// skipped. Returns a random candidate or -1.
		/// </summary>
		int GetCellForRiff_2x1()
		{
			var shuffledSpaces = new List<int>();
			for (var i = 0; i < freeSpaces.Count; i++)
			{
				var val = freeSpaces[i];
				if (val % rowLength != 6 && freeSpaces.Contains(val + 1))
				{
					shuffledSpaces.Add(val);
				}
			}


			if (shuffledSpaces.Count == 0)
				return -1;

			return shuffledSpaces[Random.Range(0, shuffledSpaces.Count)];
		}

		/// <summary>
		/// Checks the location 110 rows behind the cluster start and, in winter, drops a floater
		/// into the centre column without consulting freeSpaces; it costs 2 budget but claims only
		/// its own column.
		/// </summary>
		void GenerateIceFloaters()
		{
			var lvlType = levelTypeResolver.GetLevelTypeForPositionWithoutTransitions(ListToFill.Count - IceSpawnPadding);

			if (lvlType != LocationType.Winter)
				return;

			if (Random.Range(0, 1.0f) > designData.Data.obstacleDesignData.IceFloaterSpawnChanceInCluster)
				return;

			if (obstacleCellsToFillLeft < 2)
				return;

			// Cells 3, 11 and 19 are column 3 of rows 0, 1 and 2.
			var columns = new[] {3, 11, 19};

			var col = columns[Random.Range(0, columns.Length)];

			list[col] = LevelFieldType.IceFloater;

			RemoveColumnFromFreeSpaces(col);

			obstacleCellsToFillLeft -= 2;

		}

		/// <summary>
		/// Forest only: puts an island in the centre of the first row and zeroes the budget, but
		/// leaves freeSpaces intact so bonuses can still appear.
		/// </summary>
		void GenerateForestIsland()
		{
			// Requires at least twice IslandBeforeNoSpawnBorder rows since the last island; e.g.
			// border 20 and a last island at row 100 block every cluster starting before row 140.
			if (LastIslandGeneratedPos > ListToFill.Count - designData.Data.obstacleDesignData.IslandBeforeNoSpawnBorder * 2f)
				return;

			var lvlType = levelTypeResolver.GetLevelTypeForPositionWithoutTransitions(ListToFill.Count);

			if (lvlType != LocationType.Forest)
				return;

			if (obstacleCellsToFillLeft < 3)
				return;

			if (Random.Range(0, 1.0f) > designData.Data.obstacleDesignData.IslandSpawnChanceInCluster)
				return;

			list[3] = LevelFieldType.ForestIsland;

			obstacleCellsToFillLeft = 0;

			// Recorded so later clusters keep islands and near-island objects apart.
			LastIslandGeneratedPos = ListToFill.Count;
		}

		/// <summary>
		/// Forest two-cell tree at a bank, skipped while the last island lies inside the window
		/// checked below; it rolls against Riff2x1SpawnChanceInCluster.
		/// </summary>
		void GenerateForestCoastWood()
		{
			var lvlType = levelTypeResolver.GetLevelTypeForPositionWithoutTransitions(ListToFill.Count);

			if (lvlType != LocationType.Forest)
				return;

			// Skips when the last island row is strictly between Count - border - length and Count
			// - border + 2 * length; e.g. border 20, length 10 and Count 100 block islands at rows
			// 71 through 99.
			if (LastIslandGeneratedPos > ListToFill.Count - designData.Data.obstacleDesignData.IslandBeforeNoSpawnBorder - designData.Data.obstacleDesignData.IslandLenght
			    && LastIslandGeneratedPos < ListToFill.Count - designData.Data.obstacleDesignData.IslandBeforeNoSpawnBorder + designData.Data.obstacleDesignData.IslandLenght * 2f)
				return;

			//check for probability
			if (Random.Range(0, 1.0f) > designData.Data.obstacleDesignData.Riff2x1SpawnChanceInCluster)
				return;

			if (obstacleCellsToFillLeft < 2)
				return;

			var cell = GetCellForBridge_2x1();

			if (cell == -1)
				return;

			list[cell] = LevelFieldType.CoastTree_2x1;
			RemoveColumnFromFreeSpaces(cell);
			RemoveColumnFromFreeSpaces(cell + 1);

			obstacleCellsToFillLeft -= 2;
		}

		/// <summary>
		/// Bank ice piece costing 2, gated on the transition-aware region index 110 rows back being
		/// 6 rather than on a LocationType.
		/// </summary>
		void GenerateSideIce()
		{
			var lvlType = levelTypeResolver.GetLevelTypeForPosition(ListToFill.Count - IceSpawnPadding);

			if (lvlType != 6)
				return;

			//check for probability
			if (Random.Range(0, 1.0f) > designData.Data.obstacleDesignData.SideIceSpawnChanceInCluster)
				return;

			if (obstacleCellsToFillLeft < 2)
				return;

			var cell = GetCellForBridge_2x1();

			if (cell == -1)
				return;

			list[cell] = LevelFieldType.SideIce;
			RemoveColumnFromFreeSpaces(cell);
			RemoveColumnFromFreeSpaces(cell + 1);

			obstacleCellsToFillLeft -= 2;
		}

		/// <summary>
		/// Forest bridge at a bank, using the same island window as GenerateForestCoastWood and its
		/// own spawn chance.
		/// </summary>
		void GenerateBridge_2x1()
		{
			var lvlType = levelTypeResolver.GetLevelTypeForPositionWithoutTransitions(ListToFill.Count);

			if (lvlType != LocationType.Forest)
				return;

			if (LastIslandGeneratedPos > ListToFill.Count - designData.Data.obstacleDesignData.IslandBeforeNoSpawnBorder - designData.Data.obstacleDesignData.IslandLenght
			    && LastIslandGeneratedPos < ListToFill.Count - designData.Data.obstacleDesignData.IslandBeforeNoSpawnBorder + designData.Data.obstacleDesignData.IslandLenght * 2f)
				return;

			//check for probability
			if (Random.Range(0, 1.0f) > designData.Data.obstacleDesignData.Bridge2x1SpawnChanceInCluster)
				return;

			if (obstacleCellsToFillLeft < 2)
				return;

			var cell = GetCellForBridge_2x1();

			if (cell == -1)
				return;

			list[cell] = LevelFieldType.Bridge_2x1;
			RemoveColumnFromFreeSpaces(cell);
			RemoveColumnFromFreeSpaces(cell + 1);

			obstacleCellsToFillLeft -= 2;
		}

		/// <summary>
		/// Only columns 0 and 5 qualify, each with its next cell free, so the two-cell piece
		/// touches the left bank (columns 0-1) or the right bank (columns 5-6).
		/// </summary>
		int GetCellForBridge_2x1()
		{
			var shuffledSpaces = new List<int>();
			for (var i = 0; i < freeSpaces.Count; i++)
			{
				var val = freeSpaces[i];
				if (val % rowLength == 0 || val % rowLength == 5)
				{
					if (freeSpaces.Contains(val + 1))
						shuffledSpaces.Add(val);
				}
			}


			if (shuffledSpaces.Count == 0)
				return -1;

			return shuffledSpaces[Random.Range(0, shuffledSpaces.Count)];
		}

		/// <summary>
		/// In rocks or desert it needs and spends one budget cell and may use any free cell; in
		/// forest it rolls a chance, keeps to columns 1-5 and spends no budget. Other locations get
		/// nothing.
		/// </summary>
		void GenerateRiff_1x1()
		{
			var lvlType = levelTypeResolver.GetLevelTypeForPositionWithoutTransitions(ListToFill.Count);

			if (lvlType == LocationType.Rocks || lvlType == LocationType.Desert)
			{

				if (obstacleCellsToFillLeft < 1)
					return;

				var cell = GetCellForRiff_1x1();

				if (cell == -1)
					return;

				list[cell] = LevelFieldType.Riff_1x1;

				RemoveColumnFromFreeSpaces(cell);

				obstacleCellsToFillLeft--;

			}
			else if (lvlType == LocationType.Forest)
			{
				if (Random.Range(0, 1.0f) > designData.Data.obstacleDesignData.Riff1x1SpawnChanceInForestCluster)
					return;

				var cell = GetCellForRiffWithoutSides_1x1();

				if (cell == -1)
					return;

				list[cell] = LevelFieldType.Riff_1x1;

				RemoveColumnFromFreeSpaces(cell);

			}


		}

		/// <summary>
		/// Every free cell is a candidate; returns a uniformly random one, or -1 when the cluster
		/// has none left.
		/// </summary>
		int GetCellForRiff_1x1()
		{
			var shuffledSpaces = new List<int>();
			for (var i = 0; i < freeSpaces.Count; i++)
			{
				var val = freeSpaces[i];
				shuffledSpaces.Add(val);
			}


			if (shuffledSpaces.Count == 0)
				return -1;
			return shuffledSpaces[Random.Range(0, shuffledSpaces.Count)];
		}

		/// <summary>
		/// Excludes the bank columns 0 and 6.
		/// </summary>
		int GetCellForRiffWithoutSides_1x1()
		{
			var shuffledSpaces = new List<int>();
			for (var i = 0; i < freeSpaces.Count; i++)
			{
				var val = freeSpaces[i];
				if (val % rowLength != 0 &&
				    val % rowLength != 6)
					shuffledSpaces.Add(val);
			}


			if (shuffledSpaces.Count == 0)
				return -1;
			return shuffledSpaces[Random.Range(0, shuffledSpaces.Count)];
		}



		/// <summary>
		/// Forest single log costing one budget cell, blocked while the last island is too recent.
		/// </summary>
		void GenerateWood_1x1_Vertical()
		{
			var lvlType = levelTypeResolver.GetLevelTypeForPositionWithoutTransitions(ListToFill.Count);

			if (lvlType != LocationType.Forest)
				return;

			if (obstacleCellsToFillLeft < 1)
				return;

			if (Random.Range(0, 1.0f) > designData.Data.obstacleDesignData.Wood1x1VerticalSpawnChanceInCluster)
				return;

			// E.g. border 20, length 10 and Count 100: an island after row 70 blocks the log.
			if (LastIslandGeneratedPos > ListToFill.Count - designData.Data.obstacleDesignData.IslandBeforeNoSpawnBorder - designData.Data.obstacleDesignData.IslandLenght)
				return;

			var cell = GetCellForRiff_1x1();

			if (cell == -1)
				return;
			list[cell] = LevelFieldType.WoodsVertical1x1;

			RemoveColumnFromFreeSpaces(cell);

			obstacleCellsToFillLeft--;

		}

		/// <summary>
		/// Horizontal variant of GenerateWood_1x1_Vertical with the same island, budget and chance
		/// gates, checked in a different order.
		/// </summary>
		void GenerateWood_1x1_Horisontal()
		{
			var lvlType = levelTypeResolver.GetLevelTypeForPositionWithoutTransitions(ListToFill.Count);

			if (lvlType != LocationType.Forest)
				return;

			if (LastIslandGeneratedPos > ListToFill.Count - designData.Data.obstacleDesignData.IslandBeforeNoSpawnBorder - designData.Data.obstacleDesignData.IslandLenght)
				return;

			if (obstacleCellsToFillLeft < 1)
				return;

			if (Random.Range(0, 1.0f) > designData.Data.obstacleDesignData.Wood1x1HorisontalSpawnChanceInCluster)
				return;

			var cell = GetCellForRiff_1x1();

			if (cell == -1)
				return;

			list[cell] = LevelFieldType.WoodsHorisontal1x1;

			RemoveColumnFromFreeSpaces(cell);

			obstacleCellsToFillLeft--;

		}


		/// <summary>
		/// Forest wide log on columns col and col + 1 of the first row; it ends obstacle placement
		/// by zeroing the budget but keeps the other free columns for bonuses.
		/// </summary>
		void GenerateWoods_2x6_Horisontal()
		{
			var lvlType = levelTypeResolver.GetLevelTypeForPositionWithoutTransitions(ListToFill.Count);

			if (lvlType != LocationType.Forest)
				return;

			if (LastIslandGeneratedPos > ListToFill.Count - designData.Data.obstacleDesignData.IslandBeforeNoSpawnBorder - designData.Data.obstacleDesignData.IslandLenght)
				return;

			if (obstacleCellsToFillLeft < 1)
				return;

			if (Random.Range(0, 1.0f) > designData.Data.obstacleDesignData.Wood2x6HorisontalSpawnChanceInCluster)
				return;

			// Integer Random.Range excludes 5, so col is 1 to 4 and the log never starts on column
			// 0; this placement does not consult freeSpaces.
			var col = Random.Range(1, rowLength - 2);
			list[col] = LevelFieldType.WoodsHorisontal2x6;

			RemoveColumnFromFreeSpaces(col);
			RemoveColumnFromFreeSpaces(col + 1);

			obstacleCellsToFillLeft = 0;
		}

		/// <summary>
		/// Makes a random number of tries in the inclusive Min..MaxBonusCellsInCluster range. Each
		/// try is rolled against BonusSpawnChance, takes a random free cell, claims its column and
		/// spends no obstacle budget; placement stops once no free cell remains.
		/// </summary>
		void GenerateBonuses()
		{

			if (freeSpaces.Count == 0)
				return;

			var bonusCells = Random.Range(designData.Data.bonusDesignData.MinBonusCellsInCluster, designData.Data.bonusDesignData.MaxBonusCellsInCluster + 1);

			for (var i = 0; i < bonusCells; i++)
			{
				////check for probability
				if (Random.Range(0, 1.0f) > designData.Data.bonusDesignData.BonusSpawnChance)
					continue;

				var cell = GetCellForBonuse();

				if (cell == -1)
					return;

				list[cell] = LevelFieldType.Bonus_1x1;

				RemoveColumnFromFreeSpaces(cell);

			}
		}

		/// <summary>
		/// Same pick as GetCellForRiff_1x1: any free cell, or -1.
		/// </summary>
		int GetCellForBonuse()
		{
			var shuffledSpaces = new List<int>();
			for (var i = 0; i < freeSpaces.Count; i++)
			{
				var val = freeSpaces[i];
				shuffledSpaces.Add(val);
			}


			if (shuffledSpaces.Count == 0)
				return -1;

			return shuffledSpaces[Random.Range(0, shuffledSpaces.Count)];
		}

		/// <summary>
		/// Runs on the finished cluster. In each row, scanning left to right, two adjacent single
		/// riffs become a 2x1 riff anchored on the left, with water in the right cell; the scan
		/// then meets that water, so a run of three yields 2x1, water, 1x1.
		/// </summary>
		void ConvertRiffs()
		{
			for (var i = 0; i < rowsInCluster; i++)
			{
				for (var j = i * rowLength; j < (i + 1) * rowLength - 1; j++)
				{
					if (list[j] == LevelFieldType.Riff_1x1
					    && list[j + 1] == LevelFieldType.Riff_1x1)
					{
						list[j] = LevelFieldType.Riff_2x1;
						list[j + 1] = LevelFieldType.Water;
					}
				}

				//a 2x1 riff at either edge of the row becomes a 2x1 bridge
				var firstIndex = i * rowLength;

				if (list[firstIndex] == LevelFieldType.Riff_2x1)
					list[firstIndex] = LevelFieldType.Bridge_2x1;

				// Row start + 5 is the column-5 anchor of a piece spanning the right bank; e.g.
				// row 1 gives 12.
				var lastIndex = (i + 1) * rowLength - 2;

				if (list[lastIndex] == LevelFieldType.Riff_2x1)
					list[lastIndex] = LevelFieldType.Bridge_2x1;
			}


		}

		#region Starting

		/// <summary>
		/// Opening stretch of 32 rows: 15 empty rows, a riff row with the centre column kept clear,
		/// 15 empty rows and a second riff row, so later blocks start at row 32.
		/// </summary>
		void GenerateFirstRaws()
		{
			for (var i = 0; i < 15; i++)
			{
				// A new array holds the enum's default value in all seven cells.
				ListToFill.Add(new LevelFieldType[rowLength]);

			}

			//obstacle
			ListToFill.Add(RandomizeFirstRaw(designData.Data.obstacleDesignData.RiffNumberInFirstRow, true));

			for (var i = 0; i < 15; i++)
			{
				ListToFill.Add(new LevelFieldType[rowLength]);
			}

			ListToFill.Add(RandomizeFirstRaw(designData.Data.obstacleDesignData.RiffNumberInSecondRow));
		}

		/// <summary>
		/// Places obsCount single riffs in distinct random columns, retrying columns already taken;
		/// emptyCenter pre-reserves column 3 (7 / 2). obsCount must not exceed the free columns, 7
		/// or 6 with the centre reserved, or the retry loop never ends.
		/// </summary>
		LevelFieldType[] RandomizeFirstRaw(int obsCount, bool emptyCenter = false)
		{
			var row = new LevelFieldType[rowLength];
			var cols = new List<int>(); //numbers of cols already generated
			if (emptyCenter)
				cols.Add(rowLength/2);

			for (var i = 0; i < obsCount; i++)
			{
				while (true)
				{
					var col = Random.Range(0, rowLength);

					if (cols.Contains(col))
						continue;
					row[col] = LevelFieldType.Riff_1x1;
					cols.Add(col);
					break;
				}
			}
			return row;
		}


		#endregion
	}
}

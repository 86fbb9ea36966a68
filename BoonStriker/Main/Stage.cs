/*
 * Builds a level from a list of tile layers. The two background layers are merged into one
 * drawable tile, and the collision layer becomes the terrain collision and an invincible damage
 * region. The area layer is scanned for start points, falling-ceiling shutters and numbered areas.
 * Shutters become separate scene objects kept in VerticalShutters, and each area value's cells are
 * reduced to a pixel bounding rectangle in AreaMap. After construction the object only draws the
 * merged background each frame.
 */
using System;
using System.Collections.Generic;

using BoonStriker.Common;
using Symedor.GameEngine.DxLib.Graphics;
using Symedor.GameEngine.Graphics;
using Symedor.GameEngine.Geometry;
using Symedor.GameEngine.Region;
using Symedor.GameEngine.SimpleAction;

namespace BoonStriker.Main
{
	public class Stage : MainSceneObjectBase
	{
		/// <summary>
		/// Running bounds in cell units for one area value; the extreme initial values are replaced
		/// by the first cell seen.
		/// </summary>
		private class Boundary
		{
			public int m_minX = int.MaxValue;
			public int m_maxX = int.MinValue;
			public int m_minY = int.MaxValue;
			public int m_maxY = int.MinValue;
		}

		/// <summary>
		/// マップチップに割り当てる番号を定数で扱うためのクラスです。
		/// </summary>
		public static class CellIndex
		{
			// 実際の衝突判定に使うセルです。32種類まで使えます。
			public const int COLLISION_MIN = 0x00;
			public const int COLLISION_MAX = 0x1f;

			/// <summary>
			/// 縦向きの落下式天井です。
			/// </summary>
			public const int VERTICAL_SHUTTER = 0x20;

			// マップを判定するセルです。16種類まで使えます。
			public const int AREA_MIN = 0x40;
			public const int AREA_MAX = 0x4f;
			/// <summary>
			/// The boss area shares the last area value, so the area range scan also picks it up.
			/// </summary>
			public const int BOSS_AREA = CellIndex.AREA_MAX;

			// 特殊なスタート地点です。
			public const int PLAYER_START = 0x60;
			public const int BOSS_START = 0x7f;
		}

		/// <summary>
		/// Indices into the constructor's tile list, so that list needs at least four layers.
		/// </summary>
		private static class Layer
		{
			public const int BACKGROUND2 = 0;
			public const int BACKGROUND = BACKGROUND2 + 1;
			public const int COLLISION = BACKGROUND + 1;
			public const int AREA = COLLISION + 1;
		}

		public ICollection<VerticalShutter> VerticalShutters { get; private set; }

		private readonly TiledDrawable<DxDrawParameter> m_tiledDrawable = new TiledDrawable<DxDrawParameter>();

		public Stage(MainScene scene, IList<ITile<int>> tileList)
			: base(scene)
		{
			#region 需要な情報を取り出しておく

			// The merged tile takes its size from layer 0, and the other layers are read with the
			// same indices.
			SimpleTile<int> tile = new SimpleTile<int>(tileList[0].CellCountX, tileList[0].CellCountY);
			tile.CellSizeX = tileList[0].CellSizeX;
			tile.CellSizeY = tileList[0].CellSizeY;
			foreach (int i in new[] { Layer.BACKGROUND2, Layer.BACKGROUND })
			{
				for (int j = 0; j < tile.CellCountX; j++)
				{
					for (int k = 0; k < tile.CellCountY; k++)
					{
						int value = tileList[i][j, k];
						// 255 marks an empty cell, so the second background layer overwrites the
						// first only where it has content.
						if (value != 255)
						{
							tile[j, k] = value;
						}
					}
				}
			}

			m_tiledDrawable.Tile = tile;

			#endregion

			#region マップ当たり判定

			TileRegion tileRegion = new TileRegion();
			tileRegion.Tile = tileList[Layer.COLLISION];
			// The same collision layer serves both as terrain for movement and as an invincible
			// damage target marked Terrain.
			CollisionRegion = tileRegion;
			DamageRegion = new RegionEx<TargetTypes>();
			DamageRegion.TargetType = TargetTypes.Terrain;
			DamageRegion.Region = tileRegion;
			DamageRegion.Invincible = true;

			#endregion

			#region 落下式天井のデータを収集する

			ITile<int> areaTile = tileList[Layer.AREA];

			Dictionary<int, Boundary> areaExtreme = new Dictionary<int,Boundary>();
			VerticalShutters = new List<VerticalShutter>();

			for (int x = 0; x < areaTile.CellCountX; x++)
			{
				for (int y = 0; y < areaTile.CellCountY; y++)
				{
					int cellValue = areaTile[x, y];
					if (cellValue == CellIndex.PLAYER_START)
					{
						// Start points use the centre of their cell. If several cells hold the
						// marker, the last one scanned wins: largest x, then largest y.
						PlayerStartPoint = new Point(areaTile.GetCellX(x) + areaTile.CellSizeX / 2, areaTile.GetCellY(y) + areaTile.CellSizeY / 2);
					}
					else if (cellValue == CellIndex.BOSS_START)
					{
						BossStartPoint = new Point(areaTile.GetCellX(x) + areaTile.CellSizeX / 2, areaTile.GetCellY(y) + areaTile.CellSizeY / 2);
					}
					else if (cellValue == CellIndex.VERTICAL_SHUTTER)
					{
						// 落下式天井。
						// 既に通ったタイルだったらスルー。
						bool skip = false;
						foreach (VerticalShutter v in VerticalShutters)
						{
							// Only the cell's top-left corner is tested against shutters already
							// built, so the remaining cells of an existing block are skipped.
							if (v.BodyRegion.Includes(areaTile.GetCellX(x), areaTile.GetCellY(y)))
							{
								skip = true;
								break;
							}
						}
						if (!skip)
						{
							// 領域の右下を見つける。
							int endX = x;
							int endY = y;
							// The scan runs x outer and y inner, so the first cell met in a
							// rectangular block is its top-left. Width is measured along that row
							// and height down that column, so three 16-pixel cells give a 48-pixel
							// side.
							while (areaTile[endX + 0, y] == cellValue) { endX++; }
							while (areaTile[x, endY + 0] == cellValue) { endY++; }

							VerticalShutter shutter = new VerticalShutter(SceneContext, (endX - x) * areaTile.CellSizeX, (endY - y) * areaTile.CellSizeY);
							shutter.X = areaTile.GetCellX(x);
							shutter.Y = areaTile.GetCellY(y);

							VerticalShutters.Add(shutter);
							scene.SceneObjects.Add(shutter);
						}
					}
					else if (CellIndex.AREA_MIN <= cellValue && cellValue <= CellIndex.AREA_MAX)
					{
						Boundary boundary;
						if (!areaExtreme.ContainsKey(cellValue))
						{
							boundary = new Boundary();
							areaExtreme[cellValue] = boundary;
						}
						else
						{
							boundary = areaExtreme[cellValue];
						}

						boundary.m_minX = Math.Min(boundary.m_minX, x);
						boundary.m_maxX = Math.Max(boundary.m_maxX, x);
						boundary.m_minY = Math.Min(boundary.m_minY, y);
						boundary.m_maxY = Math.Max(boundary.m_maxY, y);
					}
				}
			}

			// マップの大きさを計算する
			AreaMap = new Dictionary<int, RectangleRegion>();
			foreach (KeyValuePair<int, Boundary> pair in areaExtreme)
			{
				// Cell bounds become a pixel rectangle: min 2 and max 5 with 16-pixel cells give x
				// 32 and width 64. A non-rectangular area gets its bounding box.
				AreaMap[pair.Key] = new RectangleRegion(
					pair.Value.m_minX * areaTile.CellSizeX,
					pair.Value.m_minY * areaTile.CellSizeY,
					(pair.Value.m_maxX - pair.Value.m_minX + 1) * areaTile.CellSizeX,
					(pair.Value.m_maxY - pair.Value.m_minY + 1) * areaTile.CellSizeY);
			}

			#endregion
		}

		public IDictionary<int, RectangleRegion> AreaMap { get; private set; }
		public Point PlayerStartPoint { get; private set; }
		public Point BossStartPoint { get; private set; }

		public IList<IDrawable<DxDrawParameter>> DrawableList
		{
			get
			{
				return m_tiledDrawable.DrawableList;
			}
			set
			{
				m_tiledDrawable.DrawableList = value;
			}
		}

		public RectangleRegion FrameRegion
		{
			get
			{
				return m_tiledDrawable.ClipRegion;
			}
			set
			{
				m_tiledDrawable.ClipRegion = value;
			}
		}

		#region impl

		// このステージオブジェクト自体は描画するだけ
		protected override IEnumerator<object> GetEnumerator()
		{
			while (true)
			{
				AddDrawable(m_tiledDrawable, SceneBase.ZOrder.BACKGROUND);
				yield return null;
			}
		}

		#endregion
	}
}

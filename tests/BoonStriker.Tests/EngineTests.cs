/*
 * Exercises the engine layer without the game on top of it: FMF tile parsing, collision between
 * rectangle, segment, tile, reverse and combined regions, z-ordered drawing, per-frame key state,
 * cursor-driven menu selection, attribute-driven loading of FMF files into fields, and cutting an
 * image sheet into cells. Fmf builds FMF byte images in memory, and both the loader test and the
 * field-loader test read them. TempFolder gives each file-writing test its own empty directory.
 * The input tests set key and mouse state through DX calls and then Step the manager, so each
 * assertion sees exactly one frame. The tests share that process-wide DX input state, so the
 * assembly attribute turns off parallel runs to keep one test's keys and mouse from leaking into
 * another.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using DxLibDLL;
using Symedor.GameEngine.DxLib.Graphics;
using Symedor.GameEngine.DxLib.Input;
using Symedor.GameEngine.Geometry;
using Symedor.GameEngine.Graphics;
using Symedor.GameEngine.Region;
using Symedor.GameEngine.Util;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BoonStriker.Tests
{
    public class EngineTests
    {
        /// <summary>
        /// The header is the 4-byte signature, an Int32 body size of sizeX*sizeY*layer count, Int32
        /// width and height, and then four bytes: 16, 16, the layer count and the bit depth. The
        /// layers follow back to back. For example, Fmf(3, 2, 8, two 6-byte layers) writes a size
        /// of 12. Nothing checks the layer lengths, so callers must pass sizeX*sizeY bytes per
        /// layer for an 8-bit file.
        /// </summary>
        internal static byte[] Fmf(int sizeX, int sizeY, int bits, params byte[][] layers)
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            writer.Write(new[] { (byte)'F', (byte)'M', (byte)'F', (byte)'_' });
            writer.Write(sizeX * sizeY * layers.Length);
            writer.Write(sizeX);
            writer.Write(sizeY);
            // The two 16s come back as the tiles' cell size, which is why CellSizeY is 16 below.
            writer.Write(new byte[] { 16, 16, (byte)layers.Length, (byte)bits });
            foreach (var layer in layers) writer.Write(layer);
            return stream.ToArray();
        }

        private static string TempFolder()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(path);
            return path;
        }

        [Fact]
        public void FmfLoaderReadsLayersRowByRowAndRejectsBadFiles()
        {
            // Each layer is stored row by row and indexed [x, y]. With a width of 3, bytes 1..6
            // become row 0 = 1,2,3 and row 1 = 4,5,6. So [2,0] is 3, [0,1] is 4, and the last byte
            // of layer 2 lands at [2,1].
            var tiles = new FmfTileLoader().Load(new MemoryStream(Fmf(3, 2, 8, new byte[] { 1, 2, 3, 4, 5, 6 }, new byte[] { 9, 9, 9, 9, 9, 7 })));
            Assert.Equal(2, tiles.Count);
            Assert.Equal(3, tiles[0].CellCountX);
            Assert.Equal(16, tiles[0].CellSizeY);
            Assert.Equal(3, tiles[0][2, 0]);
            Assert.Equal(4, tiles[0][0, 1]);
            Assert.Equal(7, tiles[1][2, 1]);

            // The loader must throw IOException both for a wrong signature and for a 4-bit depth.
            var badSignature = Fmf(1, 1, 8, new byte[] { 0 });
            badSignature[0] = (byte)'X';
            Assert.Throws<IOException>(() => new FmfTileLoader().Load(new MemoryStream(badSignature)));
            Assert.Throws<IOException>(() => new FmfTileLoader().Load(new MemoryStream(Fmf(1, 1, 4, new byte[] { 0 }))));
        }

        [Fact]
        public void RectanglesThatOnlyTouchDoNotCollide()
        {
            // Rectangles are (x, y, width, height) with exclusive right and bottom edges. A box at
            // x 10 starts exactly where this one ends, so they do not overlap. The box at (9,9)
            // shares one pixel, and Includes(10, 5) lies just past the right edge.
            var a = new RectangleRegion(0, 0, 10, 10);
            Assert.False(a.Collides(new RectangleRegion(10, 0, 10, 10)));
            Assert.False(a.Collides(new RectangleRegion(0, 10, 10, 10)));
            Assert.True(a.Collides(new RectangleRegion(9, 9, 10, 10)));
            Assert.True(a.Includes(0, 0));
            Assert.False(a.Includes(10, 5));
        }

        [Fact]
        public void PolygonsCollideWhenEdgesCrossOrOneNestsInTheOther()
        {
            var box = new RectangleRegion(0, 0, 10, 10);
            // The fifth argument gives the segment thickness around its line. A thickness of 2 at
            // y 5 crosses the box's edges, while the same segment at y 20 misses it.
            Assert.True(new LineSegmentRegion(-10, 5, 30, 5, 2).Collides(box));
            Assert.False(new LineSegmentRegion(-10, 20, 30, 20, 2).Collides(box));
            // 箱の中に収まる線分、線分の中に収まる箱
            Assert.True(new LineSegmentRegion(2, 5, 8, 5, 2).Collides(box));
            // The 4x4 box at 48..52 sits wholly inside the 40-thick band around y 50. No edges
            // cross here, so this checks the nesting case.
            Assert.True(new LineSegmentRegion(0, 50, 100, 50, 40).Collides(new RectangleRegion(48, 48, 4, 4)));
            // The thickness does not widen a horizontal segment along its own direction, so MaxX
            // stays at the end x, 8.
            Assert.Equal(8, new LineSegmentRegion(2, 5, 8, 5, 2).MaxX);
        }

        /// <summary>
        /// Keeps only the parameter of each Draw call, so the list records draw order and ignores
        /// positions.
        /// </summary>
        private class Recorder : IDrawable<string>
        {
            public readonly List<string> Drawn = new List<string>();

            public void Draw(int x, int y, string parameter)
            {
                Drawn.Add(parameter);
            }
        }

        [Fact]
        public void ContainerDrawsByZOrderThenPositionAndKeepsEqualPositions()
        {
            var recorder = new Recorder();
            var container = new DrawableContainer<string>();
            // The entry with the lower last number (0) is drawn first even though its x is 5. The
            // two entries sharing position (0,0,1) come out as bar and then frame, the reverse of
            // the order they were added, and the assertion pins that order.
            container.Add(recorder, null, 0, 0, 1, "frame");
            container.Add(recorder, null, 0, 0, 1, "bar");
            container.Add(recorder, null, 5, 0, 0, "back");
            container.Draw(0, 0, null);
            Assert.Equal(new[] { "back", "bar", "frame" }, recorder.Drawn);
            var position = new DrawablePosition(null, 0, 0, 1);
            var same = new DrawablePosition(null, 0, 0, 1);
            // Sorting needs a consistent comparison: zero against itself, and opposite signs when
            // two distinct positions with equal values are swapped.
            Assert.Equal(0, position.CompareTo(position));
            Assert.Equal(-position.CompareTo(same), same.CompareTo(position));
        }

        /// <summary>
        /// Cells whose value is below 64 count as solid. Any other value is empty.
        /// </summary>
        private class SolidTileRegion : TileRegionBase<int>
        {
            protected override bool CellHasRegion(int cellIndexX, int cellIndexY)
            {
                return Tile[cellIndexX, cellIndexY] < 64;
            }
        }

        [Fact]
        public void TileRegionCollidesWithSolidCellsAndOutsideOnlyWhenInfinite()
        {
            // Every cell is empty (255) except [1,2]. With 16-pixel cells that cell spans x 16..32
            // and y 32..48, so the 4x4 box at (20,36) hits it. The box at the origin covers only
            // cell (0,0), which is empty.
            var tile = new SimpleTile<int>(4, 4);
            for (int x = 0; x < 4; x++) for (int y = 0; y < 4; y++) tile[x, y] = 255;
            tile[1, 2] = 0;
            var region = new SolidTileRegion { Tile = tile };
            Assert.True(region.Collides(new RectangleRegion(20, 36, 4, 4)));
            Assert.False(region.Collides(new RectangleRegion(0, 0, 16, 16)));
            // x 100 is past the 4-cell width of 64 pixels, so this box lies entirely off the tile.
            // It collides only once Infinite makes outside space count as solid.
            var outside = new RectangleRegion(100, 0, 8, 8);
            Assert.False(region.Collides(outside));
            region.Infinite = true;
            Assert.True(region.Collides(outside));
            // Checks that the flag is also visible through the IRegion interface, not only on the
            // concrete type.
            Assert.True(((IRegion)region).Infinite);
        }

        [Fact]
        public void ReverseAndCombinedRegions()
        {
            // The reverse region reports a collision only for boxes wholly outside the inner
            // 100x100 area. A box at x 100 starts on the exclusive right edge, so it is fully out.
            var reverse = new ReverseRegion(new RectangleRegion(0, 0, 100, 100));
            Assert.False(reverse.Collides(new RectangleRegion(10, 10, 10, 10)));
            // 内部領域から完全に出たものだけが衝突する
            Assert.False(reverse.Collides(new RectangleRegion(95, 10, 10, 10)));
            Assert.True(reverse.Collides(new RectangleRegion(100, 10, 10, 10)));

            // A combined region with no children collides with nothing. MaxX is the largest child
            // MaxX: 50 + 10 = 60.
            var combined = new CombinedRegion();
            Assert.False(combined.Collides(new RectangleRegion(0, 0, 10, 10)));
            combined.Children.Add(new RectangleRegion(0, 0, 10, 10));
            combined.Children.Add(new RectangleRegion(50, 50, 10, 10));
            Assert.True(combined.Collides(new RectangleRegion(55, 55, 1, 1)));
            Assert.False(combined.Collides(new RectangleRegion(20, 20, 10, 10)));
            Assert.Equal(60, combined.MaxX);
        }

        [Fact]
        public void KeyStateReportsTurnedOnTurnedOffAndDuration()
        {
            // Trace for key 17. It is held when first read, so no TurnedOn. It is released, giving
            // TurnedOff and Duration 1. One more released frame clears TurnedOff and gives
            // Duration 2. Pressing it again gives TurnedOn and Pressed, and Duration restarts at
            // 1.
            var manager = new DxKeyManager();
            var key = manager.CreateKeyboardKeyState(17);
            try
            {
                DX.SetHitKeyState(17, true);
                // 起動時に押されていたキーは押下として扱わない
                manager.Step();
                Assert.False(key.TurnedOn);
                DX.SetHitKeyState(17, false);
                manager.Step();
                Assert.True(key.TurnedOff);
                Assert.Equal(1, key.Duration);
                manager.Step();
                Assert.False(key.TurnedOff);
                Assert.Equal(2, key.Duration);
                DX.SetHitKeyState(17, true);
                manager.Step();
                Assert.True(key.TurnedOn);
                Assert.True(key.Pressed);
                Assert.Equal(1, key.Duration);
            }
            finally
            {
                // Key 17 is released even when an assertion fails, so later tests do not start
                // with it held.
                DX.SetHitKeyState(17, false);
            }
        }

        private class Item : IMenuItem
        {
            public bool Selected { get; set; }
            public bool Enabled { get; set; }
            public IRegion SelectRegion { get; set; }
        }

        [Fact]
        public void MenuManagerSelectsEnabledItemUnderCursorAndRaisesEvent()
        {
            // stepAt moves the mouse, steps the cursor and then steps the manager. The cursor has
            // to read the new point before the manager checks items against it.
            var cursor = new DxCursorState();
            var manager = new MenuManager { CursorState = cursor };
            var a = new Item { Enabled = true, SelectRegion = new RectangleRegion(0, 0, 10, 10) };
            var b = new Item { Enabled = true, SelectRegion = new RectangleRegion(20, 0, 10, 10) };
            var disabled = new Item { Enabled = false, SelectRegion = new RectangleRegion(40, 0, 10, 10) };
            manager.Children.Add(a);
            manager.Children.Add(b);
            manager.Children.Add(disabled);
            var events = new List<MenuManagerEventArgs>();
            manager.SelectionChanged += (sender, e) => events.Add(e);

            Action<int, int> stepAt = (x, y) => { DX.SetMousePoint(x, y); cursor.Step(); manager.Step(); };
            // The trace runs as follows. Over a, a is selected with a null old item. Over empty
            // space, and then over the disabled item, nothing changes and no event fires. Over b,
            // selection moves from a to b with a second event. With SelectEnabled off, hovering a
            // leaves b selected.
            stepAt(5, 5);
            Assert.True(a.Selected);
            Assert.Null(events[0].OldSelectedItem);
            stepAt(100, 100);
            stepAt(45, 5);
            Assert.True(a.Selected);
            Assert.Single(events);
            stepAt(25, 5);
            Assert.False(a.Selected);
            Assert.True(b.Selected);
            Assert.Same(a, events[1].OldSelectedItem);
            Assert.Same(b, events[1].NewSelectedItem);
            manager.SelectEnabled = false;
            stepAt(5, 5);
            Assert.True(b.Selected);
            Assert.Equal(2, events.Count);
        }

        /// <summary>
        /// Each attributed member is filled by name from the folder given to the loader. The IList
        /// member gets every layer, and a single ITile gets the first one. FileName overrides the
        /// name. A member with no file stays null, and a property is filled just like a field.
        /// </summary>
        public class MapHolder
        {
            [FmfTileField]
            public IList<ITile<int>> stage;
            [FmfTileField]
            public ITile<int> first;
            [FmfTileField(FileName = "stage.fmf")]
            public ITile<int> named;
            [FmfTileField]
            public ITile<int> missing;
            [FmfTileField]
            public ITile<int> second { get; set; }
        }

        [Fact]
        public void FieldLoaderLoadsFieldsByMemberNameFromFolder()
        {
            var folder = TempFolder();
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            // stage.fmf sits in a subfolder, yet the stage member still loads it with both layers,
            // so the lookup also searches subfolders.
            File.WriteAllBytes(Path.Combine(folder, "sub", "stage.fmf"), Fmf(1, 1, 8, new byte[] { 1 }, new byte[] { 2 }));
            File.WriteAllBytes(Path.Combine(folder, "first.fmf"), Fmf(1, 1, 8, new byte[] { 3 }));
            File.WriteAllBytes(Path.Combine(folder, "second.fmf"), Fmf(1, 1, 8, new byte[] { 4 }));
            var holder = new MapHolder();
            new FmfTileFieldLoader().Load(folder, holder);
            Assert.Equal(2, holder.stage.Count);
            Assert.Equal(2, holder.stage[1][0, 0]);
            Assert.Equal(3, holder.first[0, 0]);
            Assert.Equal(1, holder.named[0, 0]);
            Assert.Equal(4, holder.second[0, 0]);
            Assert.Null(holder.missing);
        }

        [Fact]
        public void LoadTileCutsSheetIntoCells()
        {
            // A blank 32x24 sheet cut into 4 columns by 2 rows of 8x12 cells covers the sheet
            // exactly. That should give 8 images, each with its own distinct handle.
            var path = Path.Combine(TempFolder(), "sheet.png");
            using (var bitmap = new Bitmap(32, 24)) bitmap.Save(path);
            var images = DxImage.LoadTile(path, 4, 2, 8, 12);
            Assert.Equal(8, images.Count);
            Assert.All(images, image => { Assert.Equal(8, image.SizeX); Assert.Equal(12, image.SizeY); });
            Assert.Equal(8, new HashSet<int>(Array.ConvertAll(new List<DxImage>(images).ToArray(), i => i.Handle)).Count);
        }
    }
}

/*
 * Checks the static A* pather on small character maps: SetMap loads a grid, Path asks for a route
 * in pixel coordinates and turns the returned tile indices back into grid points, and the tests
 * check length, adjacency, walls and corners, blocked and unreachable goals, the goal's G cost and
 * the debug drawing. The two min-heaps are tested on their own for order, ties, lowering a node's
 * F and emptying.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DungeonCrawlerLib;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace DungeonCrawler.Tests
{
    public class PatherTests
    {
        /// <summary>
        /// '#' blocks, anything else is walkable; one tile per character.
        /// </summary>
        private static void SetMap(params string[] rows)
        {
            // Rows are joined in order, so tile (x, y) is at index y * width + x; every row must
            // have the first row's length for that to hold.
            byte[] map = string.Concat(rows).Select(c => c == '#' ? (byte)1 : (byte)0).ToArray();
            AStarPather4.SetWorldMap(rows[0].Length, rows.Length, map);
        }

        private static List<Point> Path(int width, Point from, Point to)
        {
            var worldIndices = new List<int>();
            // Tiles are 32 pixels here, and the destination is passed before the start.
            AStarPather4.GetMovepoint(to.ToVector2() * 32, from.ToVector2() * 32, worldIndices);
            // The filled list must match each finalPath node's worldIndex, in the same order.
            Assert.Equal(worldIndices, AStarPather4.finalPath.Select(node => node.worldIndex));
            return worldIndices.Select(i => new Point(i % width, i / width)).ToList();
        }

        [Fact]
        public void Pather_FindsAPathOfTilesAroundWalls()
        {
            SetMap(".....",
                   ".###.",
                   ".....");
            List<Point> path = Path(5, new Point(0, 2), new Point(4, 0));

            // From the end back to the start, one step in any of eight directions at a time.
            Assert.Equal(new Point(4, 0), path.First());
            Assert.Equal(new Point(0, 2), path.Last());
            // Seven tiles, not six: the shorter route through (0,1) then (1,0) steps diagonally
            // past the wall at (1,1).
            Assert.Equal(7, path.Count);
            for (int i = 1; i < path.Count; i++)
                Assert.True(Math.Abs(path[i].X - path[i - 1].X) <= 1 && Math.Abs(path[i].Y - path[i - 1].Y) <= 1);
            Assert.DoesNotContain(path, p => p.Y == 1 && p.X > 0 && p.X < 4);
        }

        [Fact]
        public void Pather_NeverCutsACornerAndMovesABlockedEndToAFreeNeighbour()
        {
            SetMap(".#.",
                   "...",
                   "..#");
            // The diagonal from (0,0) to (1,1) would pass the wall at (1,0), so the route goes
            // through (0,1).
            Assert.Equal(new[] { new Point(1, 1), new Point(0, 1), new Point(0, 0) }, Path(3, new Point(0, 0), new Point(1, 1)));
            // (2,2) is a wall; its first free neighbour is (1,2).
            Assert.Equal(new Point(1, 2), Path(3, new Point(0, 0), new Point(2, 2)).First());
        }

        [Fact]
        public void Pather_HandsBackTheCheaperRouteToATileReachedTwice()
        {
            SetMap("#########",
                   "#.....#.#",
                   "##.##...#",
                   "##..#...#",
                   "#########");
            Assert.Equal(new[] { new Point(2, 3), new Point(2, 2), new Point(2, 1), new Point(3, 1), new Point(4, 1),
                                 new Point(5, 1), new Point(5, 2), new Point(6, 2), new Point(7, 2), new Point(7, 1) },
                         Path(9, new Point(7, 1), new Point(2, 3)));
            // finalPath[0] is the goal; the route is nine orthogonal steps at 10 each: 9 x 10 =
            // 90.
            Assert.Equal(90, AStarPather4.finalPath[0].G);
        }

        [Fact]
        public void Pather_StopsAtTheLastTileItReachedWhenTheGoalIsWalledOff()
        {
            SetMap("..#..",
                   "..#..",
                   "..#..");
            List<Point> path = Path(5, new Point(0, 0), new Point(4, 1));
            // Column 2 is solid, so the goal at (4,1) is out of reach; the path still ends at the
            // start and stays left of x = 2.
            Assert.Equal(new Point(0, 0), path.Last());
            Assert.All(path, p => Assert.True(p.X < 2));
        }

        [Fact]
        public void Draw_ShowsClosedOpenAndPathTiles()
        {
            using (var game = new GpuTestGame())
            {
                SetMap("......",
                       ".###..",
                       "...#..",
                       "...#..");
                Path(6, new Point(0, 3), new Point(5, 3));
                var blank = new Texture2D(game.GraphicsDevice, 1, 1);
                blank.SetData(new[] { Color.White });
                var spriteBatch = new SpriteBatch(game.GraphicsDevice);
                spriteBatch.Begin();
                // Tiles are drawn 10 pixels wide, so tile (x, y) has its centre at (x * 10 + 5, y
                // * 10 + 5).
                AStarPather4.Draw(spriteBatch, blank, 10);
                spriteBatch.End();

                Color[] pixels = game.ReadBack();
                foreach (AStarNode3 node in AStarPather4.finalPath)
                    Assert.Equal(Color.Red, GpuTestGame.At(pixels, node.worldIndex % 6 * 10 + 5, node.worldIndex / 6 * 10 + 5));
                // (15, 15) is the centre of wall tile (1, 1), left black.
                Assert.Equal(Color.Black, GpuTestGame.At(pixels, 15, 15));
                Assert.Contains(Color.Blue, pixels);
                Assert.Contains(Color.Green, pixels);
            }
        }

        [Fact]
        public void AStarMinHeap_GivesTheSmallestFirstAndTakesACheaperNode()
        {
            var heap = new AStarMinHeap();
            int[] fs = { 50, 30, 80, 10, 60, 40, 70 };
            for (int i = 0; i < fs.Length; i++)
                heap.Insert(new AStarNode() { x = i, F = fs[i] });

            // x = 6 is matched by x and its F drops from 70 to 5; x = 0 also matches and returns
            // true, but its costlier 90 is not taken; x = 9 is absent.
            Assert.True(heap.FindMatchAndReheapify(new AStarNode() { x = 6, F = 5 }));
            Assert.True(heap.FindMatchAndReheapify(new AStarNode() { x = 0, F = 90 }));
            Assert.False(heap.FindMatchAndReheapify(new AStarNode() { x = 9, F = 1 }));

            var order = new List<int>();
            while (heap.Count > 0)
                order.Add(heap.ExtractMin().F);
            // 70 was replaced by 5 and 50 kept, so seven values come out ascending.
            Assert.Equal(new[] { 5, 10, 30, 40, 50, 60, 80 }, order);
        }

        [Fact]
        public void MinHeap_GivesTheSmallestFirstTiesIncluded()
        {
            var heap = new MinHeap<int>();
            foreach (int value in new[] { 5, 3, 9, 3, 1, 7 })
                heap.Insert(value);
            // Peek leaves the smallest in place: all six values still come out below.
            Assert.Equal(1, heap.Peek());

            var order = new List<int>();
            while (heap.Count > 0)
                order.Add(heap.ExtractMin());
            Assert.Equal(new[] { 1, 3, 3, 5, 7, 9 }, order);
            Assert.Throws<ArgumentOutOfRangeException>(() => heap.ExtractMin());
        }
    }
}

/*
 * Finds a path across a tile grid with A*, keeping all of its state in static fields. SetWorldMap
 * must run first: it sizes every work array to width*height and records, for each tile, which of
 * its eight neighbours may be stepped to. GetMovepoint turns pixel positions into tiles and resets
 * the work arrays. It then keeps popping the lowest-F node from an open array sorted by descending
 * F, closes it, and offers its neighbours through CheckForNode and AddNodeOrdered. Finally it
 * rebuilds the route from parent indices into finalPath. Every call shares the same arrays, so
 * each search overwrites the previous one's result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Diagnostics;

namespace DungeonCrawlerLib
{
    public struct AStarNode
    {
        public int x, y, parentX, parentY;
        public int G;
        public int H;
        public int F;       

        /// <summary>
        /// Row-major index, the same layout the pather uses for worldIndex: x 3, y 2 and width 10
        /// give 3 + 2 * 10 = 23.
        /// </summary>
        public int GetWorldIndex(int width)
        {
            return x + y * width;
        }
    }

    public class AStarPather4
    {
        /// <summary>
        /// Open list sorted by descending F, so the cheapest node sits at index openNodeCount - 1
        /// and is popped without shifting. Only the first openNodeCount entries are live.
        /// </summary>
        private static AStarNode3[]  openNodesArray;
        private static int             openNodeTail;
        private static int             openNodeCount;

        /// <summary>
        /// F of the tail (lowest) and head (highest) entries, captured each time a node is popped.
        /// Inserts do not refresh them, so GetGuessedIndex uses them only to pick where an ordered
        /// scan starts.
        /// </summary>
        private static int             minFValue;
        private static int             maxFValue;
        private static int             fRange;
        private static float           fPerCount;

        /// <summary>
        /// Map size in tiles, plus the raw map in which 0 marks a walkable tile. Every work array
        /// is indexed by x + y * width.
        /// </summary>
        private static int             width;
        private static int             height;
        private static byte[]          pathingMap;

        /// <summary>
        /// Template of default nodes that is only ever read; it is copied over closedNodeArray and
        /// openNodesArray at the start of each search.
        /// </summary>
        private static AStarNode3[]  clearNodeArray;
        /// <summary>
        /// Each expanded node is stored at its own world index, so the path walk can jump straight
        /// to a node's parent by parentIndex.
        /// </summary>
        private static AStarNode3[]  closedNodeArray;
        /// <summary>
        /// 1 marks a tile that has already been expanded in the current search; CheckForNode
        /// ignores such tiles.
        /// </summary>
        private static byte[]          onClosedListArray;
        private static byte[]          clearArray;
        /// <summary>
        /// Best G found so far for each tile, where -1 means the tile has not been opened in this
        /// search.
        /// </summary>
        private static int[]           openGValueArray;
        /// <summary>
        /// All -1, copied over openGValueArray so that every tile starts a search as not opened.
        /// </summary>
        private static int[]           negClearArray;
        /// <summary>
        /// PathAvailable bitmask for each tile, built once in SetWorldMap and read by
        /// GetAdjacentTilesAndAddToOpenNodes.
        /// </summary>
        private static byte[]          parsedPathingArray;

        /// <summary>
        /// Result of the last search: the end node first and the origin last. It is cleared at the
        /// start of every GetMovepoint.
        /// </summary>
        public static List<AStarNode3> finalPath = new List<AStarNode3>();

        private static Stopwatch getMovepointWatch = new Stopwatch();
        private static Stopwatch getNodeFromClosedListWatch = new Stopwatch();
        private static Stopwatch getAdjacentTilesAndAddToOpenNodesWatch = new Stopwatch();
        private static Stopwatch checkForNodeCardinalWatch = new Stopwatch();
        private static Stopwatch checkForNodeDiagonalWatch = new Stopwatch();
        private static Stopwatch getHValWatch = new Stopwatch();
        private static Stopwatch addNodeOrderedWatch = new Stopwatch();
        private static Stopwatch isInClosedListWatch = new Stopwatch();
        private static Stopwatch isInOpenListWatch = new Stopwatch();

        /// <summary>
        /// Keeps a reference to pathingMap rather than a copy. Later edits to that array are seen
        /// by TestIndexPathable, but the neighbour masks stay as computed here until this runs
        /// again.
        /// </summary>
        public static void SetWorldMap(int width, int height, byte[] pathingMap)
        {
            AStarPather4.width = width;
            AStarPather4.height = height;
            AStarPather4.pathingMap = pathingMap;

            openNodesArray = new AStarNode3[width * height];
            openNodeTail = openNodeCount = 0;
            onClosedListArray = new byte[width * height];
            clearArray = new byte[width * height];

            clearNodeArray = new AStarNode3[width * height];
            closedNodeArray = new AStarNode3[width * height];
            openGValueArray = new int[width * height];
            negClearArray = new int[width * height];
            for (int i = 0; i < negClearArray.Length; i++)
            {
                negClearArray[i] = -1;
            }
            parsedPathingArray = new byte[width * height];
            for (int i = 0; i < parsedPathingArray.Length; i++)
            {
                int x = i % width;
                int y = i / width;

                PathAvailable pa = PathAvailable.None;
                bool north = false;
                bool south = false;
                bool east = false;
                bool west = false;
                
                // West
                if (x > 0)
                {
                    // Each cardinal test checks the grid edge first, so i - 1, i + 1, i - width
                    // and i + width never wrap into another row or leave the array. Only the
                    // neighbours are tested, not tile i itself.
                    west = pathingMap[i - 1] == 0;
                    if (west)
                    {
                        pa |= PathAvailable.West;
                    }
                }
                // east
                if (x < width - 1)
                {
                    east = pathingMap[i + 1] == 0;
                    if (east)
                    {
                        pa |= PathAvailable.East;
                    }
                }
                // north
                if (y > 0)
                {
                    north = pathingMap[i - width] == 0;
                    if (north)
                    {
                        pa |= PathAvailable.North;
                    }
                }
                // south
                if (y < height - 1)
                {
                    south = pathingMap[i + width] == 0;
                    if (south)
                    {
                        pa |= PathAvailable.South;
                    }
                }

                // SouthEast
                if (east)
                {
                    // A diagonal is allowed only when both adjoining cardinal tiles and the
                    // diagonal tile itself are walkable, so a path never cuts a wall corner.
                    // Requiring east or west and north or south also keeps the diagonal index in
                    // bounds.
                    if (south && pathingMap[i + width + 1] == 0)
                    {
                        pa |= PathAvailable.SouthEast;
                    }
                }
                // NorthEast
                if (east)
                {
                    if (north && pathingMap[i - width + 1] == 0)
                    {
                        pa |= PathAvailable.NorthEast;
                    }
                }
                // SouthWest
                if (west)
                {
                    if (south && pathingMap[i + width - 1] == 0)
                    {
                        pa |= PathAvailable.SouthWest;
                    }
                }
                // NorthWest
                if (west)
                {
                    if (north && pathingMap[i - width - 1] == 0)
                    {
                        pa |= PathAvailable.NorthWest;
                    }
                }

                // All eight directions fit in one byte because PathAvailable is byte-backed with
                // one bit per direction.
                parsedPathingArray[i] = (byte)pa;
            }
        }

        /// <summary>
        /// Uses a tile size of 32 and fills no caller list.
        /// </summary>
        public static void GetMovepoint(Vector2 destination, Vector2 origin)
        {
            GetMovepoint(destination, origin, 32, null);
        }

        public static void GetMovepoint(Vector2 destination, Vector2 origin, List<int> pathingList)
        {
            GetMovepoint(destination, origin, 32, pathingList);
        }
        

        /// <summary>
        /// Takes an explicit tile size but fills no caller list.
        /// </summary>
        public static void GetMovepoints(Vector2 destination, Vector2 origin, int tileSize)
        {
            GetMovepoint(destination, origin, tileSize, null);
        }

        /// <summary>
        /// Results go to finalPath and, when pathingList is given, to that list as world indices in
        /// the same end-to-origin order.
        /// </summary>
        public static void GetMovepoint( Vector2 destination, Vector2 origin, int tileSize, List<int> pathingList )
        {
            // Clear Pather lists
            clearNodeArray.CopyTo(closedNodeArray, 0);
            // Restores the arrays from their templates; otherwise closed flags and G values left
            // by the previous search would block or misroute this one.
            clearNodeArray.CopyTo(openNodesArray, 0);
            finalPath.Clear();
            clearArray.CopyTo(onClosedListArray, 0);
            negClearArray.CopyTo(openGValueArray, 0);
            // The open list is emptied by count alone, and stale entries beyond the count are
            // ignored.
            openNodeTail = openNodeCount = 0;
            if ( pathingList != null ) pathingList.Clear();

            // Pathing start and end conditions
            int destTileX = (int)destination.X / tileSize;
            // The (int) cast truncates before the integer division: with tileSize 32, a value of
            // 100 maps to tile 3 and 31 maps to tile 0.
            int destTileY = (int)destination.Y / tileSize;

            // Moves a blocked destination onto a walkable neighbour, if one exists, before its
            // index is taken.
            ShimmyXAndYToPathableBlock(ref destTileX, ref destTileY);

            // Computed after the shimmy, so the loop compares against the adjusted tile.
            int destTileWorldIndex = destTileX + destTileY * width;

            int originTileX = (int)origin.X / tileSize;
            int originTileY = (int)origin.Y / tileSize;
            ShimmyXAndYToPathableBlock(ref originTileX, ref originTileY);
            // Only the destination is checked, and only against -1.
            if (destTileX == -1 || destTileY == -1)
            {
                throw new Exception("What are you people doing?  Negative tiles?  For fucks sake");
            }

            // Construct tracking nodes
            AStarNode3 nodeToReturn = new AStarNode3() { worldIndex = -1 };

            int startingHVal = GetHVal(originTileX, originTileY, destTileX, destTileY);

            // Add starting node to list.
            int originTileWorldIndex = originTileX + originTileY * width;
            // With G at 0, the start node's F equals its heuristic. Its parentIndex keeps the
            // default value, but the path walk stops at the origin before reading it.
            AStarNode3 startingNode = new AStarNode3() { worldIndex = originTileWorldIndex, G = 0, F = startingHVal };
            AddToArray(startingNode);
            openGValueArray[originTileWorldIndex] = 0;

            // If origin and destination are the same tile, the loop never runs and the path is the
            // start node alone.
            nodeToReturn = startingNode;

            // Loop until we found the target tile, or we can't move any more.
            while (openNodeCount > 0 && nodeToReturn.worldIndex != destTileWorldIndex)
            {
                // Take next from our open list and add to the close list.
                AStarNode3 nextNodeToTest = openNodesArray[openNodeCount - 1];
                // The tail holds the lowest F because the array is sorted by descending F.
                openNodeCount--;
                if (openNodeCount > 0)
                {
                    // Snapshots the new tail and head F for GetGuessedIndex. An empty list falls
                    // back to a fixed wide range; AddNodeOrdered appends directly when the list is
                    // empty, so the range is not used until a second node arrives.
                    minFValue = openNodesArray[openNodeCount - 1].F;
                    maxFValue = openNodesArray[0].F;
                }
                else
                {
                    minFValue = 0;
                    maxFValue = 100000000;
                }

                // Add to the closed node list
                closedNodeArray[nextNodeToTest.worldIndex] = nextNodeToTest;
                // Marking the tile closed before the neighbours are offered stops the neighbours
                // from re-adding this tile as their own neighbour.
                onClosedListArray[nextNodeToTest.worldIndex] = 1;

                GetAdjacentTilesAndAddToOpenNodes(nextNodeToTest, destTileX, destTileY);
                // The loop condition tests this node, so the search stops right after the
                // destination is closed. If the open list empties first, this is the last node
                // expanded, and the path below leads to it instead.
                nodeToReturn = nextNodeToTest;
            }

            // Once we reached our run counter or end point, walk back from the last node visited through its parents.

            finalPath.Add(nodeToReturn);
            if (pathingList != null) pathingList.Add(nodeToReturn.worldIndex);
            while (nodeToReturn.worldIndex != originTileWorldIndex)
            {
                // Each closed node's parentIndex is the tile that was being expanded, and
                // therefore already closed, when the node last improved, so the chain ends at the
                // origin.
                nodeToReturn = closedNodeArray[nodeToReturn.parentIndex];
                finalPath.Add(nodeToReturn);
                if( pathingList != null ) pathingList.Add(nodeToReturn.worldIndex);
            }
        }

        /// <summary>
        /// Leaves a walkable tile unchanged. Otherwise it moves to the first walkable neighbour in
        /// this order: east, west, south, north, south-east, south-west, north-east, north-west. If
        /// none is walkable, x and y stay as given.
        /// </summary>
        private static void ShimmyXAndYToPathableBlock(ref int x, ref int y)
        {
            if (TestIndexPathable(x,y) == true)
            {
                // do nothing.
            }
            else if (TestIndexPathable(x+1,y) == true)
            {
                x += 1;
            }
            else if (TestIndexPathable(x-1,y) == true)
            {
                x -= 1;
            }
            else if ( TestIndexPathable(x,y + 1 ) == true )
            {
                y += 1;
            } else if ( TestIndexPathable( x, y - 1) == true )
            {
                y-=1;
            } else if ( TestIndexPathable(x + 1, y+1 ) == true )
            {
                x += 1;
                y += 1;
            } else if ( TestIndexPathable( x - 1, y + 1) == true )
            {
                x-= 1;
                y += 1;
            } else if ( TestIndexPathable(x + 1, y -1 ) == true )
            {
                x += 1;
                y -= 1;
            } else if ( TestIndexPathable(x - 1, y - 1 ) == true )
            {
                x -= 1;
                y -= 1;
            } 
        }

        private static bool TestIndexPathable(int x, int y)
        {
            // The bounds tests come first, so the short-circuit && prevents pathingMap from being
            // read out of range.
            if (x < width && y < height && x >= 0 && y >= 0 && pathingMap[x + y * width] == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Moves an open entry from existingIndex to slot i with one shift, keeping the count
        /// unchanged. For existingIndex 2 and i 5, entries 3 to 5 slide down to 2 to 4 and newNode
        /// lands at 5. Callers pass i no lower than existingIndex, because an improved node has a
        /// smaller F and belongs nearer the tail. When i equals existingIndex, the node simply
        /// takes its old slot.
        /// </summary>
        private static void MoveArray(int i, AStarNode3 newNode, int existingIndex)
        {
            if (i > existingIndex)
            {
                Array.Copy(openNodesArray, existingIndex + 1, openNodesArray, existingIndex, i - existingIndex);
                openNodesArray[i] = newNode;
            }
            else
            {
                openNodesArray[i] = newNode;
            }
        }

        /// <summary>
        /// Shifts entries index to count - 1 up by one. For example, with count 4 and index 1,
        /// entries 1 to 3 move to 2 to 4 and the count becomes 5. A tile never gets a second open
        /// entry, so the count stays within width*height.
        /// </summary>
        private static void InsertArray(int index, AStarNode3 node)
        {
            Array.Copy(openNodesArray, index, openNodesArray, index + 1, openNodeCount - index);
            openNodesArray[index] = node;
            openNodeCount++;
        }

        private static void RemoveAtArray(int p)
        {
            Array.Copy(openNodesArray, p+1, openNodesArray, p, openNodeCount - (p+1));
            openNodeCount--;
        }

        /// <summary>
        /// Appending at the tail makes the new node the next one popped.
        /// </summary>
        private static void AddToArray(AStarNode3 originNode)
        {
            openNodesArray[openNodeCount] = originNode;
            openNodeCount++;
        }

        /// <summary>
        /// Walks from the tail to the head and throws if F ever gets smaller, which would mean the
        /// descending order is broken.
        /// </summary>
        private static void CheckArray()
        {
            int last = 0;
            {
                for (int i = openNodeCount - 1; i >= 0 ; i--)
                {
                    if (openNodesArray[i].F < last)
                    {
                        throw new Exception("This done fucked up");
                    }
                    last = openNodesArray[i].F;
                }
            }
        }

        private static void GetAdjacentTilesAndAddToOpenNodes(AStarNode3 nextNodeToTest, int destX, int destY)
        {
            // The mask guarantees that each neighbour index computed below is inside the grid and
            // walkable.
            PathAvailable pa = (PathAvailable)parsedPathingArray[nextNodeToTest.worldIndex];

            int worldIndex = nextNodeToTest.worldIndex;
            int worldWidth = width;

            // A straight step costs 10 and a diagonal step 14, about 10 × √2, which keeps all
            // costs in integers.
            int GValCardinal = nextNodeToTest.G + 10;
            int GValDiagonal = nextNodeToTest.G + 14;

            // West
            if ((pa & PathAvailable.West) == PathAvailable.West)
            {
                CheckForNode(worldIndex, destX, destY, worldIndex - 1, GValCardinal);
            }
            // east
            if ((pa & PathAvailable.East) == PathAvailable.East)
            {
                CheckForNode(worldIndex, destX, destY, worldIndex + 1, GValCardinal);
            }
            // north
            if ((pa & PathAvailable.North) == PathAvailable.North)
            {
                CheckForNode(worldIndex, destX, destY, worldIndex - worldWidth, GValCardinal);
            }
            // south
            if ((pa & PathAvailable.South) == PathAvailable.South)
            {
                CheckForNode(worldIndex, destX, destY, worldIndex + worldWidth, GValCardinal);
            }

            // SouthEast
            if ((pa & PathAvailable.SouthEast) == PathAvailable.SouthEast)
            {
                CheckForNode(worldIndex, destX, destY, worldIndex + worldWidth + 1, GValDiagonal);
            }
            // NorthEast
            if ((pa & PathAvailable.NorthEast) == PathAvailable.NorthEast)
            {
                CheckForNode(worldIndex, destX, destY, worldIndex - worldWidth + 1, GValDiagonal);
            }
            // SouthWest
            if ((pa & PathAvailable.SouthWest) == PathAvailable.SouthWest)
            {
                CheckForNode(worldIndex, destX, destY, worldIndex + worldWidth - 1, GValDiagonal);
            }
            // NorthWest
            if ((pa & PathAvailable.NorthWest) == PathAvailable.NorthWest)
            {
                CheckForNode(worldIndex, destX, destY, worldIndex - worldWidth - 1, GValDiagonal);
            }
        }

        private static void CheckForNode(int prevTileWorldIndex, int destX, int destY, int pathIndex, int gVal)
        {
            int existingIndex;
            // A closed tile is skipped. An open tile is skipped unless the new G is strictly
            // lower, in which case existingIndex locates its old entry so it can be moved rather
            // than duplicated.
            if (onClosedListArray[pathIndex] != 1 && !IsInOpenListAndGreater(pathIndex, gVal, out existingIndex))
            {
                // Recovers the tile coordinates from the index: pathIndex 23 with width 10 gives x
                // 3, y 2.
                int x = pathIndex % width;
                int y = pathIndex / width;
                int hVal = GetHVal(x, y, destX, destY);

                AStarNode3 newNode = new AStarNode3()
                {
                    worldIndex = pathIndex,
                    G = gVal,
                    F = gVal + hVal,
                    parentIndex = prevTileWorldIndex
                };

                // Recording G here makes later offers of this tile compare against the new value.
                openGValueArray[pathIndex] = gVal;
                AddNodeOrdered(newNode, existingIndex);
            }
        }

        /// <summary>
        /// Manhattan distance scaled by 10: from (2,3) to (5,1) it gives (3 + 2) * 10 = 50.
        /// </summary>
        private static int GetHVal(int originX, int originY, int destX, int destY)
        {
            int x = (destX - originX);
            // Multiplying by -1 when negative takes the absolute value.
            x *= x < 0 ? -1 : 1;

            int y = (destY - originY);
            y *= y < 0 ? -1 : 1;

            return (x + y) * 10;
        }
        /// <summary>
        /// Places newNode so that the open array stays in descending F order. When existingIndex is
        /// not -1, the old entry is removed in the same shift.
        /// </summary>
        private static void AddNodeOrdered(AStarNode3 newNode, int existingIndex )
        {
            // Step 1:  Is our list empty or is the F value of our new node no greater than the end of our list.  If so just add and return.
            if (openNodeCount > 0)
            {
                int newFVal = newNode.F;
                
                // A node no larger than the tail goes to the end, so on a tie with the tail the
                // newest node is expanded next.
                if (newFVal <= openNodesArray[openNodeCount - 1].F)
                {
                    if (existingIndex == -1)
                        AddToArray(newNode);
                    else
                        MoveArray(openNodeCount - 1, newNode, existingIndex);
                    return;
                }

                // Reaching this point means newFVal is greater than the tail's F.
                int guessedIndex = GetGuessedIndex(newNode.F);
                // Step 2:  Do a guess-map check on our old and new F values and estimate a location.
                //////////  Do a range check in our list on our guess index.  
                //////////  If our range check fails revert to a more linear approach by going back or forth until you find a sequence between that will function.

                if (newFVal <= openNodesArray[guessedIndex].F)
                {
                    // Scans toward the tail for the first entry with F no greater than newFVal and
                    // inserts before it. Because the tail's F is below newFVal, the scan stops at
                    // the tail at the latest.
                    for (int i = guessedIndex; i < openNodeCount; i++)
                    {
                        if (openNodesArray[i].F <= newNode.F)
                        {
                            if (existingIndex == -1)
                            {
                                InsertArray(i, newNode);
                            }
                            else
                            {
                                // The old entry sits nearer the head with a larger F, so removing
                                // it shifts the target slot down by one.
                                MoveArray(i - 1, newNode, existingIndex);
                            }
                            return;
                        }
                    }
                }
                else
                {
                    // Scans toward the head for the first entry with a larger F; newNode goes
                    // right after it.
                    for (int i = guessedIndex; i >= 0; i--)
                    {
                        if (newFVal < openNodesArray[i].F)
                        {
                            if (existingIndex == -1)
                            {
                                InsertArray(i + 1, newNode);
                            }
                            else
                            {
                                MoveArray(i, newNode, existingIndex);
                            }
                            return;
                        }
                    }
                    // No entry has a larger F, so newNode becomes the head.
                    if (existingIndex == -1)
                    {
                        InsertArray(0, newNode);
                    }
                    else
                    {
                        MoveArray(0, newNode, existingIndex);
                    }
                    return;
                }
            }
            // Reached only when the list is empty.
            AddToArray(newNode);
        }

        /// <summary>
        /// Interpolates a position from F: with 10 open nodes, min 40, max 60 and newFVal 50,
        /// perRange is 0.5, newRange is 10, and the guess is 10 - 5 = 5. Lower F values land nearer
        /// the tail.
        /// </summary>
        private static int GetGuessedIndex(int newFVal)
        {
            // Anything at or above the recorded maximum belongs at the head.
            if (newFVal >= maxFValue)
            {
                return 0;
            }
            int theRange = maxFValue - minFValue;
            int newRange = newFVal - minFValue;
            
            float perRange = (float)openNodeCount / theRange;
            int guessedIndex = openNodeCount - ((int)(perRange * newRange));
            // Clamps the guess to [0, openNodeCount - 1]; newFVal 40 in the example above gives
            // 10, which is clamped to 9.
            guessedIndex = guessedIndex < 0 ? 0 : guessedIndex > openNodeCount - 1 ? openNodeCount - 1 : guessedIndex;
            return guessedIndex;
        }

        private static bool IsInClosedList(int x, int y)
        {
            if (onClosedListArray[x + y * width] == 1)
            {
                return true;
            }
            return false;
        }

        private static bool IsInClosedList(int worldIndex)
        {
            if (onClosedListArray[worldIndex] == 1)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns true, meaning skip the tile, when it is already open with a G no higher than
        /// gVal. If the new G is lower, existingIndex receives the tile's position in the open
        /// array; otherwise it stays -1.
        /// </summary>
        private static bool IsInOpenListAndGreater(int arrayIndex, int gVal, out int existingIndex)
        {
            existingIndex = -1;
            int existingGValue = openGValueArray[arrayIndex];
            if (existingGValue != -1)
            {
                if (existingGValue <= gVal)
                {
                    return true;
                }
                else
                {
                    // Find the old value in our open list
                    existingIndex = FindInArray(arrayIndex);
                }
            }
            return false;
        }

        /// <summary>
        /// Linear search by world index, removing the first match and closing the gap.
        /// </summary>
        private static void RemoveOldFromList(int index)
        {
            for (int i = 0; i < openNodeCount; i++)
            {
                if (openNodesArray[i].worldIndex == index)
                {
                    RemoveAtArray(i);
                    return;
                }
            }
        }

        /// <summary>
        /// Linear search over the live open entries; returns -1 when the tile is not among them.
        /// </summary>
        private static int FindInArray(int index)
        {
            for (int i = 0; i < openNodeCount; i++)
            {
                if (openNodesArray[i].worldIndex == index)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// One bit per direction, so a tile's whole neighbour set fits in a byte of
        /// parsedPathingArray.
        /// </summary>
        [Flags]
        private enum PathAvailable : byte
        {
            None =      0x00,
            NorthWest = 0x01,
            North =     0x02,
            NorthEast = 0x04,
            West =      0x08,
            East =      0x10,
            SouthWest = 0x20,
            South =     0x40,
            SouthEast = 0x80
        }

        /// <summary>
        /// Uses a tile size of 32.
        /// </summary>
        public static void Draw(SpriteBatch spriteBatch, Texture2D blankTexture)
        {
            Draw(spriteBatch, blankTexture, 32);
        }

        /// <summary>
        /// Draws closed tiles blue, open tiles green and the final path red. The path is drawn
        /// last, so it covers the other two colours.
        /// </summary>
        public static void Draw(SpriteBatch spriteBatch, Texture2D blankTexture, int tileSize)
        {
            for (int i = 0; i < closedNodeArray.Length; i++)
            {
                AStarNode3 node = closedNodeArray[i];
                int x = node.worldIndex % width;
                int y = node.worldIndex / width;
                // Template entries left in closedNodeArray have F 0 and are skipped, as is any
                // closed node whose F is 0.
                if (node.F != 0)
                {
                    Rectangle r = new Rectangle(x * tileSize, y * tileSize, tileSize, tileSize);
                    spriteBatch.Draw(blankTexture, r, Color.Blue);
                }
            }

            for (int i = 0; i < openNodeCount; i++)
            {
                AStarNode3 node = openNodesArray[i];
                int x = node.worldIndex % width;
                int y = node.worldIndex / width;
                Rectangle r = new Rectangle(x * tileSize, y * tileSize, tileSize, tileSize);
                spriteBatch.Draw(blankTexture, r, Color.Green);
            }

            for (int i = 0; i < finalPath.Count; i++)
            {
                AStarNode3 node = finalPath[i];
                int x = node.worldIndex % width;
                int y = node.worldIndex / width;
                Rectangle r = new Rectangle(x * tileSize, y * tileSize, tileSize, tileSize);
                spriteBatch.Draw(blankTexture, r, Color.Red);
            }
        }
    }
}

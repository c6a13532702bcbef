using System;
using System.Collections.Generic;

namespace DungeonCrawlerLib
{
    /// <summary>
    /// A basic min heap utilized for the A* pathfindign algorithm
    /// </summary>
    public class AStarMinHeap
    {
        private List<AStarNode> data = new List<AStarNode>();

        /// <summary>
        /// Clears the map of all existing nodes
        /// </summary>
        public void Clear()
        {
            data.Clear();
        }

        /// <summary>
        /// Inserts an ode into the map
        /// </summary>
        public void Insert(AStarNode o)
        {
            data.Add(o);
            SiftUp(data.Count - 1);
        }

        /// <summary>
        /// Moves the node at i up while it is cheaper than its parent
        /// </summary>
        private void SiftUp(int i)
        {
            while (i > 0)
            {
                int r = ((i + 1) >> 1) - 1;
                if (data[r].F <= data[i].F)
                {
                    break;
                }
                AStarNode temp = data[i];
                data[i] = data[r];
                data[r] = temp;
                i = r;
            }
        }

        /// <summary>
        /// Extracts the minimum node in the map
        /// </summary>
        public AStarNode ExtractMin()
        {
            if (data.Count < 0)
            {
                throw new ArgumentOutOfRangeException();
            }

            AStarNode o = data[0];
            data[0] = data[data.Count - 1];
            data.RemoveAt(data.Count - 1);
            MinHeapify(0);

            return o;
        }

        /// <summary>
        /// Peeks at the minimum node in the map. Does not remove the node
        /// </summary>
        public AStarNode Peek()
        {
            return data[0];
        }

        /// <summary>
        /// Counts the amoutn of nodes in the map
        /// </summary>
        public int Count
        {
            get { return data.Count; }
        }


        /// <summary>
        /// Finds if the map contains the node, then optimizes it (could be better speed path)
        /// </summary>
        public bool FindMatchAndReheapify(AStarNode testNode)
        {
            for (int i = 0; i < data.Count; i++)
            {
                if (data[i].x == testNode.x && data[i].y == testNode.y)
                {
                    if (testNode.F < data[i].F)
                    {
                        data[i] = testNode;
                        // A lower F can only move the node towards the root.
                        SiftUp(i);
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Private recursive function to optimize the smallest index
        /// </summary>
        private void MinHeapify(int i)
        {
            int l = (((i + 1) << 1) - 1);
            int r = (((i + 1) << 1) - 1) + 1;
            int smallest;

            if (l < data.Count && data[l].F < data[i].F)
            {
                smallest = l;
            }
            else
            {
                smallest = i;
            }

            if (r < data.Count && data[r].F < data[smallest].F)
            {
                smallest = r;
            }

            if (smallest != i)
            {
                AStarNode temp = data[i];
                data[i] = data[smallest];
                data[smallest] = temp;
                MinHeapify(smallest);
            }
        }

        /// <summary>
        /// Gets or sets an A* node at a given index
        /// </summary>
        public AStarNode this[int index]
        {
            get { return data[index]; }
            set { data[index] = value; }
        }
    }
}

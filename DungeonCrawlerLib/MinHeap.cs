/*
 * Binary min-heap stored in a list. Insert appends and sifts the item up toward the root.
 * ExtractMin moves the last item to the root and MinHeapify sifts it down.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DungeonCrawlerLib
{
	public class MinHeap<T> where T : IComparable
	{
		private List<T> data = new List<T>();
		public void Insert(T o)
		{
			data.Add(o);
			int i = data.Count - 1;
			while (i > 0)
			{
				// Parent index; for example, i = 4 gives 5 / 2 - 1 = 1. An item equal to its
				// parent stops the sift, since order already holds.
				int j = (i + 1) / 2 - 1;
				if (data[j].CompareTo(data[i]) < 0)
				{
					break;
				}
				else if (data[j].CompareTo(data[i]) == 0)
				{
					return;
				}
				T swap = data[i];
				data[i] = data[j];
				data[j] = swap;
				i = j;
			}

		}
		public T ExtractMin()
		{
			if (data.Count <= 0)
			{
				// An empty heap throws here; Peek on an empty heap throws from the list indexer
				// instead.
				throw new ArgumentOutOfRangeException();
			}
			T min = data[0];
			data[0] = data[data.Count - 1];
			data.RemoveAt(data.Count - 1);
			MinHeapify(0);
			return min;
		}

		public T Peek()
		{
			return data[0];
		}

		public int Count { get { return data.Count; } }

		private void MinHeapify(int i)
		{
			int smallestIndex;
			// The children of i are 2i+1 and 2i+2; the recursion depth is at most the tree height.
			int left = 2 * (i + 1) - 1;
			int right = 2 * (i + 1) - 1 + 1;
			if (left < data.Count && data[left].CompareTo(data[i]) < 0)
			{
				smallestIndex = left;
			}
			else
			{
				smallestIndex = i;
			}

			if (right < data.Count && (data[right].CompareTo(data[smallestIndex]) < 0))
			{
				smallestIndex = right;
			}

			if (smallestIndex != i)
			{
				T swap = data[i];
				data[i] = data[smallestIndex];
				data[smallestIndex] = swap;
				MinHeapify(smallestIndex);
			}
		}

	}
}

/*
 * Growable array of T whose backing array is exposed through DataArray: count marks the used
 * prefix and length caches the backing size. Add quadruples the capacity when full, while AddRange
 * and Copy resize only to the size they need. Reset and OverrideCount move count without clearing
 * items, so slots past Count keep their old values.
 */
using System;

namespace DungeonCrawlerLib
{
    public class Power2Array<T>
    {
        private int count;

        private int length;
        private T[] itemArray;

        public Power2Array()
        {
            itemArray = new T[64];
            count = 0;
            length = 64;
        }

        public Power2Array(int capacity)
        {
            itemArray = new T[capacity];
            length = capacity;
            count = 0;
        }

        public void Add(T item)
        {
            // When full, capacity grows to four times the current size. For example, 64 becomes
            // 256, and an empty array gets room for 4.
            if (count == length)
            {
                length = Math.Max(itemArray.Length * 4, 4);
                Array.Resize(ref itemArray, length);
            }

            itemArray[count] = item;
            count++;
        }

        public void Add(ref T item)
        {
            if (count == length)
            {
                length = Math.Max(itemArray.Length * 4, 4);
                Array.Resize(ref itemArray, length);
            }

            itemArray[count] = item;
            count++;
        }

        /// <summary>
        /// Copies the source's whole backing array, not just its Count items. For example, a
        /// 256-slot source copied into a 64-slot target resizes it to 256, while a larger target
        /// keeps its extra slots as they were.
        /// </summary>
        public void Copy(Power2Array<T> arrayToCopy)
        {
            if (DataArray.Length < arrayToCopy.DataArray.Length)
            {
                Array.Resize(ref itemArray, arrayToCopy.DataArray.Length);
            }

            length = DataArray.Length;

            arrayToCopy.DataArray.CopyTo(DataArray, 0);

            count = arrayToCopy.Count;
        }

        /// <summary>
        /// Bounds come from the backing array, not Count, so indices from Count up to the array
        /// length are still readable.
        /// </summary>
        public T this[int index]
        {
            get { return itemArray[index]; }
            set { itemArray[index] = value; }
        }

        public T[] DataArray
        {
            get { return itemArray; }
            set { itemArray = value; }
        }

        public int Count
        {
            get { return count; }
        }

        public void Reset() 
        {
            count = 0;
            length = itemArray.Length;
        }

        /// <summary>
        /// Grows to exactly the needed size, not fourfold: count 60 of 64 slots plus 10 items gives
        /// 70 slots, so the next Add grows to 280.
        /// </summary>
        public void AddRange(Power2Array<T> otherArray) 
        {
            if(otherArray.Count + count > length) 
            {
                length = otherArray.Count + count;
                Array.Resize(ref itemArray, length);
            }

            Array.Copy(otherArray.DataArray, 0, DataArray, count, otherArray.Count);
            count += otherArray.Count;
        }

        public void AddRange(T[] dataArray)
        {
            if (dataArray.Length + count > length)
            {
                length = dataArray.Length + count;
                Array.Resize(ref itemArray, length);
            }

            Array.Copy(dataArray, 0, DataArray, count, dataArray.Length);
            count += dataArray.Length;
        }

        /// <summary>
        /// Add writes at index count, so newCount must stay within the array length.
        /// </summary>
        public void OverrideCount(int newCount) 
        {
            count = newCount;
        }
    }
}

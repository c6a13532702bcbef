/*
 * Declares a struct of three bytes named x, y and z plus an int index, and a timing routine that
 * compares List<ushort> with Power2Array<ushort>. A Stopwatch wraps each timed step. Both
 * containers are timed on adding a million items to a pre-sized container, adding 4 to every item
 * through the indexer, moving a thousand 1000-item sources into a second container, and getting a
 * plain array out.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace DungeonCrawlerLib
{
    /// <summary>
    /// x, y and z are bytes, so each holds 0 to 255.
    /// </summary>
    public struct XYZAndIndex
    {
        public byte x;
        public byte y;
        public byte z;
        public int index;

        public XYZAndIndex(byte X, byte Y, byte Z, int Index) 
        {
            x = X;
            y = Y;
            z = Z;
            index = Index;
        }
    }

    class DataTests 
    {
        public static void TestTheShit() 
        {
            Stopwatch tempTest = new Stopwatch();
            Stopwatch testTemp2 = new Stopwatch();
            Stopwatch testListTemp = new Stopwatch();
            Stopwatch testListTemp2 = new Stopwatch();
            
            Stopwatch testTemp = new Stopwatch();
            Stopwatch testTemp2Temp = new Stopwatch();
            Stopwatch testTempList = new Stopwatch();
            Stopwatch testTemp2Temp2 = new Stopwatch();

            Stopwatch test = new Stopwatch();
            Stopwatch test2 = new Stopwatch();
            Stopwatch start1 = new Stopwatch();
            Stopwatch end1 = new Stopwatch();
            Stopwatch start2 = new Stopwatch();
            Stopwatch end2 = new Stopwatch();

            int arrSize = 1000000;
            int amount = 1000;

            // Capacity arrSize + 1 means the timed Add loop never makes the list grow.
            var pxLayer3 = new List<ushort>(arrSize + 1);

            tempTest.Start();
            for (int i = 0; i < arrSize; i++)
            {
                pxLayer3.Add(1);
            }
            tempTest.Stop();

            testTemp2.Start();
            for (int i = 0; i < arrSize; i++)
            {
                pxLayer3[i] += 4;
            }

            testTemp2.Stop();

            // Capacity is exactly 1000 * 1000, so the 1000 AddRange calls of 1000 items each fit
            // without growing.
            pxLayer3 = new List<ushort>(arrSize);

            var neighborArrays = new List<ushort>[amount];

            for (int j = 0; j < amount; j++)
            {
                List<ushort> temp = new List<ushort>();
                for (int i = 0; i < amount; i++)
                {
                    temp.Add((ushort)i);
                }
                neighborArrays[j] = temp;
            }

            testListTemp.Start();
            for (int i = 0; i < amount; i++)
            {
                pxLayer3.AddRange(neighborArrays[i]);
            }
            testListTemp.Stop();

            testListTemp2.Start();
            // ToArray copies all million items into a new array.
            var listArr = pxLayer3.ToArray();
            testListTemp2.Stop();

            // Pre-sized like the list, so Add never reaches its fourfold growth during the timing.
            var pxLayer = new Power2Array<ushort>(arrSize + 1);

            testTemp.Start();
            for (int i = 0; i < arrSize; i++)
            {
                pxLayer.Add(1);
            }
            testTemp.Stop();

            testTemp2Temp.Start();
            for (int i = 0; i < arrSize; i++)
            {
                pxLayer[i] += 4;
            }

            testTemp2Temp.Stop();

            pxLayer = new Power2Array<ushort>(arrSize);

            var neighborPower2Arrays = new Power2Array<ushort>[amount];

            for (int j = 0; j < amount; j++)
            {
                // Default capacity is 64, so 1000 Adds grow it to 256 and then 1024 before timing
                // starts.
                Power2Array<ushort> temp = new Power2Array<ushort>();
                for (int i = 0; i < amount; i++)
                {
                    temp.Add((ushort)i);
                }

                neighborPower2Arrays[j] = temp;
            }

            testTempList.Start();
            for (int i = 0; i < amount; i++)
            {
                // Array.Copy writes each source's first 1000 items to index 0 of pxLayer's backing
                // array, and pxLayer's Count is not changed.
                Array.Copy(neighborPower2Arrays[i].DataArray, pxLayer.DataArray, amount);
            }
            testTempList.Stop();

            testTemp2Temp2.Start();
            // DataArray returns the existing backing array, so this step copies nothing, unlike
            // ToArray above.
            var array = pxLayer.DataArray;
            testTemp2Temp2.Stop();
        }
    }
}

/*
 * Explicit layout overlays a 16-byte Guid with four ints at offsets 0, 4, 8 and 12, so writing one
 * view rewrites the other.
 */
using System.Runtime.InteropServices;
using System;

namespace DungeonCrawlerLib
{
    [StructLayout(LayoutKind.Explicit)]
    public struct GuidToInt
    {
        [FieldOffset(0)]
        public Guid GuidValue;
        [FieldOffset(0)]
        public int IntValue1;
        [FieldOffset(4)]
        public int IntValue2;
        [FieldOffset(8)]
        public int IntValue3;
        [FieldOffset(12)]
        public int IntValue4;


    }
}

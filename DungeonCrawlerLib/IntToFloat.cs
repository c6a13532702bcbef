/*
 * Shares one four-byte slot between a float and an int to reinterpret bits.
 */
using System.Runtime.InteropServices;

namespace DungeonCrawlerLib
{
	[StructLayout(LayoutKind.Explicit)]
	internal class IntToFloat
	{
		[FieldOffset(0)]
		public float FloatValue;

		[FieldOffset(0)]
		public int IntValue;
	}
}

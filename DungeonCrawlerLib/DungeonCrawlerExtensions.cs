using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace DungeonCrawlerLib
{
	public static class DungeonCrawlerExtensions
	{
	#region Vector2 Extensions

		/// <summary>
		/// Create a Vector2 that equals our point
		/// </summary>
		/// <returns>Our vector</returns>
		public static Vector2 ToVector2(this Point point)
		{
			return new Vector2(point.X, point.Y);
		}

		/// <summary>
		/// Normalizes a vector if it's not zero
		/// </summary>
		/// <param name="vector">The vector to normalize</param>
		public static void NormalizeIfNotZero(ref this Vector2 vector)
		{
			if (vector != Vector2.Zero)
			{
				vector.Normalize();
			}
			else
			{
				vector = Vector2.Zero;
			}
		}

	#endregion

	#region Point Extensions

		/// <summary>
		/// Create a Point that equals our vector
		/// </summary>
		/// <returns>Our point</returns>
		public static Point ToPoint(this Vector2 vector)
		{
			// The cast truncates toward zero, so -0.5 becomes 0, not -1.
			return new Point((int)vector.X, (int)vector.Y);
		}

	#endregion

	#region StringBuilder Extensions

		/// <summary>
		/// Searches for a character in a StringBuilder.	
		/// </summary>
		/// <param name="stringBuilder">The text to apply the search</param>
		/// <param name="character">The character to search</param> 
		/// <param name="index">The zero based index</param>
		/// <returns>The zero based index where the character is located</returns>
		public static int IndexOf(this StringBuilder stringBuilder, char character, int index) {
			// Returns -1 when not found or when index is at or past the length.
			for(int i=index;i<stringBuilder.Length;i++)
				if (stringBuilder[i] == character)
					return i;
			return -1;
		}

		/// <summary>
		/// Appends the string representation of a specified StringBuilder range 
		/// repeating the operation until it reaches the length.
		/// </summary>
		/// <param name="stringBuilder">To StringBuilder</param>
		/// <param name="otherBuilder">The StringBuilder that gets source text</param>
		/// <param name="startIndex">The StringBuilder zero based index where string copy start</param>
		/// <param name="length">The length of the text to copy</param>
		public  static void Append(this StringBuilder stringBuilder, StringBuilder otherBuilder, int startIndex, int length)
		{
			// Throws if startIndex + length runs past the end of otherBuilder.
			for(int i=0; i<length; i++) {
				stringBuilder.Append(otherBuilder[i+startIndex]);
			}
		}

		/// <summary>
		/// Removes all characters from the current StringBuilder instance	
		/// </summary>
		public static void BetterClear(this StringBuilder stringBuilder) {
			stringBuilder.Remove(0, stringBuilder.Length);
		}
	#endregion
	}
}

using System;
using Microsoft.Xna.Framework;

namespace DungeonCrawlerLib
{
    /// <summary>
    /// provides functions for translating a vector2 direction into angles and visa versa
    /// </summary>
    public class AngleHelpers
    {
        /// <summary>
        /// given a direction it provides a rotation value that can be used in sprite batch
        /// </summary>
        public static float ConvertVector2ToRotation(Vector2 direction)
        {
            // Subtracting Atan2(0, 1), which is 0, has no effect; the result lies in (-pi, pi].
            float rotation = (float)Math.Atan2(direction.Y, direction.X) - (float)Math.Atan2(0, 1);
            return rotation;
        }
        /// <summary>
        /// inverse of convert to rotation
        /// </summary>
        public static Vector2 ConvertRotationToDirection(float rotation)
        {
            // This rotates the unit X vector, giving (cos r, sin r).
            float xu = 1, yu = 0;
            float ct = (float)Math.Cos(rotation), st = (float)Math.Sin(rotation);
            float xr = xu * ct - yu * st;
            float yr = xu * st + yu * ct;

            return new Vector2(xr, yr);
        }

        /// <summary>
        /// Packs a direction into one byte: the angle is moved into [0, 2pi] and scaled to 0 to
        /// 255. Example: pi/2 gives 0.25 * 255 = 63.
        /// </summary>
        public static byte ConvertVector2ToCompressedByte(Vector2 direction)
        {
            float rotation = ConvertVector2ToRotation(direction);
            if (rotation < 0)
            {
                rotation += MathHelper.Pi * 2;
            }
            else if (rotation > MathHelper.Pi * 2)
            {
                while (rotation > MathHelper.Pi * 2)
                    rotation -= MathHelper.Pi * 2;
            }
            float percentage = rotation / (2 * MathHelper.Pi);
            // An angle of exactly 2pi, reached from a tiny negative angle, maps to 255.
            return (byte)(percentage * 255);
        }
        public static Vector2 ConvertCompressedByteToDirection(byte compressedRotation)
        {
            // Divides by 255 to match the encoder, so 63 gives about 1.552 rad instead of pi/2.
            float step = (2 * MathHelper.Pi) / 255;
            float rotation = compressedRotation * step;
            return ConvertRotationToDirection(rotation);
        }
    }
}

/*
 * Unit tests for the library's small helpers: angle conversions, circle-rectangle overlap, rolling
 * averages, seeded random draws, vector and StringBuilder extensions, the growable Power2Array,
 * and copying and equality in the character, emitter, text, dialog and UI coordinate definitions.
 * Each test builds its own inputs and checks exact worked values.
 */
using System;
using System.Text;
using DungeonCrawlerLib;
using Microsoft.Xna.Framework;
using Xunit;

namespace DungeonCrawler.Tests
{
    public class HelperTests
    {
        [Fact]
        public void AngleHelpers_TurnDirectionsIntoAnglesAndOneByteAndBack()
        {
            // A direction along +Y gives π/2 whatever its length, here 3.
            Assert.Equal(MathHelper.PiOver2, AngleHelpers.ConvertVector2ToRotation(new Vector2(0, 3)), 5);
            Vector2 left = AngleHelpers.ConvertRotationToDirection(MathHelper.Pi);
            Assert.Equal(-1, left.X, 5);
            Assert.Equal(0, left.Y, 5);

            // One byte splits a turn into 255 steps. A quarter turn (+Y) is 255/4 = 63.75, kept as
            // 63, and three quarters (−Y) is 191.25, kept as 191.
            Assert.Equal(63, AngleHelpers.ConvertVector2ToCompressedByte(Vector2.UnitY));
            Assert.Equal(191, AngleHelpers.ConvertVector2ToCompressedByte(-Vector2.UnitY));
            // 255 is a whole turn, the same direction as 0.
            for (int b = 0; b < 255; b++)
            {
                Vector2 direction = AngleHelpers.ConvertCompressedByteToDirection((byte)b);
                // Every decoded byte is a unit vector, to four decimal places.
                Assert.Equal(1, direction.Length(), 4);
                // Float error may bring the round trip back one step low, except for byte 0, which
                // must come back as 0.
                Assert.InRange(AngleHelpers.ConvertVector2ToCompressedByte(direction), b == 0 ? 0 : b - 1, b);
            }
        }

        [Fact]
        public void Circle_OverlapsARectangleOnItsSidesAndOnlyNearItsCorners()
        {
            // Circle of radius 5 at the origin. Each rectangle tests the nearest point's distance
            // to the centre.
            var circle = new Circle(0, 0, 5);
            // The nearest x is 6, beyond the radius.
            Assert.False(circle.Intersects(new Rectangle(6, -2, 4, 4)));
            Assert.True(circle.Intersects(new Rectangle(4, -2, 4, 4)));
            // This rectangle spans y −8 to −4 and crosses x = 0, so the nearest point is (0, −4),
            // at distance 4.
            Assert.True(circle.Intersects(new Rectangle(-2, -8, 4, 4)));
            // Both edges lie within 5 of the axes, but the corner (4, 4) is √32 ≈ 5.66 away, so
            // there is no overlap.
            Assert.False(circle.Intersects(new Rectangle(4, 4, 10, 10)));
            // The corner (3, 3) is √18 ≈ 4.24 away, inside the circle.
            Assert.True(circle.Intersects(new Rectangle(3, 3, 10, 10)));
        }

        [Fact]
        public void RollingAverage_AveragesWhatItHasThenTheLastSamples()
        {
            // A window of three samples: empty gives 0, and until the window is full the average
            // is over only the values added.
            var average = new RollingAverage(3);
            Assert.Equal(0, average.AverageValue);
            average.AddValue(3);
            Assert.Equal(3, average.AverageValue);
            average.AddValue(6);
            Assert.Equal(4.5f, average.AverageValue);
            average.AddValue(9);
            average.AddValue(12);
            // After 3, 6, 9 and 12, only 6, 9 and 12 remain, and their average is 9.
            Assert.Equal(9, average.AverageValue);
        }

        [Fact]
        public void RandomHelper_DrawsInsideTheRangeRepeatablyBySeed()
        {
            // Two generators with the same seed must yield identical sequences.
            var random = new SimpleRNG();
            random.SetSeed(7);
            var again = new SimpleRNG();
            again.SetSeed(7);
            for (int i = 0; i < 100; i++)
            {
                float value = RandomHelper.GetRandomFloatValue(random, -2, 4);
                Assert.InRange(value, -2, 4);
                Assert.Equal(value, RandomHelper.GetRandomFloatValue(again, -2, 4));

                // One draw for all channels: the colour lies on the line between the two.
                Color color = RandomHelper.GetRandomColor(random, new Color(0, 100, 200, 255), new Color(100, 100, 0, 255));
                // G is 100 at both ends, so any blend keeps it.
                Assert.Equal(100, color.G);
                // With one fraction t, R = 100t and B = 200 − 200t, so 2R + B is exactly 200
                // before the channels are rounded to bytes.
                Assert.InRange(color.R * 2 + color.B, 198, 200);
                // The second generator makes the same colour draw, so its sequence stays in step
                // with the first for the next pass.
                RandomHelper.GetRandomColor(again, Color.Black, Color.White);
            }
        }

        [Fact]
        public void Extensions_ConvertNormalizeAndWorkOnStringBuilders()
        {
            var vector = new Vector2(3, 4);
            vector.NormalizeIfNotZero();
            // (3, 4) has length 5, giving (0.6, 0.8).
            Assert.Equal(new Vector2(0.6f, 0.8f), vector);
            var zero = Vector2.Zero;
            zero.NormalizeIfNotZero();
            // A zero vector stays zero instead of being divided by its zero length.
            Assert.Equal(Vector2.Zero, zero);

            Assert.Equal(new Vector2(-3, 5), DungeonCrawlerExtensions.ToVector2(new Point(-3, 5)));
            // Conversion truncates toward zero: −0.5 becomes 0 and 2.9 becomes 2.
            Assert.Equal(new Point(0, 2), DungeonCrawlerExtensions.ToPoint(new Vector2(-0.5f, 2.9f)));

            var text = new StringBuilder("a,b,c");
            // The search starts at index 2 and finds the comma at index 3 of "a,b,c".
            Assert.Equal(3, text.IndexOf(',', 2));
            Assert.Equal(-1, text.IndexOf('x', 0));
            var copy = new StringBuilder(">");
            // Appends three characters from index 2, "b,c", after the existing ">".
            DungeonCrawlerExtensions.Append(copy, text, 2, 3);
            Assert.Equal(">b,c", copy.ToString());
            copy.BetterClear();
            Assert.Equal(0, copy.Length);
        }

        [Fact]
        public void Power2Array_GrowsFourfoldWhenFullAndToFitOnAddRange()
        {
            var array = new Power2Array<int>();
            for (int i = 0; i < 65; i++)
                array.Add(i);
            Assert.Equal(65, array.Count);
            // Count and DataArray.Length differ: the array keeps spare slots, and only Count marks
            // those in use.
            Assert.Equal(256, array.DataArray.Length);
            Assert.Equal(64, array[64]);

            var small = new Power2Array<int>(2);
            // Starting with two slots, these AddRange calls grow the array to fit the total
            // exactly, 3 + 65 = 68, rather than fourfold.
            small.AddRange(new[] { 1, 2, 3 });
            small.AddRange(array);
            Assert.Equal(68, small.Count);
            Assert.Equal(68, small.DataArray.Length);
            // The added array's items follow the three already there.
            Assert.Equal(new[] { 1, 2, 3, 0, 1 }, small.DataArray[..5]);

            // Copy replaces the contents and takes on the source's 256-slot size.
            small.Copy(array);
            Assert.Equal(65, small.Count);
            Assert.Equal(256, small.DataArray.Length);
            small.Reset();
            Assert.Equal(0, small.Count);

            var empty = new Power2Array<int>(0);
            // With zero slots, Add must still make room for the first item.
            empty.Add(7);
            Assert.Equal(7, empty[0]);
        }

        [Fact]
        public void CharacterDefinition_CopiesEveryLayerAndTalksOneColumnRight()
        {
            CharacterDefinition source = CharacterDefinition.testDefinition;
            // The copy is a new object carrying all eight layers by value.
            CharacterDefinition copy = source.CopyCharacter();
            Assert.NotSame(source, copy);
            Assert.Equal(
                new[] { source.baseLayer, source.feetLayer, source.pantsLayer, source.topLayer, source.hairLayer, source.hatLayer, source.shieldLayer, source.weaponLayer },
                new[] { copy.baseLayer, copy.feetLayer, copy.pantsLayer, copy.topLayer, copy.hairLayer, copy.hatLayer, copy.shieldLayer, copy.weaponLayer });
            Assert.Equal(new ClothingDef(1, 2), copy.baseLayer_Talking);
            Assert.Equal("52_22", ClothingDef.Unset.ToString());
            Assert.Equal("47_3", copy.weaponLayer.ToString());
        }

        [Fact]
        public void EmitterConfiguration_CopiesSettingsKeepsItsTimesAndAppendsBursts()
        {
            // The target keeps its own emit times: StartEmitTime stays 3 s, and EndEmitTime stays
            // at its default of 5 hours, not the source's 1 s.
            var source = new EmitterConfiguration("fire") { Layer = 3, EmitPerSecond = 40, Spin = 2, Shape = EmitterShape.Circle, RadiusOrWidth = 8, StartColorMax = Color.Red, EndEmitTime = TimeSpan.FromSeconds(1) };
            source.BurstEmitList.Add(new EmitBurst() { ParticlesToEmit = 5 });
            source.BurstEmitList.Add(new EmitBurst() { ParticlesToEmit = 6, emitted = true });
            var target = new EmitterConfiguration("old") { StartEmitTime = TimeSpan.FromSeconds(3) };
            target.BurstEmitList.Add(new EmitBurst() { ParticlesToEmit = 1 });

            target.CopyEmitter(source);

            Assert.Equal(("fire", 3, 40, 2f, EmitterShape.Circle, 8f, Color.Red), (target.Name, target.Layer, target.EmitPerSecond, target.Spin, target.Shape, target.RadiusOrWidth, target.StartColorMax));
            Assert.Equal((TimeSpan.FromSeconds(3), TimeSpan.FromHours(5)), (target.StartEmitTime, target.EndEmitTime));
            // The source's bursts are appended after the target's own, and each burst's emitted
            // flag is carried over.
            Assert.Equal(new[] { 1, 5, 6 }, target.BurstEmitList.ConvertAll(burst => burst.ParticlesToEmit));
            Assert.True(target.BurstEmitList[2].emitted);
            // A configuration made without a name prints as an empty string.
            Assert.Equal("", new EmitterConfiguration().ToString());
        }

        [Fact]
        public void ContentDefinitions_CompareTextPrintDialogAndResolveUICoordinates()
        {
            var text = new StaticTextDef() { text = "Hi", font = 1, style = TextStyle.Shadow, styleWidth = 2, textColor = Color.White, styleColor = Color.Black, sourceRect = new Rectangle(0, 0, 5, 5) };
            StaticTextDef moved = text;
            moved.sourceRect = new Rectangle(9, 9, 1, 1);
            StaticTextDef recoloured = text;
            recoloured.styleColor = Color.Red;
            // Equality ignores sourceRect but counts styleColor.
            Assert.True(text == moved);
            Assert.False(text != moved);
            Assert.True(text != recoloured);
            Assert.False(text == recoloured);

            Assert.Equal("NPC: Who goes? - Player: A friend.", new DialogEntry() { NpcQuery = "Who goes?", PlayerResponse = "A friend." }.ToString());

            var coordinate = new UICoordinate(new Vector2(0.5f, 0.25f), new Point(3, -4));
            // x = 10 + 0.5 × 200 + 3 = 113 and y = 20 + 0.25 × 100 − 4 = 41: a fraction of the
            // rectangle plus a pixel offset.
            Assert.Equal(new Point(113, 41), coordinate.GetPosition(new Rectangle(10, 20, 200, 100)));
        }
    }
}

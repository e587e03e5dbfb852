using System;
using System.Collections.Generic;
using BriteLix;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class BriteLixTests
    {
        [Fact]
        public void FpCompTreatsFloatsWithinTheUlpsAsEqual()
        {
            float x = 1f;
            float next = new Binary32(new Binary32(x).AsUInt32 + 3).AsFloat;
            Assert.True(FpComp.EQ(x, next, 4));
            Assert.False(FpComp.EQ(x, next, 2));
            Assert.True(FpComp.GT(next, x, 2));
            Assert.True(FpComp.EQ(-0f, 0f));
            Assert.False(FpComp.EQ(float.PositiveInfinity, float.MaxValue));
            Assert.True(FpComp.EQ(0.1 + 0.2, 0.3));
        }

        [Fact]
        public void FpCompRefusesAnUlpsArgumentOutOfRange()
        {
            Assert.Throws<ArgumentOutOfRangeException>(() => FpComp.EQ(1f, 1f, 0));
            Assert.Throws<ArgumentOutOfRangeException>(() => FpComp.EQ(1f, 1f, 0x400000));
            Assert.Throws<ArgumentOutOfRangeException>(() => FpComp.EQ(1.0, 1.0, -1L));
        }

        [Fact]
        public void Binary32And64DecomposeAndSortAscending()
        {
            Binary32 f = new Binary32(-6f);
            Assert.Equal(-1, f.Sign);
            Assert.Equal(2, f.Exponent);
            Assert.Equal(1.5f, f.Significand);
            f.Significand = 1.25f;
            Assert.Equal(-5f, f.AsFloat);

            Binary64 d = new Binary64(1.5);
            d.Significand = 1.25;
            Assert.Equal(1.25, d.AsDouble);
            Assert.Equal(0L, d.Exponent);

            List<Binary32> floats = new List<Binary32> { 3f, -1f, 2f };
            floats.Sort();
            Assert.Equal(new[] { -1f, 2f, 3f }, floats.ConvertAll(b => b.AsFloat));
            List<Binary64> doubles = new List<Binary64> { 3.0, -1.0, 2.0 };
            doubles.Sort();
            Assert.Equal(new[] { -1.0, 2.0, 3.0 }, doubles.ConvertAll(b => b.AsDouble));
        }

        [Fact]
        public void Binary32And64EqualWithinTheToleranceShareAHashAndOppositeSignsDiffer()
        {
            Assert.False(new Binary32(2f) == new Binary32(-2f));
            Assert.True(new Binary32(2f) != new Binary32(-2f));
            Binary32 below = new Binary32(0x3F8000FFu), above = new Binary32(0x3F800100u);
            Assert.True(below == above);
            Assert.Contains(above, new HashSet<Binary32> { below });
            Binary64 low = new Binary64(0x3FF000000003FFFFUL), high = new Binary64(0x3FF0000000040000UL);
            Assert.True(low == high);
            Assert.Contains(high, new HashSet<Binary64> { low });
        }

        [Fact]
        public void ColorGivesItsHexTextAndConvertsThroughHsl()
        {
            Color orange = new Color(1f, 0.5f, 0f, 1f);
            Assert.Equal("0xFF8000FF", orange.ToHex());
            Assert.Equal("[#FF8000]", orange.Tag());
            Assert.Equal(30f, orange.getH(), 3);
            Assert.Equal(1f, orange.getS(), 3);
            Assert.Equal(0.5f, orange.getL(), 3);

            Color c = Color.black;
            ColorExtension.setHsl(ref c, 210f, 0.5f, 0.4f);
            Assert.True(c.EQ(new Color(0.2f, 0.4f, 0.6f, 1f), 0x1000));
            Assert.Equal(210f, c.getH(), 2);

            Color grey = Color.black;
            ColorExtension.setHsl(ref grey, float.NaN, 0f, 0.5f);
            Assert.Equal(0.5f, grey.r);
            Assert.True(float.IsNaN(grey.getH()));
        }
    }
}

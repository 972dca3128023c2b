using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The core rules the game's scripts rest on: rounding for display, the random ranges, and the unit
// conversions that US English display uses (kg to lbs, cm to inches).
public class CoreTests
{
	public CoreTests()
	{
		UnityEngine.Random.InitState(1234);
	}

	[Fact]
	public void ToHalfAdjustRoundsHalfAwayFromZeroAtTheGivenDigits()
	{
		Assert.Equal(1.01f, Utility.ToHalfAdjust(1.005f, 2));
		Assert.Equal(2.34f, Utility.ToHalfAdjust(2.344f, 2));
		Assert.Equal(2.35f, Utility.ToHalfAdjust(2.345f, 2));
		Assert.Equal(-2.35f, Utility.ToHalfAdjust(-2.345f, 2));
		Assert.Equal(3.0f, Utility.ToHalfAdjust(2.5f, 0));
		Assert.Equal(1.5f, Utility.ToHalfAdjust(1.5f, 2));
		Assert.True(float.IsNaN(Utility.ToHalfAdjust(float.NaN, 2)));
	}

	[Fact]
	public void RandomIntExcludesMaxAndRandomFloatIncludesBothEnds()
	{
		HashSet<int> seen = new HashSet<int>();
		for (int i = 0; i < 2000; i++)
		{
			int v = Utility.Random(0, 4);
			Assert.InRange(v, 0, 3);
			seen.Add(v);

			float f = Utility.Random(0.8f, 1.2f);
			Assert.InRange(f, 0.8f, 1.2f);
			float r = Utility.Random(5.0f, -5.0f);
			Assert.InRange(r, -5.0f, 5.0f);
		}
		// Every value of [0, 4) turns up: callers use Random(0, n) as an index.
		Assert.Equal(4, seen.Count);
		Assert.Equal(7, Utility.Random(7, 7));
		Assert.Equal(7, Utility.Random(7, 3));
	}

	[Fact]
	public void MultipleRandomGivesDistinctValuesFromTheRange()
	{
		int[] perm = Utility.MultipleRandom(10, 0, 10);
		Assert.Equal(10, perm.Length);
		int[] sorted = (int[])perm.Clone();
		System.Array.Sort(sorted);
		Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 }, sorted);

		int[] some = Utility.MultipleRandom(3, 5, 9);
		Assert.Equal(3, some.Length);
		Assert.Equal(3, new HashSet<int>(some).Count);
		foreach (int v in some)
		{
			Assert.InRange(v, 5, 8);
		}

		// Asking for more than the range holds gives the whole range once.
		Assert.Equal(4, Utility.MultipleRandom(10, 0, 4).Length);
	}

	[Fact]
	public void UnitsConvertAsTheDisplayCodeUsesThem()
	{
		// Weights are kept in kg and multiplied by OneLbs; lengths are kept in cm and divided by OneInch.
		Assert.Equal(22.05f, Utility.ToHalfAdjust(10.0f * Bass3Define.OneLbs, 2));
		Assert.Equal(1.0f, Utility.ToHalfAdjust(0.45359237f * Bass3Define.OneLbs, 2));
		Assert.Equal("20.00", (50.8f / Bass3Define.OneInch).ToString("f2"));
		Assert.Equal(12.0f, Utility.ToHalfAdjust(30.48f / Bass3Define.OneInch, 2));

		// NPC totals: round the metric sum, convert, round again.
		float kg = Utility.ToHalfAdjust(1.234f + 2.345f, 2);
		Assert.Equal(3.58f, kg);
		Assert.Equal(7.89f, Utility.ToHalfAdjust(kg * Bass3Define.OneLbs, 2));
	}
}

/*
 * Checks the ring-buffer classes for ints, bools, floats and vectors. It covers where Add writes
 * and how it wraps, which values last and penultimate read, and how each average is worked out
 * over the array's full size rather than over the slots written so far. Each test builds its own
 * fresh arrays, so no test depends on another.
 */
using Fractal.Language;
using UnityEngine;
using Xunit;

public class CircularArrayTests : GameTest
{
    [Fact]
    public void AddWrapsAroundOverwritingTheOldestSlot()
    {
        CircularArrayInt array = new CircularArrayInt(3);
        array.Add(1);
        array.Add(2);
        array.Add(3);
        // Three adds fill all three slots and row wraps back to 0. The fourth value therefore
        // overwrites slot 0, giving {4, 2, 3}, and after that add current reads 2.
        Assert.Equal(0, array.row);
        array.Add(4);
        Assert.Equal(new[] { 4, 2, 3 }, array.values);
        Assert.Equal(2, array.current);
    }

    [Fact]
    public void LastAndPenultimateAreTheNewestValuesAcrossTheWrap()
    {
        CircularArrayInt array = new CircularArrayInt(3);
        array.Add(1);
        array.Add(2);
        array.Add(3);
        Assert.Equal(new[] { 3, 2 }, new[] { array.last, array.penultimate });
        array.Add(4);
        Assert.Equal(new[] { 4, 3 }, new[] { array.last, array.penultimate });
        CircularArrayInt single = new CircularArrayInt(1);
        single.Add(7);
        // With a single slot, last and penultimate both read the one value stored.
        Assert.Equal(new[] { 7, 7 }, new[] { single.last, single.penultimate });
    }

    [Fact]
    public void BoolAverageIsTrueOnATieAndUnwrittenSlotsCountAsFalse()
    {
        CircularArrayBool array = new CircularArrayBool(4);
        array.Add(true);
        // One true among four slots leaves three unwritten slots that count as false, so 1 of 4 is
        // below half. At 2 of 4 the tie reads true.
        Assert.False(array.average);
        array.Add(true);
        Assert.True(array.average);
    }

    [Fact]
    public void NumericAveragesDivideByTheFullSizeAndIntRoundsUp()
    {
        CircularArrayInt ints = new CircularArrayInt(2);
        ints.Add(3);
        ints.Add(4);
        // 3 + 4 over size 2 is 3.5, which must round up to 4. For floats, 1 + 2 over 4 gives 0.75.
        Assert.Equal(4, ints.average);
        CircularArrayFloat floats = new CircularArrayFloat(4);
        floats.Add(1);
        floats.Add(2);
        Assert.Equal(0.75f, floats.average);
        CircularArrayVector2 v2 = new CircularArrayVector2(2);
        v2.Add(new Vector2(2, 4));
        // The Vector2 sum (2, 4) over size 2 gives (1, 2). The Vector3 array is fed Vector2
        // values, so z stays 0, and (4, 8, 0) over 4 gives (1, 2, 0).
        Assert.Equal(new Vector2(1, 2), v2.average);
        CircularArrayVector3 v3 = new CircularArrayVector3(4);
        v3.Add(new Vector2(2, 4));
        v3.Add(new Vector2(2, 4));
        Assert.Equal(new Vector3(1, 2, 0), v3.average);
    }
}

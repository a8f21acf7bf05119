/*
 * Exercises GeneralUtils helpers with literal inputs: list picking, subtraction and trimming;
 * random picks; array-size checks; collisions; time formatting; and action probability. The random
 * tests fix Random.seed first, so every run draws the same values.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GeneralUtilsTests : GameTest
{
    [Fact]
    public void ListHelpersPickTheLargestSubtractAndKeepTheNewest()
    {
        Dictionary<string, List<int>> lists = new Dictionary<string, List<int>>
        {
            { "a", new List<int> { 1 } }, { "b", new List<int> { 1, 2, 3 } }, { "c", new List<int> { 1, 2 } }
        };
        string largest = null;
        int count;
        // largest is passed by ref and receives the key of the longest list, here b with three
        // items.
        GeneralUtils.GetLargestListDictionary(lists, ref largest, out count);
        Assert.Equal("b", largest);
        Assert.Equal(3, count);
        // Every occurrence of 2 and 4 is removed, and the rest, duplicates included, keep their
        // order.
        Assert.Equal(new[] { 1, 3, 1 }, GeneralUtils.SubstractList(new List<int> { 1, 2, 3, 1, 4 }, new List<int> { 2, 4 }));
        List<int> items = new List<int> { 1, 2, 3, 4, 5, 6, 7 };
        // The list is trimmed in place to its last three items.
        GeneralUtils.AbideLastListItemsOnly(items, 3);
        Assert.Equal(new[] { 5, 6, 7 }, items);
    }

    [Fact]
    public void RandomPicksComeFromTheListWithoutRepeats()
    {
        Random.seed = 2;
        List<int> list = new List<int> { 10, 20, 30, 40 };
        Assert.Contains(GeneralUtils.GetRandomItemFromList(list), list);
        List<int> picks = GeneralUtils.GetRandomItemsFromList(list, 4);
        // Picking all four leaves the source list unchanged, and after sorting the picks contain
        // each item exactly once.
        Assert.Equal(new[] { 10, 20, 30, 40 }, list);
        picks.Sort();
        Assert.Equal(list, picks);
        // Four distinct ints from 3 up to 7 exclude the upper bound, so the only possible set is
        // 3, 4, 5, 6.
        List<int> ints = GeneralUtils.GetRandomInts(3, 7, 4);
        ints.Sort();
        Assert.Equal(new[] { 3, 4, 5, 6 }, ints);
        // Extracting removes the picked item, so four items become three.
        int taken = GeneralUtils.ExtractRandomItemFromList(list);
        Assert.Equal(3, list.Count);
        Assert.DoesNotContain(taken, list);
    }

    [Fact]
    public void CheckArraysSameSizeLogsMismatchesAndZeroLengths()
    {
        // Equal lengths pass even across element types. Zero lengths pass only when the flag
        // allows them. Neither case logs anything.
        Assert.True(GeneralUtils.CheckArraysSameSize("m", false, new int[2], new string[2]));
        Assert.True(GeneralUtils.CheckArraysSameSize("m", true, new int[0], new int[0]));
        Assert.Empty(Host.Log);
        // Each failure logs an Error line: the given message for a size mismatch, a fixed message
        // for a zero length.
        Assert.False(GeneralUtils.CheckArraysSameSize("sizes differ", false, new int[2], new int[3]));
        Assert.False(GeneralUtils.CheckArraysSameSize("m", false, new int[0], new int[0]));
        Assert.Equal(new[] { "Error: sizes differ", "Error: No array should have a length of zero" }, Host.Log);
    }

    [Fact]
    public void CollisionsNeedOverlapNotTouchingEdges()
    {
        // Ranges 0–2 and 1–3 overlap. 0–1 and 1–2 only touch at 1, which does not count.
        Assert.True(GeneralUtils.Check1dCollision(0, 2, 1, 3));
        Assert.False(GeneralUtils.Check1dCollision(0, 1, 1, 2));
        // The last two boxes meet the first only along an edge, which again is no collision.
        Assert.True(GeneralUtils.Check2dCollision(0, 2, 2, 0, 1, 3, 3, 1));
        Assert.False(GeneralUtils.Check2dCollision(0, 2, 2, 0, 2, 4, 2, 0));
        Assert.False(GeneralUtils.Check2dCollision(0, 2, 2, 0, 0, 2, 4, 2));
    }

    [Fact]
    public void TranslateTimeToStringGivesMinutesSecondsHundredths()
    {
        // 75.25 s is 1 minute, 15 seconds and 25 hundredths.
        Assert.Equal("1:15:25", GeneralUtils.TranslateTimeToString(75.25f));
    }

    [Fact]
    public void ActionProbabilityOneAlwaysPassesAndZeroNeverDoes()
    {
        Random.seed = 7;
        // A thousand draws check that probability 1 never fails and probability 0 never passes
        // across many random values.
        for (int i = 0; i < 1000; i++)
        {
            Assert.True(GeneralUtils.GetActionProbability(1));
            Assert.False(GeneralUtils.GetActionProbability(0));
        }
    }
}

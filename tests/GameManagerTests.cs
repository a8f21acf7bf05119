/*
 * Checks in Level01 that each press of G flips GodMode once, and that the flag holds across frames
 * in which G is not pressed.
 */
using Play;
using UnityEngine;
using Xunit;

public class GameManagerTests : GameTest
{
    [Fact]
    public void EachGPressedInAFrameFlipsGodMode()
    {
        Host.Load("Level01");
        Run("wait 0.1", "press G");
        Assert.True(GameStats.GodMode);
        Run("wait 0.1");
        Assert.True(GameStats.GodMode);
        Run("press G");
        Assert.False(GameStats.GodMode);
    }
}

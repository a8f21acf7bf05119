/*
 * Walks the hero into level pickups and checks their effects. A battery adds energy capped at 100,
 * hides itself, and plays its effect and sound where it stood. An energy drink doubles the hero's
 * speed and tints the hero yellow for its duration. Stride measures speed by holding the mouse
 * toward a point.
 */
using UnityEngine;
using Xunit;

public class PickupTests : LevelTest
{
    [Fact]
    public void ABatteryAddsItsEnergyUpToMaxEnergyAndItsEffectPlaysWhereItWas()
    {
        Run("wait 0.02");
        Assert.Equal(50, GameStats.Energy);
        // Starting at 97, the battery's energy is capped so that the total ends at 100.
        GameStats.Energy = 97;
        GameObject battery = GameObject.Find("Battery");
        Vector3 place = battery.transform.position;
        Assert.True(WalkTo(place));
        Assert.False(battery.activeSelf);
        Assert.Equal(100, GameStats.Energy);
        GameObject effect = GameObject.Find("BatteryPick");
        Assert.Equal(place, effect.transform.position);
        Assert.True(Sounds("BatteryPick"));
        Run("wait 1");
        Assert.False(effect.activeSelf);
    }

    [Fact]
    public void AnEnergyDrinkGivesItsSpeedAndTintForItsDuration()
    {
        Assert.True(WalkTo(GameObject.Find("EnergyDrink").transform.position));
        Assert.Null(GameObject.Find("EnergyDrink"));
        Material body = Hero.BodyRenderer.sharedMaterial;
        Assert.Equal(Color.yellow, body.color);
        Assert.Equal(Color.yellow, Hero.HairRenderer.sharedMaterial.color);
        // The drink doubles the speed from 5 to 10 units per second. After 3.5 s both the speed
        // and the colours are back to normal.
        Assert.Equal(10, Stride(0.5f), 1);
        Run("wait 3.5");
        Assert.Equal(Color.white, body.color);
        Assert.Equal(new Color(0.4f, 0.2f, 0.1f), Hero.HairRenderer.sharedMaterial.color);
        Assert.Equal(5, Stride(0.5f), 1);
    }

    /// <summary>The hero's speed over a walk of the given seconds.</summary>
    float Stride(float seconds)
    {
        // Points 10 units toward -z and holds Mouse0 for the given time. It divides the distance
        // covered by that time.
        Vector3 from = Hero.Position;
        Point(from + new Vector3(0, 0, -10));
        Run("hold Mouse0", "wait " + seconds, "release Mouse0");
        return Vector3.Distance(from, Hero.Position) / seconds;
    }
}

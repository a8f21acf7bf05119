/*
 * Plays Level01 against its zombies and checks their states. Tapping in time keeps a patrol zombie
 * in trance and eventually explodes a zombie. Missed beats lead through annoyed, alert, engage and
 * attack. A carried extinguisher stuns zombies. A badly timed tap fires a bad wave. The loops stop
 * at a time limit, so a failure ends in a failed assertion rather than a hang.
 */
using UnityEngine;
using Xunit;

public class ZombieTests : LevelTest
{
    /// <summary>
    /// Looks up the object named Zombie again on every access.
    /// </summary>
    static Zombie Zombie { get { return Find<Zombie>("Zombie"); } }

    [Fact]
    public void OnePatrolsInTranceAndGoodWavesInARowExplodeThem()
    {
        Zombie patrol = Find<Zombie>("PatrolZombie");
        Run("wait 2");
        Assert.Equal(ZombieStates.Trance, patrol.State);
        Assert.InRange(patrol.Position.z, 1.5f, 2.5f);
        // Tapping in time keeps the zombies in trance, so the patrol goes on to the second point and back.
        Material skin = Zombie.ZombieMainRenderer.sharedMaterial;
        while (patrol.Position.z > -1.4f && Time.time < 10)
        {
            TapBeat();
        }
        Assert.InRange(patrol.Position.z, -1.6f, -1.4f);
        // The skin colour's green channel has dropped below 1 while tapping in time.
        Assert.True(skin.color.g < 1);
        while (patrol.Position.z < 0 && Time.time < 15)
        {
            TapBeat();
        }
        Assert.Equal(ZombieStates.Trance, patrol.State);

        Zombie zombie = Zombie;
        while (zombie.gameObject.activeSelf && Time.time < 60)
        {
            TapBeat();
        }
        Assert.False(zombie.gameObject.activeSelf);
        Assert.True(GameStats.ZombiesExploded >= 1);
        // Exploding the zombie took at least 15 excellent beats.
        Assert.True(GameStats.ExcelentBeats >= 15);
        Assert.NotNull(GameObject.Find("ZombieExplosion"));
    }

    [Fact]
    public void MissedBeatsAnnoyAZombieThenItTurnsAlertChasesAndBites()
    {
        GameObject annoyed = Zombie.AnnoyedIcon;
        Run("wait 0.02");
        Assert.True(RunUntil(() => Zombie.State == ZombieStates.Annoyed, 10));
        Assert.True(annoyed.activeSelf);
        Assert.True(GameStats.ZombiesMolested >= 1);
        // The annoyed icon stays within 3.5 units of the point 3 above the zombie.
        Assert.InRange(Vector3.Distance(annoyed.transform.position, Zombie.Position + new Vector3(0, 3, 0)), 0, 3.5f);

        Assert.True(RunUntil(() => Zombie.State == ZombieStates.Alert, 5));
        Assert.False(annoyed.activeSelf);
        Assert.True(Zombie.AlertIcon.activeSelf);
        Assert.True(RunUntil(() => Zombie.State == ZombieStates.Engage, 2));
        Assert.True(Zombie.RageParticles.activeSelf);
        float away = Vector3.Distance(Zombie.Position, Hero.Position);
        Run("wait 1");
        // While engaged, the zombie closes in on the hero by more than 0.9 units in a second.
        Assert.True(Vector3.Distance(Zombie.Position, Hero.Position) < away - 0.9f);
        Assert.True(RunUntil(() => Zombie.State == ZombieStates.Attack, 10));
        // The attack plays the hero's Death animation.
        Assert.True(Hero.GetComponent<Animation>().IsPlaying("Death"));
    }

    [Fact]
    public void TheCarriedExtinguisherStunsTheZombieThatReachesTheHeroAndItsSprayTheNext()
    {
        Assert.True(WalkTo(new Vector3(0, 1, -3)));
        // Walking to this spot picks up the extinguisher.
        Assert.True(Hero.ExtinguisherCarryRef.activeSelf);
        Zombie next = Find<Zombie>("Zombie2");
        Point(Zombie.Position);
        Run("hold Mouse0");
        Assert.True(RunUntil(() => Zombie.State == ZombieStates.Stunned, 5));
        Run("release Mouse0");
        Assert.True(Zombie.StunnedIcon.activeSelf);
        Assert.False(Hero.ExtinguisherCarryRef.activeSelf);
        Assert.True(GameObject.Find("ExtinguisherSpread").activeSelf);
        // Zombie2 is still beyond reach of the hero, yet it is stunned 0.04 s later, so the spray
        // stunned it.
        Assert.True(Vector3.Distance(next.Position, Hero.Position) > next.ReachHeroTolerance);
        Run("wait 0.04");
        Assert.Equal(ZombieStates.Stunned, next.State);

        Run("wait 3.8");
        Assert.Equal(ZombieStates.Stunned, Zombie.State);
        // The stun lasts at least a further 3.8 s, and the zombie returns to Engage within the
        // next 0.4 s.
        Assert.True(RunUntil(() => Zombie.State == ZombieStates.Engage, 0.4f));
        Assert.False(Zombie.StunnedIcon.activeSelf);
    }

    [Fact]
    public void AFailedTapShootsABadWaveThatAnnoysAZombie()
    {
        Zombie zombie = Find<Zombie>("Zombie");
        Assert.True(RunUntil(() => Shows("Missed!"), 5));
        // Between two beats, farther than GoodInputDifference from both.
        float tap = BoomBox.CurrentStation.PreviousBeat + 0.45f;
        // Stops one 0.02 s frame before the tap time, so the press falls at 0.45 s after the beat.
        RunUntil(() => Time.timeSinceLevelLoad + 0.02f >= tap, 1);
        Run("press Space");
        GameObject wave = GameObject.Find("BadWave");
        // The bad wave starts at the hero's position, and no Good! message is shown.
        Assert.Equal(Hero.Position, wave.transform.position);
        Assert.False(Shows("Good!"));

        Assert.True(RunUntil(() => zombie.State == ZombieStates.Annoyed, 2));
        Assert.True(wave.activeSelf);
        Assert.NotNull(GameObject.Find("BadWaveImpact"));
    }
}

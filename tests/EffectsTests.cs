/*
 * Drives the sound and particle helpers through the test host. Clips are made with
 * AudioClip.Create, frames advance through typed wait commands or Host.Frame, and Host.Sounds
 * reports what is audible as "clip at volume" strings. Most volume checks scale through the Config
 * ratios that the GameTest base constructor resets to 1 before each test. Some tests load real
 * scenes to check objects that those scenes create and own.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EffectsTests : GameTest
{
    static AudioClip Clip(string name, float seconds)
    {
        // Samples are seconds × 1000 at a 1000 Hz mono rate, so the clip's length in seconds
        // equals the argument. For example, 2 gives 2000 samples, which is two seconds.
        return AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);
    }

    static AudioSource Source(string clip, float seconds)
    {
        AudioSource source = new GameObject(clip).AddComponent<AudioSource>();
        // Stopping the source before any helper runs means every sound a test sees comes from the
        // helper calls under test.
        source.Stop();
        source.clip = Clip(clip, seconds);
        return source;
    }

    static List<AudioClip> Clips(string name)
    {
        return new List<AudioClip> { Clip(name, 5) };
    }

    /// <summary>
    /// Builds particles with a 2 s sound attached. waitAudio decides whether InstantParticlesSFX
    /// must also wait for that sound before it deactivates the object.
    /// </summary>
    static InstantParticlesSFX Burst(bool waitAudio)
    {
        GameObject go = new GameObject("Burst");
        go.AddComponent<ParticleSystem>();
        go.AddComponent<AudioSource>().clip = Clip("Boom", 2);
        InstantParticlesSFX sfx = go.AddComponent<InstantParticlesSFX>();
        sfx.WaitAudioBeforeDestroy = waitAudio;
        return sfx;
    }

    [Fact]
    public void InstantParticlesPlayOnEnableAndDeactivateOnceParticlesAndUnlessToldNotToSoundEnd()
    {
        InstantParticlesSFX waiting = Burst(true);
        InstantParticlesSFX quick = Burst(false);
        Assert.True(waiting.particleSystem.isPlaying);
        // At 1.5 s the quick burst is already inactive, while the waiting one still has 0.5 s of
        // its 2 s clip left. 0.6 s later, past the clip's end, it is inactive too.
        Run("wait 1.5");
        Assert.True(waiting.gameObject.activeSelf);
        Assert.False(quick.gameObject.activeSelf);
        Run("wait 0.6");
        Assert.False(waiting.gameObject.activeSelf);
    }

    [Fact]
    public void ReusableSfxHidesUntilActivatedThereAndHidesAgainWhenParticlesAndSoundEnd()
    {
        Host.Load("Level01");
        Run("wait 0.1");
        // The reusable effect is absent from the scene until the event asks for it at a position.
        Assert.Null(GameObject.Find("BatteryPick"));
        Events.OnInstantSfx.EmitParams(this, new Vector3(1, 2, 3), InstantSfxNames.BatteryPick);
        ParticleSystem pick = Find<ParticleSystem>("BatteryPick");
        Assert.Equal(new Vector3(1, 2, 3), pick.transform.position);
        Assert.True(Sounds("BatteryPick") && pick.isPlaying);
        // The sound, 0.5 s long, now outlasts the particles.
        pick.duration = 0.2f;
        // At 0.3 s the 0.2 s particles are done but the 0.5 s sound is not, so the object stays
        // active. By 0.6 s both have ended.
        Run("wait 0.3");
        Assert.True(pick.gameObject.activeSelf);
        Run("wait 0.3");
        Assert.False(pick.gameObject.activeSelf);
    }

    [Fact]
    public void ParticleObjectsPlayStopDieAndLeaveAnEffectBehind()
    {
        ParticleSystem looping = new GameObject("Looping").AddComponent<ParticleSystem>();
        looping.loop = true;
        looping.gameObject.AddComponent<ClearParticlesOnDisable>();
        Assert.True(looping.isPlaying);
        looping.gameObject.SetActive(false);
        Assert.False(looping.isPlaying);

        // This call uses the string overload of Burst below, which gives particles carrying
        // DestroyParticles.
        ParticleSystem burst = Burst("Burst");
        CreateFxOnDestroy fx = burst.gameObject.AddComponent<CreateFxOnDestroy>();
        fx.SpecialFxPrefab = Host.Asset(() => Burst("Fx").gameObject);
        burst.transform.position = new Vector3(1, 2, 3);
        // The burst must survive 0.9 s and be destroyed by 1.1 s. As it goes, CreateFxOnDestroy
        // leaves an Fx clone at its position, and that clone in turn must disappear between 0.8
        // and 1.1 s later.
        Run("wait 0.9");
        Assert.True(burst != null);
        Run("wait 0.2");
        Assert.True(burst == null);
        Assert.Equal(new Vector3(1, 2, 3), GameObject.Find("Fx(Clone)").transform.position);
        Run("wait 0.8");
        Assert.NotNull(GameObject.Find("Fx(Clone)"));
        Run("wait 0.3");
        Assert.Null(GameObject.Find("Fx(Clone)"));
    }

    /// <summary>Particles that play by themselves and whose object goes when they end.</summary>
    static ParticleSystem Burst(string name)
    {
        ParticleSystem particles = new GameObject(name).AddComponent<ParticleSystem>();
        particles.gameObject.AddComponent<DestroyParticles>();
        return particles;
    }

    [Fact]
    public void MusicVolumeFollowsTheRatioAtStartAndEveryFrameOnlyWhenAskedTo()
    {
        Config.MusicVolumeRatio = 0.5f;
        Host.Load("Level01");
        Run("wait 0.1");
        // 0.15 at a 0.5 ratio means the Level01 music's own volume is 0.3. Raising the ratio to 1
        // changes nothing until UpdateVolumeRealTime is set. After that, one 0.02 s frame is
        // enough to reach 0.30.
        Assert.Contains("LevelMusic at 0.15", Host.Sounds());
        Config.MusicVolumeRatio = 1;
        Run("wait 0.1");
        Assert.Contains("LevelMusic at 0.15", Host.Sounds());
        Find<SetMusicVolumeRatio>("Music").UpdateVolumeRealTime = true;
        Run("wait 0.02");
        Assert.Contains("LevelMusic at 0.30", Host.Sounds());
    }

    [Fact]
    public void MenuSoundsScaleByTheSfxRatio()
    {
        Config.SfxVolumeRatio = 0.5f;
        Host.Load("MainMenu");
        // The clicks hit menu buttons at those screen positions. Each sound plays at its volume
        // times the 0.5 SFX ratio.
        Run("wait 0.1", "click 400 220");
        Assert.Contains("Selection at 0.50", Host.Sounds());
        Run("wait 0.1", "click 400 170");
        Assert.Contains("LevelStart at 0.50", Host.Sounds());
        // Halving the back sound here gives 0.5 × 0.5 = 0.25 when Back plays in Credits. The test
        // therefore expects the player found in MainMenu to still be the one used in Credits.
        Find<MenuSoundsPlayer>("MenuSoundsPlayer(Clone)").BackSoundVolume = 0.5f;
        Host.Load("Credits");
        Run("wait 0.1", "click 90 430");
        Assert.Contains("Back at 0.25", Host.Sounds());
    }

    [Fact]
    public void PersistentSoundStartsOnceAtTheScaledVolumeAndStops()
    {
        Config.SfxVolumeRatio = 0.5f;
        AudioSource hum = Source("Hum", 1);
        hum.loop = true;
        // The second call finds the source already playing and must neither restart it nor change
        // its volume, so only the first start at 0.8 × 0.5 = 0.40 is heard.
        SoundUtils.UpdatePersistentSoundClip(true, hum, 0.8f);
        SoundUtils.UpdatePersistentSoundClip(true, hum, 1);
        Assert.Equal(new List<string> { "Hum at 0.40" }, Host.Sounds());
        SoundUtils.UpdatePersistentSoundClip(false, hum, 1);
        Assert.Empty(Host.Sounds());
    }

    [Fact]
    public void BlendedSoundStartsTheIdleSourceOfTwoEachDelay()
    {
        Config.SfxVolumeRatio = 0.5f;
        AudioSource a = Source("A", 3);
        AudioSource b = Source("B", 3);
        // Starting at 0.02, the first 0.02 s frame runs the countdown out, so A starts at once.
        // With a delay of 2 and 3 s clips, B starts about 2 s later. A then ends at 3 s while B
        // still plays, and near 4 s A restarts as the idle source.
        float count = 0.02f;
        Blend(a, b, ref count, 1);
        Assert.Equal(new List<string> { "A at 0.50" }, Host.Sounds());
        Blend(a, b, ref count, 105);
        Assert.True(a.isPlaying && b.isPlaying);
        Blend(a, b, ref count, 50);
        Assert.True(!a.isPlaying && b.isPlaying);
        Blend(a, b, ref count, 50);
        Assert.True(a.isPlaying && b.isPlaying);
        // Passing false stops both sources.
        SoundUtils.UpdatePersistentSoundClipWithBlend(false, a, b, 1, ref count, 2);
        Assert.Empty(Host.Sounds());
    }

    static void Blend(AudioSource a, AudioSource b, ref float count, int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Host.Frame(0.02f);
            SoundUtils.UpdatePersistentSoundClipWithBlend(true, a, b, 1, ref count, 2);
        }
    }

    [Fact]
    public void RandomSoundsPlayFromTheListAndOnlyOverrideWhenAllowed()
    {
        AudioSource source = Source("Song", 5);
        // Without a volume argument the one-shot plays at 1.00.
        SoundUtils.PlayOneShotRandomSoundFromList(source, Clips("Pop"));
        SoundUtils.PlayOneShotRandomSoundFromList(source, Clips("Pip"), 0.5f);
        Assert.Equal(new List<string> { "Pop at 1.00", "Pip at 0.50" }, Host.Sounds());
        source.Stop();

        // With overriding off, a play succeeds only while the source is idle, so Miss is refused
        // once Hit is playing. The default allows override, so Cut replaces Hit and ends up as the
        // only sound heard.
        Assert.True(SoundUtils.PlayRandomSoundFromList(source, Clips("Hit"), false));
        Assert.False(SoundUtils.PlayRandomSoundFromList(source, Clips("Miss"), false));
        Assert.True(SoundUtils.PlayRandomSoundFromList(source, Clips("Cut")));
        Assert.Equal(new List<string> { "Cut at 1.00" }, Host.Sounds());
    }
}

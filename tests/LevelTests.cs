/*
 * Plays Level01 through LevelTest's helpers. It covers the radio's songs, beats and between-song
 * clips, the dial that tunes between stations, beat taps and the waves they shoot, and the hero's
 * walk, the following camera and death by a zombie bite. Timings are waits or RunUntil limits in
 * seconds, so the checks rest on the level's own clip and beat lengths.
 */
using UnityEngine;
using Xunit;

public class LevelTests : LevelTest
{
    [Fact]
    public void TheTunedStationPlaysSongsOnTheirBeatThenMixesOrAdvertisesAndADTune()
    {
        // God mode keeps the zombies that the missed beats anger from ending the level.
        Run("press G", "wait 0.1");
        RadioStation station = BoomBox.CurrentStation;
        string song = station.Audio.clip.name;
        Assert.True(Sounds(song));
        float beat = station.NextBeat;
        // The station must pass the saved beat within 2 s, and its next beat is then exactly one
        // CurrentBeatDelay later.
        Assert.True(RunUntil(() => station.PreviousBeat == beat, 2));
        Assert.Equal(beat + station.CurrentBeatDelay, station.NextBeat);

        // Within 31 s the song gives way to a Mix or Advert clip, and within 8 s more a Song plays
        // again.
        Assert.True(RunUntil(() => station.State != RadioStationStates.Playing, 31));
        string between = station.Audio.clip.name;
        Assert.True(between.StartsWith("Mix") || between.StartsWith("Advert"));
        Assert.True(Sounds(between));
        Assert.True(RunUntil(() => station.State == RadioStationStates.Playing, 8));
        Assert.StartsWith("Song", station.Audio.clip.name);

        // D starts tuning with one of two tuning sounds. The dial sits between 75 and 95 at 0.5 s
        // and reaches 115 by 1.1 s, and the old station is left inactive.
        Run("press D");
        Assert.Equal(BoomBoxStates.Tuning, BoomBox.State);
        Assert.True(Sounds("Tuning1") || Sounds("Tuning2"));
        Transform dial = GameObject.Find("DialGameObject").transform;
        Run("wait 0.5");
        Assert.InRange(dial.position.x, 75, 95);
        Run("wait 0.6");
        Assert.Equal(115, dial.position.x);
        Assert.Equal(BoomBoxStates.Tuned, BoomBox.State);
        Assert.NotSame(station, BoomBox.CurrentStation);
        Assert.True(Sounds(BoomBox.CurrentStation.Audio.clip.name));
        Assert.False(station.Active);

        // Tuning with A twice returns to the first station.
        Run("press A", "wait 1.1", "press A", "wait 0.1");
        Assert.Same(station, BoomBox.CurrentStation);
        Assert.Equal(BoomBoxStates.Tuned, BoomBox.State);
    }

    [Fact]
    public void TapsNearABeatShootGoodWavesAndMissedBeatsAndNoiseShootTheirs()
    {
        // A 0.5 s noise limit lets the noise message after D appear within a second. The 0.5
        // speech ratio makes the voice clip report 0.50.
        BoomBox.NoiseTimeLimit = 0.5f;
        Config.SpeechVolumeRatio = 0.5f;
        Assert.True(RunUntil(() => Shows("1"), 3));
        Assert.True(RunUntil(() => Shows("GO!!"), 2));

        // A tap on the beat scores Excellent with its wave at the hero. A tap 0.2 s late scores
        // Good, and the excellent count stays at 1.
        TapBeat();
        Assert.True(Shows("Excellent!!"));
        Assert.Contains(Host.Sounds(), sound => sound.StartsWith("Voice") && sound.EndsWith(" at 0.50"));
        Assert.Equal(Hero.Position, GameObject.Find("ExcellentWave").transform.position);

        TapBeat(0.2f);
        Assert.True(Shows("Good!"));
        Assert.NotNull(GameObject.Find("GoodWave"));
        Assert.Equal(1, GameStats.ExcelentBeats);

        // A beat left untapped shows Missed and leaves a SilentWave.
        Assert.True(RunUntil(() => Shows("Missed!"), 2));
        Assert.NotNull(GameObject.Find("SilentWave"));

        Run("press D");
        Assert.True(RunUntil(() => Shows("Too much noise!"), 1));
        Assert.NotNull(GameObject.Find("NoisyWave"));
    }

    [Fact]
    public void TheHeroWalksTowardThePointerWithTheCameraAndABiteKillsIt()
    {
        // Each G flips the GOD MODE label, so the walk below runs without god mode.
        Run("wait 0.1", "press G");
        Assert.True(Shows("GOD MODE"));
        Run("press G");
        Assert.False(Shows("GOD MODE"));

        Point(new Vector3(5, 1, 5));
        Run("hold Mouse0", "wait 0.5");
        Assert.True(Hero.GetComponent<Animation>().IsPlaying("Walk"));
        Run("release Mouse0", "wait 0.1");
        Assert.True(Hero.GetComponent<Animation>().IsPlaying("Idle"));
        Vector3 walked = Hero.Position;
        // Half a second of walking puts the hero between 1.5 and 2 on both x and z. The camera
        // follows at height 15 and 10 units back in z.
        Assert.InRange(walked.x, 1.5f, 2);
        Assert.InRange(walked.z, 1.5f, 2);
        Assert.Equal(new Vector3(walked.x, 15, walked.z - 10), Camera.main.transform.position);

        // Within the zombie's reach: it turns alert, then engages and bites.
        Assert.True(WalkTo(new Vector3(6, 1, 1)));
        Assert.True(RunUntil(() => Hero.GetComponent<Animation>().IsPlaying("Death"), 5));
        Assert.Equal(ZombieStates.Attack, Find<Zombie>("Zombie").State);
        // The level stays loaded 1.9 s after the death is seen, then moves to LevelSelection
        // within 0.2 s more.
        Run("wait 1.9");
        Assert.Equal("Level01", Application.loadedLevelName);
        Run("wait 0.2");
        Assert.Equal("LevelSelection", Application.loadedLevelName);
    }
}

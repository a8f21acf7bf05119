using System;
using System.IO;
using Play;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean engine with play's scenes registered and the game's statics as a
/// new run has them, and ends with no script having thrown.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly Session _session = new Session(TextWriter.Null);

    protected GameTest()
    {
        Scenes.Register(null);
        GameStats.ResetLevelStats();
        GameStats.HighScores.Clear();
        GameStats.GodMode = false;
        GameStats.Energy = 0;
        Config.MusicVolumeRatio = 1;
        Config.SfxVolumeRatio = 1;
        Config.SpeechVolumeRatio = 1;
        Config.HelpEnabled = true;
    }

    public void Dispose()
    {
        Assert.DoesNotContain(Host.Log, line => line.StartsWith("Exception"));
    }

    /// <summary>Runs play's typed commands, as a user types them.</summary>
    protected void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            _session.Run(command);
        }
    }

    protected static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static bool Shows(string text)
    {
        return Host.Drawn.Exists(draw => draw.Text == text);
    }

    protected static bool Sounds(string clip)
    {
        return Host.Sounds().Exists(sound => sound.StartsWith(clip + " at "));
    }
}

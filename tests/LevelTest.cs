using System;
using System.Globalization;
using UnityEngine;

/// <summary>A test in Level01, with a user's ways of walking the hero and tapping the beat.</summary>
public abstract class LevelTest : GameTest
{
    protected LevelTest()
    {
        Host.Load("Level01");
    }

    protected static Hero Hero { get { return Find<Hero>("Hero"); } }
    protected static BoomBox BoomBox { get { return Find<BoomBox>("BoomBox"); } }

    /// <summary>Runs frames until done, for at most the given seconds; true when done.</summary>
    protected bool RunUntil(Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds; t += 0.02f)
        {
            if (done())
            {
                return true;
            }
            Run("wait 0.02");
        }
        return done();
    }

    /// <summary>Holds the left button with the pointer kept on the target's spot on the ground.</summary>
    protected bool WalkTo(Vector3 target, float seconds = 5)
    {
        Run("hold Mouse0");
        bool reached = RunUntil(() =>
        {
            Vector3 away = target - Hero.Position;
            away.y = 0;
            Point(target);
            return away.magnitude < 0.3f;
        }, seconds);
        Run("release Mouse0");
        return reached;
    }

    /// <summary>Walks toward the exit door, tapping each beat on the way, until the score shows.</summary>
    protected void TapToTheDoor()
    {
        Point(GameObject.Find("ExitDoor").transform.position);
        Run("hold Mouse0");
        while (Application.loadedLevelName != "Score" && Time.time < 60)
        {
            TapBeat();
        }
        Run("release Mouse0");
    }

    protected void Point(Vector3 target)
    {
        Vector3 screen = Camera.main.WorldToScreenPoint(target);
        Run(string.Format(CultureInfo.InvariantCulture, "mouse {0} {1}", screen.x, Screen.height - screen.y));
    }

    /// <summary>Presses Space in the first frame at or after the next beat, plus the offset.</summary>
    protected void TapBeat(float offset = 0)
    {
        float beat = BoomBox.CurrentStation.NextBeat + offset;
        RunUntil(() => Time.timeSinceLevelLoad + 0.02f >= beat, 5);
        Run("press Space");
    }
}

/*
 * Plays levels to the Score scene and checks the score lines, the saving of the high score and the
 * Perfect Beat bonus. A temporary prefs file is registered so that saves land in it. The second
 * half of the first test clears the in-memory scores and re-registers the same file, so the kept
 * 400 must be read back from it.
 */
using System.IO;
using Play;
using UnityEngine;
using Xunit;

public class ScoreTests : LevelTest
{
    [Fact]
    public void TheExitDoorShowsTheScoreThatKeepsAndSavesTheHighScoreAndUnlocksLevel02()
    {
        string prefs = Path.GetTempFileName();
        Scenes.Register(prefs);
        Host.Load("Level01");
        Point(GameObject.Find("ExitDoor").transform.position);
        Run("hold Mouse0");
        Assert.True(RunUntil(() => Application.loadedLevelName == "Score", 3));
        Run("release Mouse0", "wait 0.1");
        // 50 energy times 5 gives 250, and the Perfect Stealth bonus adds 50, leaving 100 of the
        // 400 to lines not checked here.
        Assert.True(Shows("Energy left: 50 X 5 = 250 pts."));
        Assert.True(Shows("50 pts Perfect Stealth bonus: ACHIEVED"));
        Assert.True(Shows("50 pts Zombies Exterminated bonus: MISSED"));
        Assert.True(Shows("50 pts Quick Run bonus: MISSED"));
        Assert.True(Shows("Level score: 400 pts."));
        Assert.True(Shows("High score: 400 pts."));

        // The button at 675, 440 saves both the score and the unlock key for Level01 to the prefs
        // file.
        Run("click 675 440");
        Assert.Contains("Level01=400", File.ReadAllLines(prefs));
        Assert.Contains("Keys=Level01", File.ReadAllLines(prefs));
        Run("wait 0.1");
        Assert.True(Shows("Level01 - High: 400 pts"));
        Run("click 400 240", "wait 1.1");
        Assert.Equal("Level02", Application.loadedLevelName);

        // A later, lower score leaves the high score saved in the prefs.
        GameStats.HighScores.Clear();
        Scenes.Register(prefs);
        Host.Load("LevelSelection");
        Run("wait 0.1");
        Assert.True(Shows("Level01 - High: 400 pts"));
        Host.Load("Level01");
        // Starting energy of 10 gives 50 points, which is below the saved 400 and so does not
        // replace it.
        Find<SceneManager>("SceneManager").LevelStartingEnergy = 10;
        Point(GameObject.Find("ExitDoor").transform.position);
        Run("hold Mouse0");
        Assert.True(RunUntil(() => Application.loadedLevelName == "Score", 3));
        Run("wait 0.1");
        Assert.True(Shows("Level score: 200 pts."));
        Assert.True(Shows("High score: 400 pts."));
        File.Delete(prefs);
    }

    [Fact]
    public void OnlyALevelWhoseJudgedBeatsWereAllExcellentGetsThePerfectBeatBonus()
    {
        Run("press G");
        // Taps until three beats have been judged excellent.
        while (GameStats.ExcelentBeats < 3)
        {
            TapBeat();
        }
        TapToTheDoor();
        Run("wait 0.1");
        Assert.Equal(GameStats.ExcelentBeats, GameStats.LevelBeats);
        Assert.True(Shows("100 pts Perfect Beat bonus: ACHIEVED"));

        Host.Load("Level01");
        Assert.Equal(0, GameStats.LevelBeats);
        Assert.True(RunUntil(() => Shows("Missed!"), 5));
        TapBeat();
        TapBeat();
        TapToTheDoor();
        Run("wait 0.1");
        // One beat missed before any tap is judged, so judged beats exceed excellent ones by one
        // and the bonus is missed.
        Assert.Equal(GameStats.ExcelentBeats + 1, GameStats.LevelBeats);
        Assert.True(Shows("100 pts Perfect Beat bonus: MISSED"));
    }
}

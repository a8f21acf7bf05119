/*
 * Drives the menu scenes and the fade screen through the scripted host and checks each result.
 * Each test loads a scene, moves time on with "wait", sends input with "press" or "click", and
 * then checks the loaded level name, the recorded GUI draws and the sounds. UsePrefs supplies the
 * stored settings. Drawn and ClickOn locate a drawn item by its exact text. Most checks sit just
 * before and just after a delay so that they pin its length.
 */
using System.Globalization;
using System.IO;
using Play;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Writes key=value lines to a temporary file and registers its path. The file is deleted as
    /// soon as Register returns, so it exists only during that call.
    /// </summary>
    static void UsePrefs(params string[] lines)
    {
        string path = Path.GetTempFileName();
        File.WriteAllLines(path, lines);
        Scenes.Register(path);
        File.Delete(path);
    }

    /// <summary>
    /// Returns the first recorded draw whose text matches exactly.
    /// </summary>
    static GuiDraw Drawn(string text)
    {
        return Host.Drawn.Find(draw => draw.Text == text);
    }

    /// <summary>
    /// Clicks the centre of the drawn item's rectangle. The invariant culture keeps a period as the
    /// decimal mark, so the command reads the same on any machine.
    /// </summary>
    void ClickOn(string text)
    {
        Vector2 center = Drawn(text).Rect.center;
        Run(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", center.x, center.y));
    }

    static string Scene
    {
        get { return Application.loadedLevelName; }
    }

    [Fact]
    public void SplashReadsThePrefsAndLoadsTheMainMenuAfterTheStartDelay()
    {
        // MusicVolumeRatio is not in these prefs, so setting it to 0 first shows that Splash sets
        // it to 1 itself.
        UsePrefs("SfxVolume=0.5", "SpeechVolume=0.25", "HelpEnabled=0");
        Config.MusicVolumeRatio = 0;
        Host.Load("Splash");
        Run("wait 0.1");
        Assert.Equal(1, Config.MusicVolumeRatio);
        Assert.Equal(0.5f, Config.SfxVolumeRatio);
        Assert.Equal(0.25f, Config.SpeechVolumeRatio);
        Assert.False(Config.HelpEnabled);

        Run("press Return");
        // The start sound plays at the SfxVolume of 0.5, printed with two decimals.
        Assert.Contains("StartSound at 0.50", Host.Sounds());
        // A second start during the countdown must not restart the 1 s delay.
        Run("wait 0.5", "press Return", "wait 0.4");
        // The first press came at 0.1 s, so 0.9 s have passed since it and the scene is still
        // Splash. At 1.1 s the main menu has loaded.
        Assert.Equal("Splash", Scene);
        Run("wait 0.2");
        Assert.Equal("MainMenu", Scene);

        Host.Load("Splash");
        // A click at the screen centre starts the game just as Return does.
        Run("wait 0.1", "click 400 240");
        Assert.True(Sounds("StartSound"));
        Run("wait 1.1");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void MainMenuButtonsOpenTheirScenesWithTheSelectionSoundAndEscapeQuits()
    {
        string[] scenes = { "LevelSelection", "Credits", "Help" };
        // For i = 2 the click lands at y 365, the middle of the third button, which spans 340 to
        // 390.
        for (int i = 0; i < scenes.Length; i++)
        {
            Host.Load("MainMenu");
            // Buttons 50 high, from y 200, 70 apart; 0.6 s lets the last 0.5 s selection sound end.
            Run("wait 0.6", "click 400 " + (225 + 70 * i));
            Assert.Equal(scenes[i], Scene);
            Assert.True(Sounds("Selection"));
        }
        Host.Load("MainMenu");
        Run("wait 0.1");
        // Loading the menu alone does not request a quit.
        Assert.False(Host.QuitRequested);
        Run("press Escape");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void CreditsAndHelpBackReturnToTheMainMenuWithTheBackSound()
    {
        foreach (string scene in new[] { "Credits", "Help" })
        {
            Host.Load(scene);
            // The Back button sits at 95, 430, and the level selection uses the same spot.
            Run("wait 0.6", "click 95 430");
            Assert.Equal("MainMenu", Scene);
            Assert.True(Sounds("Back"));
        }
    }

    [Fact]
    public void LevelSelectionShowsHighScoresUnlocksInOrderAndStartsAfterTheDelay()
    {
        Host.Load("LevelSelection");
        Run("wait 0.1");
        // Without prefs Level02 is locked, so the click plays no sound and loads nothing.
        ClickOn("Level02 - High: 0 pts");
        Run("wait 1.1");
        Assert.Equal("LevelSelection", Scene);
        Assert.False(Sounds("LevelStart"));

        ClickOn("Level01 - High: 0 pts");
        Assert.True(Sounds("LevelStart"));
        // The menu sounds player is kept so that the test can show it is the same object after
        // Intro loads.
        GameObject player = GameObject.Find("MenuSoundsPlayer(Clone)");
        Run("wait 0.9");
        // The start is delayed: nothing has loaded at 0.9 s, and Intro is loaded at 1.1 s.
        Assert.Equal("LevelSelection", Scene);
        Run("wait 0.2");
        Assert.Equal("Intro", Scene);
        Assert.Same(player, GameObject.Find("MenuSoundsPlayer(Clone)"));

        UsePrefs("Keys=Level01,Level02", "Level01=120");
        Host.Load("LevelSelection");
        Run("wait 0.1");
        Assert.False(GameStats.HighScores.ContainsKey("Level02"));
        ClickOn("Level02 - High: 0 pts");
        Assert.True(Shows("Level01 - High: 120 pts"));
        Run("wait 1.1");
        // Level01 passes through Intro, but Level02 loads directly and leaves no menu sounds
        // player behind.
        Assert.Equal("Level02", Scene);
        Assert.Null(GameObject.Find("MenuSoundsPlayer(Clone)"));

        Host.Load("LevelSelection");
        Run("wait 0.1", "click 95 430");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void IntroScrollsThenLoadsStoryAndItsSkipLoadsLevel01()
    {
        Host.Load("Intro");
        Run("wait 1.9");
        Assert.Equal(0, Drawn("Intro").Rect.y);
        // 2 s still, then 200 px/s up to y -544 (2.72 s), then 2 s still.
        Run("wait 1");
        // The scroll starts at 2 s, so at 2.9 s it has run 0.9 s at 200 px/s and y is about -180.
        Assert.InRange(Drawn("Intro").Rect.y, -200, -160);
        Run("wait 3.7");
        Assert.Equal("Intro", Scene);
        // The scroll ends at 4.72 s and the hold lasts until 6.72 s, so at 6.6 s the scene is
        // still Intro and at 6.8 s it is Story.
        Assert.Equal(-544, Drawn("Intro").Rect.y);
        Run("wait 0.2");
        Assert.Equal("Story", Scene);

        Host.Load("Intro");
        Run("wait 0.1");
        Assert.Contains("MenuMusic at 0.30", Host.Sounds());
        // The skip button at 720, 440 goes straight to Level01 and stops both the menu music and
        // its player.
        Run("click 720 440");
        Assert.Equal("Level01", Scene);
        Assert.Null(GameObject.Find("MenuSoundsPlayer(Clone)"));
        Assert.False(Sounds("MenuMusic"));
    }

    [Fact]
    public void StorySlidesEachSlideIntoTheFrameHoldsItThenLoadsLevel01()
    {
        // Down, Up, Left, Right, FadeIn halfway through their 1 s entry into the frame at 100, 40.
        Vector2[] halfway = { new Vector2(100, -140), new Vector2(100, 220), new Vector2(400, 40), new Vector2(-200, 40), new Vector2(100, 40) };
        Host.Load("Story");
        for (int i = 0; i < halfway.Length; i++)
        {
            Run("wait 0.5");
            GuiDraw slide = Drawn("Slide" + (i + 1));
            // Slides 1 to 4 stay fully opaque while they enter. Only slide 5 fades, and it is
            // about half visible halfway through its entry.
            Assert.InRange(slide.Rect.x, halfway[i].x - 13, halfway[i].x + 13);
            Assert.InRange(slide.Rect.y, halfway[i].y - 13, halfway[i].y + 13);
            Assert.InRange(slide.Color.a, i < 4 ? 1 : 0.45f, i < 4 ? 1 : 0.55f);
            Assert.True(Shows("Enter:  Next"));
            Run("wait 1");
            slide = Drawn("Slide" + (i + 1));
            // By 1.5 s every slide rests in the frame at full opacity.
            Assert.Equal(100, slide.Rect.x, 0.01f);
            Assert.Equal(40, slide.Rect.y, 0.01f);
            Assert.Equal(1, slide.Color.a, 0.01f);
            // A slide's 2 s start one frame after the last one's end.
            Run("wait 0.52");
        }
        Run("wait 0.1");
        Assert.Equal("Level01", Scene);

        // With help off, neither hint is drawn. Return finishes the current slide at once and
        // shows the next one, and Escape skips to Level01.
        Config.HelpEnabled = false;
        Host.Load("Story");
        Run("wait 0.1");
        Assert.False(Shows("Enter:  Next"));
        Assert.False(Shows("Escape: Skip"));
        Run("press Return");
        Assert.Equal(40, Drawn("Slide1").Rect.y);
        Assert.True(Shows("Slide2"));
        Run("press Escape");
        Assert.Equal("Level01", Scene);
    }

    [Fact]
    public void LoadingFadeScreenFadesOutLoadsTheGivenLevelAndFadesBackIn()
    {
        // The Fade scene builds a screen with a 0.5 s fade and a texture named Black, so its draws
        // can be found by that text.
        Host.Scenes["Fade"] = () =>
        {
            LoadingFadeScreen screen = new GameObject("Fade").AddComponent<LoadingFadeScreen>();
            screen.FadeLength = 0.5f;
            screen.FadeTexture = new Texture2D(2, 2) { name = "Black" };
        };
        Host.Load("Fade");
        LoadingFadeScreen fade = Find<LoadingFadeScreen>("Fade");
        // Kept alive across the load of Credits so that it can fade back in afterwards.
        Object.DontDestroyOnLoad(fade);
        Run("wait 0.1");
        Assert.False(Shows("Black"));

        fade.LoadLevel("Credits");
        // At 0.26 s into the 0.5 s fade out, the alpha is about one half. At 0.52 s Credits has
        // loaded.
        Run("wait 0.26");
        Assert.InRange(Host.Drawn.Find(draw => draw.Text == "Black").Color.a, 0.45f, 0.55f);
        Run("wait 0.26");
        Assert.Equal("Credits", Application.loadedLevelName);
        Run("wait 0.24");
        // At 0.24 s into the fade in the alpha is about one half again, and at 0.5 s the texture
        // is no longer drawn.
        Assert.InRange(Host.Drawn.Find(draw => draw.Text == "Black").Color.a, 0.45f, 0.55f);
        Run("wait 0.26");
        Assert.False(Shows("Black"));
    }
}

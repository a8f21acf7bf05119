/*
 * Plays Level01 through LevelTest's pointer, key and wait commands and checks what the HUD and
 * level show. This covers the energy bar and its beat frame, a screen message, the pause menu and
 * its background, and the wall and roof that turn transparent around the hero. Draws are read back
 * from Host.Drawn by their text or texture name.
 */
using UnityEngine;
using Xunit;

public class HudTests : LevelTest
{
    static Rect Drawn(string texture)
    {
        // Texture names are matched through the same Text field that labels use.
        return Host.Drawn.Find(draw => draw.Text == texture).Rect;
    }

    [Fact]
    public void EnergyDrainsStepByStepTheBarShrinksAndTurnsLowAndAtZeroTheLightsAndRadioGoOffAndZombiesTurnAlert()
    {
        GameHUD hud = BoomBox.GetComponent<GameHUD>();
        // With 20 energy drained each second, energy reads 50 at 0.9 s and draws a 100-pixel bar,
        // so each energy point is two pixels wide.
        hud.TimeToDecreaseEnergy = 1;
        hud.EnergyAmountToDecrease = 20;
        Run("wait 0.9");
        Assert.Equal(50, GameStats.Energy);
        Assert.Equal(100, Drawn("GoodEnergy").width);
        // On a beat the frame pulses to BeatFrame, then returns to Frame within 0.3 s.
        Assert.True(RunUntil(() => Shows("BeatFrame"), 1.5f));
        Run("wait 0.3");
        Assert.True(Shows("Frame"));
        Assert.False(Shows("BeatFrame"));

        Assert.True(RunUntil(() => GameStats.Energy == 30, 1));
        Run("wait 0.02");
        // 30 energy gives 60 pixels. At 10 the bar switches to the LowEnergy texture at 20 pixels,
        // while the lantern and radio still run.
        Assert.Equal(60, Drawn("GoodEnergy").width);
        Assert.True(RunUntil(() => GameStats.Energy == 10, 1.1f));
        Run("wait 0.02");
        Assert.Equal(20, Drawn("LowEnergy").width);
        Assert.True(Hero.LanternPointLight.enabled);
        Assert.True(Sounds(BoomBox.CurrentStation.Audio.clip.name));

        Assert.True(RunUntil(() => GameStats.Energy == 0, 1.1f));
        Run("wait 0.04");
        // At zero the lantern lights, radio sound and spectrum go off, and each zombie named here
        // turns Alert.
        Assert.False(Hero.LanternPointLight.enabled);
        Assert.False(Hero.LanternSpotLight.enabled);
        Assert.True(Shows("BoomboxOff"));
        Assert.False(Shows("Spectrum"));
        Assert.False(BoomBox.CurrentStation.Active);
        Assert.False(Sounds(BoomBox.CurrentStation.Audio.clip.name));
        foreach (string name in new[] { "Zombie", "Zombie2", "PatrolZombie" })
        {
            Assert.Equal(ZombieStates.Alert, Find<Zombie>(name).State);
        }
        // A further second leaves energy at 0 rather than going negative.
        Run("wait 1.1");
        Assert.Equal(0, GameStats.Energy);
    }

    [Fact]
    public void AScreenMessageAppearsWobblesAndClearsAfterItsDuration()
    {
        // Without energy the radio is silent, so only the message pressed for shows.
        Find<SceneManager>("SceneManager").LevelStartingEnergy = 0;
        Run("wait 0.1", "press UpArrow");
        Assert.True(Shows("Debug close zombies pleased"));
        float y = Drawn("Debug close zombies pleased").y;
        Run("wait 0.02");
        // The message's y changes between frames, and it lasts between about 2.82 and 3.02 s after
        // the press.
        Assert.NotEqual(y, Drawn("Debug close zombies pleased").y);
        Run("wait 2.8");
        Assert.True(Shows("Debug close zombies pleased"));
        Run("wait 0.2");
        Assert.False(Shows("Debug close zombies pleased"));
    }

    [Fact]
    public void EscapePausesTheLevelPlayResumesItAndMainMenuLeaves()
    {
        // The test later expects Battery to be gone after resuming from this spot.
        Assert.True(WalkTo(GameObject.Find("Battery").transform.position));
        Run("press Escape");
        // While paused, Hero and BoomBox can no longer be found and the PauseManager's listener is
        // enabled. Resuming restores the hero and disables the listener again.
        Assert.Null(GameObject.Find("Hero"));
        Assert.Null(GameObject.Find("BoomBox"));
        Assert.True(Find<AudioListener>("PauseManager").enabled);
        Run("wait 1");
        // After a second the pause menu draws two buttons. The click at (400, 210) resumes with
        // the Resume sound, and the one at (400, 290) returns to MainMenu.
        Assert.Equal(2, Host.Drawn.FindAll(draw => draw.Kind == "button").Count);

        Run("click 400 210");
        Assert.NotNull(GameObject.Find("Hero"));
        Assert.Null(GameObject.Find("Battery"));
        Assert.False(Find<AudioListener>("PauseManager").enabled);
        Assert.True(Sounds("Resume"));
        Run("wait 0.1");
        Assert.True(Shows("Frame") || Shows("BeatFrame"));

        Run("press Escape", "click 400 290");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void ThePauseBackgroundFitsAScreenTallerThanTheLayout()
    {
        // The test expects the background to cover a screen taller than the layout exactly, at its
        // full 1600×960.
        Screen.SetResolution(1600, 960, false);
        Run("press Escape");
        Rect background = Host.Drawn.Find(draw => draw.Text == "PauseBackground").Rect;
        Assert.Equal(new Vector2(1600, 960), new Vector2(background.width, background.height));
    }

    [Fact]
    public void AWallBetweenCameraAndHeroTurnsTransparentAndARoofWhileTheHeroIsUnder()
    {
        Run("press G");
        Renderer wall = GameObject.Find("Wall").renderer;
        Assert.True(WalkTo(new Vector3(4, 1, 5)));
        // At (4, 1, 8) the wall stays opaque. At (0, 1, 8) it stands between camera and hero and
        // turns Transparent, and walking back restores it.
        Assert.True(WalkTo(new Vector3(4, 1, 8)));
        Assert.Equal("Wall", wall.material.name);
        Assert.True(WalkTo(new Vector3(0, 1, 8)));
        Assert.Equal("Transparent", wall.material.name);
        Assert.True(WalkTo(new Vector3(4, 1, 8)));
        Assert.Equal("Wall", wall.material.name);

        Renderer roof = GameObject.Find("Roof").renderer;
        Renderer chimney = GameObject.Find("Chimney").renderer;
        Assert.True(WalkTo(new Vector3(4, 1, 2)));
        Assert.True(WalkTo(new Vector3(-6, 1, -5)));
        Assert.Equal("Roof", roof.material.name);
        // Under the roof at z -7, both roof and chimney turn transparent. Back out at z -3, both
        // get their own materials back.
        Assert.True(WalkTo(new Vector3(-6, 1, -7)));
        Assert.Equal("Transparent", roof.material.name);
        Assert.Equal("Transparent", chimney.material.name);
        Assert.True(WalkTo(new Vector3(-6, 1, -3)));
        Assert.Equal("Roof", roof.material.name);
        Assert.Equal("Chimney", chimney.material.name);
    }
}

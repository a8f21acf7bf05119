using UnityEngine;
using Xunit;

public class GapTests : LevelTest
{
    [Fact]
    public void AFailedTapShootsABadWaveThatAnnoysAZombie()
    {
        Zombie zombie = Find<Zombie>("Zombie");
        Assert.True(RunUntil(() => Shows("Missed!"), 5));
        // Between two beats, farther than GoodInputDifference from both.
        float tap = BoomBox.CurrentStation.PreviousBeat + 0.45f;
        RunUntil(() => Time.timeSinceLevelLoad + 0.02f >= tap, 1);
        Run("press Space");
        GameObject wave = GameObject.Find("BadWave");
        Assert.Equal(Hero.Position, wave.transform.position);
        Assert.False(Shows("Good!"));

        Assert.True(RunUntil(() => zombie.State == ZombieStates.Annoyed, 2));
        Assert.True(wave.activeSelf);
        Assert.NotNull(GameObject.Find("BadWaveImpact"));
    }

    [Fact]
    public void LoadingFadeScreenFadesOutLoadsTheGivenLevelAndFadesBackIn()
    {
        Host.Scenes["Fade"] = () =>
        {
            LoadingFadeScreen screen = new GameObject("Fade").AddComponent<LoadingFadeScreen>();
            screen.FadeLength = 0.5f;
            screen.FadeTexture = new Texture2D(2, 2) { name = "Black" };
        };
        Host.Load("Fade");
        LoadingFadeScreen fade = Find<LoadingFadeScreen>("Fade");
        Object.DontDestroyOnLoad(fade);
        Run("wait 0.1");
        Assert.False(Shows("Black"));

        fade.LoadLevel("Credits");
        Run("wait 0.26");
        Assert.InRange(Host.Drawn.Find(draw => draw.Text == "Black").Color.a, 0.45f, 0.55f);
        Run("wait 0.26");
        Assert.Equal("Credits", Application.loadedLevelName);
        Run("wait 0.24");
        Assert.InRange(Host.Drawn.Find(draw => draw.Text == "Black").Color.a, 0.45f, 0.55f);
        Run("wait 0.26");
        Assert.False(Shows("Black"));
    }
}

using UnityEngine;
using Xunit;

public class VisibilityTests : GameTest
{
    static GameObject Shown(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.AddComponent<Renderer>();
        return go;
    }

    [Fact]
    public void StartHidesOrDeactivatesTheObjectAndEveryChild()
    {
        GameObject hidden = Shown("Hidden", null);
        Transform bare = new GameObject("Bare").transform;
        bare.parent = hidden.transform;
        GameObject grandchild = Shown("Grandchild", bare);
        hidden.AddComponent<HideRecursivelyOnStart>();
        GameObject disabled = new GameObject("Disabled");
        GameObject child = Shown("Child", disabled.transform);
        disabled.AddComponent<DisableRecursivelyOnStart>();
        HideAndDisableOnStart once = Shown("Once", null).AddComponent<HideAndDisableOnStart>();

        Run("wait 0.02");
        Assert.False(hidden.renderer.enabled);
        Assert.False(grandchild.renderer.enabled);
        Assert.False(disabled.activeSelf);
        Assert.False(child.activeSelf);
        Assert.False(once.renderer.enabled);
        Assert.False(once.enabled);
    }

    [Fact]
    public void SplashDrawsTheDeepBackgroundBehindAllAndAFpsCounterThatOutlivesTheScene()
    {
        Host.Load("Splash");
        Run("wait 0.5");
        Assert.Contains(Host.Drawn, draw => draw.Text == "DeepBg" && draw.Depth == 200 && draw.Rect.width == 800 && draw.Rect.height == 480);
        Assert.True(Shows("Fps: 0"));
        // A window closes on the first frame over a second after the last closer: 51 frames of
        // 0.02 s, plus the starting frame in the first window.
        Run("wait 0.6");
        Assert.True(Shows("Fps: 52"));
        Run("wait 1.1");
        Assert.True(Shows("Fps: 51"));
        Host.Load("MainMenu");
        Run("wait 0.02");
        Assert.True(Shows("Fps: 51"));
        // Its windows stay a second long across the load.
        Run("wait 3.5");
        Assert.True(Shows("Fps: 51"));
    }

    [Fact]
    public void FsmDisplayLabelsTheStateOverItsObject()
    {
        Host.Load("Level01");
        Run("wait 0.1");
        // The hero stands where the camera looks: the centre of the screen.
        Assert.Contains(Host.Drawn, draw => draw.ToString() == "label \"Idle\" (400, 240, 200 x 50)");
    }
}

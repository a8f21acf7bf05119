/*
 * Runs the narrator in 0.25 s frames, which match its letter delay. It checks that each text is
 * typed out one letter at a time, with a two-frame pause between texts. The completion callback
 * runs once after the last text and never again.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TextNarratorTests : GameTest
{
    int _completed;

    TextNarrator Narrator()
    {
        GameObject go = new GameObject("Narrator");
        // The object starts inactive so that every field is set before activation brings the
        // component to life.
        go.SetActive(false);
        TextNarrator narrator = go.AddComponent<TextNarrator>();
        narrator.Texts = new List<string> { "Hi", "Go" };
        narrator.NextLetterDelay = 0.25f;
        narrator.NextTextDelay = 0.5f;
        narrator.OnTextsDisplayedCompleted = () => _completed++;
        go.SetActive(true);
        return narrator;
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Host.Frame(0.25f);
        }
    }

    [Fact]
    public void NarratorTypesEachTextALetterAtATimeThenCallsBackOnceAfterTheLast()
    {
        Narrator();
        Frames(1);
        Assert.True(Shows("H"));
        // The hint line is drawn alongside the text.
        Assert.True(Shows("T : Tractor"));
        Frames(2);
        Assert.True(Shows("Hi"));
        Frames(1);
        // An empty text is shown during the 0.5 s pause between texts.
        Assert.True(Shows(""));
        Frames(2);
        Assert.True(Shows("Go"));
        Frames(1);
        Assert.True(Shows("Go"));
        Assert.Equal(0, _completed);
        Frames(1);
        // After the last text's hold nothing is drawn, and the four frames that follow do not call
        // the callback again.
        Assert.Empty(Host.Drawn);
        Assert.Equal(1, _completed);
        Frames(4);
        Assert.Equal(1, _completed);
    }

    [Fact]
    public void NarratorStaysOffWithHelpDisabled()
    {
        Config.HelpEnabled = false;
        TextNarrator narrator = Narrator();
        Frames(8);
        // With help off the narrator disables itself, draws nothing and never completes.
        Assert.False(narrator.enabled);
        Assert.Empty(Host.Drawn);
        Assert.Equal(0, _completed);
    }
}

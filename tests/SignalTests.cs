/*
 * Checks the signal types: connecting keyed by listener, disconnecting and emitting. A second
 * Connect with a key already present keeps the first handler. Disconnecting an unknown key does
 * nothing. EmitParams passes the signal itself as the dispatcher, whatever object is given as its
 * first argument.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SignalTests : GameTest
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts with an empty list.
    /// </summary>
    readonly List<string> _got = new List<string>();

    [Fact]
    public void EachListenerConnectsOnceAndEmitPassesDispatcherAndPayload()
    {
        Signal<int> signal = new Signal<int>("X");
        signal.Connect("a", (d, n) => _got.Add("a " + d + n));
        signal.Connect("a", (d, n) => _got.Add("second"));
        signal.Connect("b", (d, n) => _got.Add("b " + d + n));
        signal.Emit("hero", 5);
        // Sorted because the test does not check the order in which listeners are called.
        _got.Sort();
        Assert.Equal(new[] { "a hero5", "b hero5" }, _got);
    }

    [Fact]
    public void DisconnectRemovesOnlyThatListenerAndDisconnectAllRemovesEvery()
    {
        SignalSimple signal = new SignalSimple("X");
        signal.Connect("a", d => _got.Add("a"));
        signal.Connect("b", d => _got.Add("b"));
        signal.Disconnect("a");
        signal.Disconnect("unknown");
        signal.Emit(this);
        Assert.Equal(new[] { "b" }, _got);
        signal.DisconnectAll();
        signal.Emit(this);
        // The second emit reached no listener, so only the earlier "b" remains.
        Assert.Single(_got);
    }

    [Fact]
    public void EmitParamsSendsTheSignalItselfAsDispatcherWithThePayload()
    {
        SignalColoredMessage message = new SignalColoredMessage("M");
        SignalInstantSfx sfx = new SignalInstantSfx("S");
        SignalTunerMove tuner = new SignalTunerMove("T");
        SignalSceneName scene = new SignalSceneName("N");
        message.Connect(this, (d, t, c) => _got.Add((d == message) + t + c));
        sfx.Connect(this, (d, p, n) => _got.Add((d == sfx) + p.ToString() + n));
        tuner.Connect(this, (d, i) => _got.Add((d == tuner) + i.ToString()));
        scene.Connect(this, (d, s) => _got.Add((d == scene) + s));
        message.EmitParams(this, "Good!", Color.green);
        sfx.EmitParams(this, new Vector3(1, 2, 3), InstantSfxNames.BatteryPick);
        tuner.EmitParams(this, 2);
        scene.EmitParams(this, "Level01");
        // Each entry starts with "True", showing the dispatcher was the signal and not this test
        // object.
        Assert.Equal(new[] { "TrueGood!" + Color.green, "True(1.00, 2.00, 3.00)BatteryPick", "True2", "TrueLevel01" }, _got);
    }
}

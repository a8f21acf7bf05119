/*
 * Checks the string-keyed state machine built in the constructor. States A and B log their init,
 * update and leave calls into _calls, event E leads from A to B, F leads back, and Start enters A.
 * xUnit creates a new instance for each test, so every test begins in A with only initA logged.
 */
using System.Collections.Generic;
using Xunit;

public class FsmTests : GameTest
{
    readonly List<string> _calls = new List<string>();
    readonly Fsm _fsm = new Fsm();

    public FsmTests()
    {
        foreach (string s in new[] { "A", "B" })
        {
            _fsm.AddState(s, () => _calls.Add("init" + s), () => _calls.Add("update" + s), () => _calls.Add("leave" + s));
        }
        _fsm.AddEvent("E");
        _fsm.AddEvent("F");
        _fsm.SetRelation("A", "E", "B");
        _fsm.SetRelation("B", "F", "A");
        _fsm.Start("A");
    }

    [Fact]
    public void EventMovesToItsResultLeavingTheOldStateBeforeInitOfTheNew()
    {
        // Before any transition, PreviousStateKey already equals the start state.
        Assert.Equal("A", _fsm.PreviousStateKey);
        _fsm.HandleEvent("E");
        _fsm.Update();
        Assert.Equal("B", _fsm.CurrentStateKey);
        _fsm.HandleEvent("F");
        Assert.Equal("B", _fsm.PreviousStateKey);
        // On every event the log shows leave of the old state running before init of the new one.
        Assert.Equal(new[] { "initA", "leaveA", "initB", "updateB", "leaveB", "initA" }, _calls);
    }

    [Fact]
    public void EventWithoutRelationKeepsTheStateAndOnlyAResetNamingItRerunsItsInit()
    {
        _fsm.HandleEvent("E");
        _calls.Clear();
        // B has no relation for E, so these calls change nothing. The second argument only re-runs
        // init when it names the current state.
        _fsm.HandleEvent("E");
        _fsm.HandleEvent("E", "A");
        Assert.Equal("B", _fsm.CurrentStateKey);
        Assert.Empty(_calls);
        _fsm.HandleEvent("E", "B");
        Assert.Equal(new[] { "initB" }, _calls);
    }
}

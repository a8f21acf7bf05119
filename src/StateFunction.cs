/// <summary>
/// Callback run for a state of a state machine.
/// </summary>
public delegate void StateFunction();

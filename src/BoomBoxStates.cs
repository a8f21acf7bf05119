/// <summary>
/// Names two boom box states, tuned and tuning, numbered zero and one.
/// </summary>
public enum BoomBoxStates { Tuned = 0, Tuning = 1 }

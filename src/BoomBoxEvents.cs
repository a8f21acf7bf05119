/// <summary>
/// Names two boom box events, tune and sound, numbered zero and one.
/// </summary>
public enum BoomBoxEvents { Tune = 0, Sound = 1}

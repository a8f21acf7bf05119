/// <summary>
/// Grades a beat's outcome as excellent, good or fail, with excellent at zero.
/// </summary>
public enum BeatResult { Excellent = 0, Good = 1, Fail = 2 }

/// <summary>
/// Delegate for a check that takes no arguments and returns a boolean flag.
/// </summary>
public delegate bool CheckFlagCallback();

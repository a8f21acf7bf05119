/// <summary>
/// Names three radio station states: playing, mixing and advertising.
/// </summary>
public enum RadioStationStates { Playing = 0, Mixing = 1, Advertising = 2 }

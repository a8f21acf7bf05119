/// <summary>
/// Names four in-game events: restart, play, lose and pause.
/// </summary>
public enum InGameEvents { Restart = 0, Play = 1, Lose = 2, Pause = 3 }

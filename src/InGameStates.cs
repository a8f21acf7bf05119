/// <summary>
/// Names three in-game states: restarting, playing and game over.
/// </summary>
public enum InGameStates { Restarting = 0, Playing = 1, GameOver = 2 }

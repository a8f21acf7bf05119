/// <summary>
/// Names three beat events, play, mix and advertise, numbered from zero.
/// </summary>
public enum BeatEvents { Play = 0, Mix = 1, Advertise = 2 }

/// <summary>
/// Names three hero events: advance, stop and attacked.
/// </summary>
public enum HeroEvents { Advance = 0, Stop = 1, Attacked = 2}

/// <summary>
/// Names three hero states: idle, walk and death.
/// </summary>
public enum HeroStates { Idle = 0, Walk = 1, Death = 2 }

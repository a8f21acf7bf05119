/// <summary>
/// Names seven zombie states, from annoyed and alert to stunned, trance and exploding.
/// </summary>
public enum ZombieStates { Annoyed = 0, Alert = 1, Engage = 2, Attack = 3, Stunned=4, Trance=5, Exploding=6}

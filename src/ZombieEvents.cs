/// <summary>
/// Names seven zombie events, from molest and reach to stun, recover and energy off.
/// </summary>
public enum ZombieEvents { Molest=0, AnimationEnd=1, Reach=2, Please=3, Stun=4, Recover=5, EnergyOff=6 }

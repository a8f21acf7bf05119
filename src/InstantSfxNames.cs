/// <summary>
/// Names eleven one-shot sound effects, from wave impacts for each beat grade to pickups, blood and
/// explosions.
/// </summary>
public enum InstantSfxNames { ExcellentWaveImpact = 0, GoodWaveImpact = 1, BadWaveImpact = 2, SilentWaveImpact = 3, NoisyWaveImpact = 4, 
    BatteryPick = 5, ExtinguisherPick = 6, ExtinguisherSpread = 7, EnergyDrinkPick = 8, DeathBlood = 9, ZombieExplosion = 10 }

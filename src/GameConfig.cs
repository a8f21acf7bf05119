/*
 * Holds game-wide settings as static fields on top of Config: an energy cap, a companion flag,
 * physics constants, the bullet lifetime and an impact sound container name.
 */
using UnityEngine;

public class GameConfig : Config
{
    public const float MAX_ENERGY = 100f;

    public static bool IsPhoenixCompanionAvailable = false;

    #region physics
    public static float Gravity = 10;
    public static float FloorFriction = 4.5f;
    public static float AirResistance = .5f;
    public static float BulletDefaultLifeTime = 1f;
    #endregion

    #region things
    public static string ImpactSfxContainerName = "ImpactSfxContainer";
    #endregion
}

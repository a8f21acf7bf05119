/// <summary>
/// Lists four bullet behavior options: three straight variants and one named Sin.
/// </summary>
public enum BulletBehaviorOption { Straight = 0, StraightRotateTowards = 1, StraightRotatingZ = 2, Sin = 3 }

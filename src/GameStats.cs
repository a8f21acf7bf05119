/*
 * Keeps game statistics in static fields so they survive scene loads: the current level name,
 * per-level counts and bonus flags, energy, and a high score for each level. ResetLevelStats
 * clears only the per-level counts and flags. It leaves CurrentLevelName, Energy,
 * LevelEnergyAward, GodMode and HighScores as they were.
 */
using System.Collections.Generic;

public class GameStats
{
    public static string CurrentLevelName = string.Empty;

    public static bool GodMode = false;

    public static int LevelBeats = 0;
    public static int LevelZombies = 0;
    public static float LevelEnergyAward = 0f;

    public static int Energy = 0;
    public static bool PerfectBeat = false;
    public static bool PerfectStealth = false;
    public static bool ZombiesExterminated = false;
    public static bool QuickRun = false;
    public static int ZombiesMolested = 0;
    public static int ExcelentBeats = 0;
    public static int ZombiesExploded = 0;

    /// <summary>
    /// Keyed by level name; Score adds a zero entry for the current level before comparing against
    /// it.
    /// </summary>
    public static Dictionary<string, int> HighScores = new Dictionary<string, int>();


    public static void ResetLevelStats()
    {
        LevelBeats = 0;
        LevelZombies = 0;
        PerfectBeat = false;
        PerfectStealth = false;
        ZombiesExterminated = false;
        QuickRun = false;
        ZombiesMolested = 0;
        ExcelentBeats = 0;
        ZombiesExploded = 0;
    }
}

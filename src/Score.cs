/*
 * Computes and shows the end-of-level score. Start reads the static GameStats counters, sets the
 * bonus flags and turns each stat into points using the inspector weights. It then sums these into
 * the level score and raises the current level's stored high score if the new score beats it.
 * OnGUI lays out one label per line below LabelBasePosition. OnDestroy writes every high score to
 * PlayerPrefs and then clears the per-level stats, so after that those flags and counters read
 * zero or false.
 */
using System.Collections.Generic;
using UnityEngine;


public class Score : MonoBehaviour 
{
    public int PerfectBeatPoints = 100;
    public int PerfectStealthPoints = 50;
    public int ExcellentBeatPoints = 1;
    public int ZombieExplodedPoints = 10;
    public int ZombiesExterminatedPoints = 50;
    public int QuickRunPoints = 50;
    public int EnergyLeftPoints = 5;
    /// <summary>
    /// Negative, so each molested zombie lowers the score.
    /// </summary>
    public int ZombiesMolestedPoints = -5;

    public Vector2 LabelBasePosition;
    public Vector2 LabelsSize = new Vector2(50, 100);
    public float LabelSeparationY = 5;

    public GUIStyle LabelStyle;

    public Rect NextButtonRect;
    public string NextButtonLabel;
    public GUIStyle NextButtonStyle;
    public string NextButtonSceneToLoad;

    public string HighscoreKeysSeparator = ",";

    /// <summary>
    /// Bonus fields stay at zero when their condition fails, because Start assigns them only on
    /// success.
    /// </summary>
    private int _perfectBeatScore;
    private int _perfectSealthScore;
    private int _excellentBeatScore;
    private int _zombiesExplodedScore;
    private int _zombiesExterminatedScore;
    private int _quickRunScore;
    private int _energyLeftScore;
    private int _zombiesMolestedScore;
    private int _levelScore;


    /// <summary>
    /// Y of the most recently drawn label; recomputed from the base on each OnGUI pass.
    /// </summary>
    private float _labelY;


	private void Start()
	{
        // Emits an empty text in black on the shared screen message signal before any scoring.
        Events.OnScreenMessage.Emit(this, string.Empty, Color.black);

        #region calculate score
        // Perfect beat means every counted beat was excellent; with zero beats, 0 equals 0 and the
        // bonus is granted.
        if(GameStats.LevelBeats == GameStats.ExcelentBeats)
        {
            GameStats.PerfectBeat = true;
            _perfectBeatScore = PerfectBeatPoints;
        }

        // Any molested zombie at all loses the stealth bonus.
        if(GameStats.ZombiesMolested == 0)
        {
            GameStats.PerfectStealth = true;
            _perfectSealthScore = PerfectStealthPoints;
        }

        _excellentBeatScore = ExcellentBeatPoints * GameStats.ExcelentBeats;

        _zombiesExplodedScore = ZombieExplodedPoints * GameStats.ZombiesExploded;

        // A level with zero zombies also grants this bonus, since 0 exploded equals 0 counted.
        if(GameStats.ZombiesExploded == GameStats.LevelZombies)
        {
            GameStats.ZombiesExterminated = true;
            _zombiesExterminatedScore = ZombiesExterminatedPoints;
        }

        // Compares remaining energy against the level's award; for example, 30 energy against an
        // award of 25 grants the quick run bonus.
        if(GameStats.Energy >= GameStats.LevelEnergyAward)
        {
            GameStats.QuickRun = true;
            _quickRunScore = QuickRunPoints;
        }

        _energyLeftScore = GameStats.Energy * EnergyLeftPoints;

        _zombiesMolestedScore = GameStats.ZombiesMolested * ZombiesMolestedPoints;

        // Example with the default weights: 10 beats all excellent, 2 of 3 zombies exploded, 1
        // molested, 20 energy with an award of 15. That gives 100 + 0 + 10 + 20 + 0 + 50 + 100 - 5
        // = 275.
        _levelScore = _perfectBeatScore 
            + _perfectSealthScore
            + _excellentBeatScore
            + _zombiesExplodedScore
            + _zombiesExterminatedScore
            + _quickRunScore
            + _energyLeftScore
            + _zombiesMolestedScore;


        // Adds a zero entry first, so neither the comparison nor the high score label reads a
        // missing key.
        if(!GameStats.HighScores.ContainsKey(GameStats.CurrentLevelName))
        {
            GameStats.HighScores.Add(GameStats.CurrentLevelName, 0);
        }

        // A negative level score never replaces the starting zero.
        if(_levelScore > GameStats.HighScores[GameStats.CurrentLevelName])
        {
            GameStats.HighScores[GameStats.CurrentLevelName]  = _levelScore;
        }
        #endregion
    }


	private void Update()
	{
	}

	private void OnGUI()
	{
        // Starts one step above the base because each draw helper advances before it draws. With
        // base 50, gap 5 and height 100, labels land at 150, 255, 360 and so on.
        _labelY = LabelBasePosition.y - (LabelSeparationY);

        drawNextAmountLabel("Excellent Beats", ExcellentBeatPoints, GameStats.ExcelentBeats, _excellentBeatScore);
        drawNextAmountLabel("Zombies Exploded", ZombieExplodedPoints, GameStats.ZombiesExploded, _zombiesExplodedScore);
        drawNextAmountLabel("Zombies Molested", ZombiesMolestedPoints, GameStats.ZombiesMolested, _zombiesMolestedScore);
        drawNextAmountLabel("Energy left", EnergyLeftPoints, GameStats.Energy, _energyLeftScore);

        drawNextBoolLabel("Perfect Beat", PerfectBeatPoints, GameStats.PerfectBeat);
        drawNextBoolLabel("Perfect Stealth", PerfectStealthPoints, GameStats.PerfectStealth);
        drawNextBoolLabel("Zombies Exterminated", ZombiesExterminatedPoints, GameStats.ZombiesExterminated);
        drawNextBoolLabel("Quick Run", QuickRunPoints, GameStats.QuickRun);

        drawNextStandardLabel("Level score: " + _levelScore + " pts.");
        drawNextStandardLabel("High score: " + GameStats.HighScores[GameStats.CurrentLevelName] + " pts.");

        // Loading a scene destroys this object, which runs the save and the reset in OnDestroy.
        if(GUI.Button(NextButtonRect, NextButtonLabel, NextButtonStyle))
        {
            Application.LoadLevel(NextButtonSceneToLoad);
        }
	
	}

    /// <summary>
    /// Runs on every destroy of this object, so high scores are saved however the scene ends.
    /// </summary>
    private void OnDestroy()
    {
        SaveHighScores();
        GameStats.ResetLevelStats();
    }

    #region private

    /// <summary>
    /// Each draw helper moves down by one label height plus the gap before drawing, so the order of
    /// calls sets the order on screen.
    /// </summary>
    private void drawNextBoolLabel(string text, int pointsIfAchieved, bool achieved)
    {
        _labelY += LabelSeparationY + LabelsSize.y;
        GUI.Label(new Rect(LabelBasePosition.x, _labelY, LabelsSize.x, LabelsSize.y),
                      pointsIfAchieved + " pts " + text + " bonus: " + (achieved ? "ACHIEVED" : "MISSED"), 
                      LabelStyle);
    }

    private void drawNextAmountLabel(string text, int pointsPerUnit, int amount, int totalScore)
    {
        _labelY += LabelSeparationY + LabelsSize.y;
        GUI.Label(new Rect(LabelBasePosition.x, _labelY, LabelsSize.x, LabelsSize.y),
                  text + ": " + amount + " X " + pointsPerUnit + " = " + totalScore + " pts.", 
                  LabelStyle);
    }

    private void drawNextStandardLabel(string text)
    {
        _labelY += LabelSeparationY + LabelsSize.y;
        GUI.Label(new Rect(LabelBasePosition.x, _labelY, LabelsSize.x, LabelsSize.y),
                      text, 
                      LabelStyle);
    }


    private void SaveHighScores()
    {
        string keys = string.Empty;
        // Stores each score under its level name as the PlayerPrefs key and gathers the names into
        // a comma-separated list.
        foreach(KeyValuePair<string, int> keyValuePair in GameStats.HighScores)
        {
            PlayerPrefs.SetInt(keyValuePair.Key, keyValuePair.Value);
            keys += (keyValuePair.Key + ",");
        }

        // Drops the trailing comma, so levels A and B give "A,B". Needs at least one entry, which
        // Start guarantees by adding the current level.
        keys = keys.Remove(keys.Length - 1);
        // Records which level-name keys were written, so the scores can be looked up again.
        PlayerPrefs.SetString("Keys", keys);
    }
    #endregion

}

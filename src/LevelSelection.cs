/*
 * Level-select menu. Awake loads saved high scores into GameStats, and OnGUI draws a column of
 * level buttons, where a level unlocks once the level before it has a high score. Clicking an
 * unlocked level plays the start sound and arms a delay, and Update loads the chosen scene when
 * the delay expires. Menu sounds are disposed unless the first-stage scene is the target. The back
 * button loads its scene immediately.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour
{
    public float LevelStartDelay = 1;
    public string[] LevelNames = null;
    public Rect TitleRect;
    public string TitleText;
    public GUIStyle TitleStyle;

    public Vector2 LevelButtonBasePos;
    public Vector2 LevelButtonsSize = new Vector2(50, 100);
    public float LevelButtonSeparationY = 5;
    public GUIStyle LevelButtonUnlockedStyle;
    public GUIStyle LevelButtonLockedStyle;
    
    public Rect BackButtonRect;
    public string BackButtonLabel;
    public GUIStyle BackButtonStyle;
    public string BackButtonSceneToLoad;

    public string SceneToLoadOnStage1 = "Intro";

    public AudioClip StartSound;

    /// <summary>
    /// Running y of the button being laid out, rebuilt from scratch on every OnGUI pass.
    /// </summary>
    float _labelY = 0;

    /// <summary>
    /// Positive while a level start is pending. Zero or below means idle.
    /// </summary>
    float _startTimeCount = 0;
    string _levelNameToLoad;

    #region MONO

    void Awake()
    {
        LoadHighScores();
    }

    // Update is called once per frame
    void Update()
    {
        if (_startTimeCount > 0)
        {
            _startTimeCount -= Time.deltaTime;
            if (_startTimeCount <= 0)
            {
                // Menu sounds are kept only when heading to the first-stage scene.
                if (_levelNameToLoad != SceneToLoadOnStage1)
                {
                    GetComponent<MenuSoundsManager>().Dispose();
                }
                Application.LoadLevel(_levelNameToLoad);
            }
        }
    }

    void OnGUI()
    {
        GUI.Label(TitleRect, TitleText, TitleStyle);

        // Starting one separation above the base cancels the first separation, so buttons sit at
        // base + height, then one height and separation further each. For example, base 0 with the
        // defaults 100 and 5 gives y 100, 205, 310.
        _labelY = LevelButtonBasePos.y - LevelButtonSeparationY;
        for (int i = 0, length = LevelNames.Length; i < length; ++i)
        {
            string levelName = LevelNames[i];
            // The first level is always open. Any other level needs a recorded score for the
            // previous level, so an empty score table unlocks only the first.
            bool unlocked = i == 0 || GameStats.HighScores.ContainsKey(LevelNames[i-1]);

            _labelY += LevelButtonSeparationY + LevelButtonsSize.y;
            string buttonLabel = levelName + " - High: " + ((GameStats.HighScores.ContainsKey(levelName)) ? GameStats.HighScores[levelName] : 0) + " pts";

            if (GUI.Button(new Rect(LevelButtonBasePos.x, _labelY, LevelButtonsSize.x, LevelButtonsSize.y), buttonLabel, (unlocked) ? LevelButtonUnlockedStyle : LevelButtonLockedStyle))
            {
                if (unlocked)
                {
                    // Hack! at first I though levels names would correspond to scene names either "Stage1", "Stage2", ... but at the end
                    // I wanted the levels to be intro scenes matching the radio stations names (e.g. KToY, WhateverFM)
                    // But I didn't have time to change this quickly so I hacked in a little condition
                    _levelNameToLoad = (i == 0) ? SceneToLoadOnStage1 : levelName;
                    GetComponent<MenuSoundsManager>().MenuSoundsPlayer.PlaySoundOneShot(StartSound);
                    // Loading waits for the delay so StartSound can play. Another click meanwhile
                    // restarts the delay and can change the target.
                    _startTimeCount = LevelStartDelay;
                }
            }
        }

        if (GUI.Button(BackButtonRect, BackButtonLabel, BackButtonStyle))
        {
            Application.LoadLevel(BackButtonSceneToLoad);
        }
    }

    #endregion MONO

    #region HELPER METHODS

    void LoadHighScores()
    {
        // Scores are stored as one int per level name, with the names kept comma-separated under
        // Keys. Names with no stored int are skipped.
        if (PlayerPrefs.HasKey("Keys"))
        {
            string keys = PlayerPrefs.GetString("Keys");
            string[] levelNames = keys.Split(',');

            foreach (string levelName in levelNames)
            {
                if (PlayerPrefs.HasKey(levelName))
                {
                    GameStats.HighScores[levelName] = PlayerPrefs.GetInt(levelName);
                }
            }
        }
    }

    #endregion HELPER METHODS
}

/*
 * Shows one timed on-screen message at a time, plus a god-mode label. OnScreenMessage resets the
 * timer, the wobble amplitude and the frequency. Update counts all three down each frame, and
 * OnGUI draws the message bobbing vertically on a sine wave. The amplitude shrinks to zero and the
 * frequency decays toward one until the timer runs out, and then the message is cleared.
 */
using UnityEngine;

public class GuiManager : MonoBehaviour
{
    
    /// <summary>
    /// Seconds a message stays up. It is also the divisor that turns remaining time into the 0 to 1
    /// sine phase.
    /// </summary>
    public int ScreenMessageDuration = 3;
    public float MaxScreenMessageSinAmplitude = 5;
    public float MessageSinAmplitudeReductionFactor = 5;
    public float MessageMaxSinFrequencyFactor = 60;
    public float MessageMaxSinFrequencyFactorReductionFactor = 5;

    public GUIStyle ScreenMessageStyle;
    public Rect ScreenMessageRect;

    public string GodModeMessage;
    public GUIStyle GodModeStyle;
    public Rect GodModeTopLeftOffsetRect;

    string _screenMessage = string.Empty;
    Color _messageColor = Color.white;

    GameManager _gameManager = null;

    float _screenMessageTimeCount = 0;
    float _currentMessageSinAmplitude = 0;
    float _currentMessageFrequencyFactor = 0;

    #region MONO

    void Awake()
    {
        Events.OnScreenMessage.Connect(this, OnScreenMessage);
        _gameManager = GetComponent<GameManager>();
    }

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	    // An empty string means no message is showing, so nothing decays.
	    if(_screenMessage.Length > 0)
        {
            _screenMessageTimeCount -= Time.deltaTime;

            // Both decay linearly, with amplitude clamped at 0 and frequency at 1. With the
            // defaults, amplitude drops from 5 to 0 in one second, while frequency falls from 60
            // only to 45 over the three-second life.
            _currentMessageSinAmplitude -= MessageSinAmplitudeReductionFactor * Time.deltaTime;
            _currentMessageFrequencyFactor -= MessageMaxSinFrequencyFactorReductionFactor * Time.deltaTime;
            if (_currentMessageSinAmplitude < 0)
                _currentMessageSinAmplitude = 0;
            if (_currentMessageFrequencyFactor < 1)
                _currentMessageFrequencyFactor = 1;

            if (_screenMessageTimeCount <= 0)
            {
                _screenMessage = string.Empty;
            }
        }
	}

    void OnGUI()
    {
        if (GameStats.GodMode)
        {
            DisplayGodModeMessage();
        }

        if (_screenMessage.Length > 0)
        {
            DisplayScreenMessage();
        }
    }

    #endregion MONO

    #region EVENT METHODS

    public void OnScreenMessage(object dispatcher, string message, Color color)
    {
        _screenMessageTimeCount = ScreenMessageDuration;
        _screenMessage = message;
        _messageColor = color;
        _currentMessageSinAmplitude = MaxScreenMessageSinAmplitude;
        _currentMessageFrequencyFactor = MessageMaxSinFrequencyFactor;
    }

    #endregion EVENT METHODS


    #region GUI METHODS

    void DisplayGodModeMessage()
    {
        // Mirrors the offset from the right edge. For example, a screen 800 wide with offset x 10
        // and width 100 places the label at x 690.
        GUI.Label(
            new Rect(
                Screen.width - GodModeTopLeftOffsetRect.x - GodModeTopLeftOffsetRect.width,
                GodModeTopLeftOffsetRect.y,
                GodModeTopLeftOffsetRect.width,
                GodModeTopLeftOffsetRect.height),
            this.GodModeMessage,
            this.GodModeStyle);
    }

    void DisplayScreenMessage()
    {
        // The colour is written into the style object itself before each draw.
        ScreenMessageStyle.normal.textColor = _messageColor;

        var displayRect = ScreenMessageRect;
        // The offset is amplitude times sin(frequency × 2π × remaining/duration). After the first
        // second with the defaults the amplitude is 0, so the label rests at ScreenMessageRect.
        displayRect.y += _currentMessageSinAmplitude * Mathf.Sin(_currentMessageFrequencyFactor * 2 * Mathf.PI * (_screenMessageTimeCount / ScreenMessageDuration));

        GUI.Label(displayRect, _screenMessage, ScreenMessageStyle);
    }

    #endregion GUI METHODS
}

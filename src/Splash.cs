/*
 * Shows the title screen and waits for a click or the Return key, then plays the start sound and
 * loads the main menu after GameStartDelay seconds. _startTimeCount also acts as the state. While
 * it is above zero the countdown runs, input is ignored, and the shadows and tap prompt switch to
 * their active art. Start first loads the volume and help settings from PlayerPrefs into Config.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Splash : MonoBehaviour
{

    #region exposed properties
    public Texture BgShadows;
    public Texture BgShadowsPop;
    public Texture Title;
    public Rect ScreenRect;

    public Rect TapToStartRect;
    public Texture TapToStartNormal;
    public Texture TapToStartActive;

    public AudioClip StartSound;

    public float GameStartDelay = 1f;
    #endregion

    #region private properties
    private int _currentTitleFrameIndex;
    private int _lastTitleFrameIndex;

    private float _startTimeCount = 0f;
    #endregion


    private void Start()
    {
        // Missing keys fall back to full volume and help enabled.
        Config.MusicVolumeRatio = PlayerPrefs.GetFloat("MusicVolume", 1f);
        Config.SfxVolumeRatio = PlayerPrefs.GetFloat("SfxVolume", 1f);
        Config.SpeechVolumeRatio = PlayerPrefs.GetFloat("SpeechVolume", 1f);
        Config.HelpEnabled = PlayerPrefs.GetInt("HelpEnabled", 1) == 1;
    }


    private void Update()
    {
        if(_startTimeCount > 0)
        {
            _startTimeCount -= Time.deltaTime;

            if(_startTimeCount <= 0)
            {
                Application.LoadLevel("MainMenu");
            }
        }
        else if(Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Return))
        {
            // If GameStartDelay is zero or less, the countdown never starts and each press only
            // replays the sound.
            _startTimeCount = GameStartDelay;
            this.GetComponent<MenuSoundsManager>().MenuSoundsPlayer.PlaySoundOneShot(this.StartSound);
        }
    }


    void OnGUI()
    {
        GUI.DrawTexture(ScreenRect, BgShadows, ScaleMode.StretchToFill);
        
        if(_startTimeCount > 0)
        {
            GUI.DrawTexture(ScreenRect, BgShadowsPop, ScaleMode.StretchToFill);
        }

        GUI.DrawTexture(ScreenRect, Title, ScaleMode.StretchToFill);
        GUI.DrawTexture(TapToStartRect, _startTimeCount > 0f ? TapToStartActive : TapToStartNormal, ScaleMode.StretchToFill);
    }
}

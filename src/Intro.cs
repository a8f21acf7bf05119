/*
 * Plays the intro by scrolling an image up the screen in three timed phases. First it waits
 * InitialDelay seconds. Then it lowers the image rect's y at MoveSpeed per second until the rect
 * reaches FinalPositionY. After a further FinalDelay seconds it loads the normal next scene. A
 * skip button drawn over the image stops and destroys the menu sound player, then loads the skip
 * scene at once.
 */
using UnityEngine;

public class Intro : MonoBehaviour
{
    public string LevelToLoadNormal;
    public string LevelToLoadSkip;
    public float FinalPositionY = -544f;
    public float MoveSpeed;
    public float InitialDelay = 2f;
    public float FinalDelay = 2f;

    public Rect ImageRect;
    public Texture2D Image;
    
    public GUIStyle SkipButtonStyle;
    public Rect SkipButtonRect;

    private enum IntroStates { InitialStop = 0, Moving = 1, FinalStop = 2}

    /// <summary>
    /// Both waits use this counter; it is reset when the first wait ends, so the final delay counts
    /// from zero.
    /// </summary>
    private float _timeCount;

    private IntroStates _state;


    private void Start()
    {
        _state = IntroStates.InitialStop;
    }

    private void Update()
    {
        if(_state == IntroStates.InitialStop)
        {
            _timeCount += Time.deltaTime;
            if(_timeCount >= InitialDelay)
            {
                _timeCount = 0;
                _state = IntroStates.Moving;
            }
        }
        else if(_state == IntroStates.Moving)
        {
            ImageRect.y -= MoveSpeed * Time.deltaTime;
            
            // Clamps the rect so a long frame cannot carry the image past the final position.
            if(ImageRect.y <= FinalPositionY)
            {
                ImageRect.y = FinalPositionY;
                _state = IntroStates.FinalStop;
            }
        }
        else if(_state == IntroStates.FinalStop)
        {
            _timeCount += Time.deltaTime;
            if(_timeCount >= FinalDelay)
            {
                Application.LoadLevel(LevelToLoadNormal);
            }
        }
    }


    void OnGUI()
    {
        GUI.DrawTexture(this.ImageRect, this.Image, ScaleMode.StretchToFill);

        if(GUI.Button(SkipButtonRect, string.Empty, SkipButtonStyle))
        {
            // Only the skip path disposes the menu sound player; the timed path leaves it in
            // place.
            this.GetComponent<MenuSoundsManager>().Dispose();
            Application.LoadLevel(LevelToLoadSkip);
        }
    }
}

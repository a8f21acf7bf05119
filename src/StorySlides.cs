/*
 * Plays a story as a sequence of slides. Each slide slides into Frame from one side or fades in
 * over its appear duration, then rests until its delay is reached. The four per-slide arrays run
 * in parallel and are indexed by the current slide. Start places every slide at its off-frame
 * start, and setCurrentSlideStart sets the velocity or fade rate that Update applies each frame.
 * Escape, the skip button or the end of the last slide disposes the menu sound player and loads
 * LevelToLoad.
 */
using UnityEngine;

/// <summary>
/// Down starts a slide one frame height above Frame and Up one below; Left starts to the right of
/// Frame and Right to the left.
/// </summary>
public enum SlideAppearOption { Down = 0, Up = 1, Left = 2, Right = 3, FadeIn = 4 }

public class StorySlides : MonoBehaviour
{
    public string LevelToLoad = "Level01";

    public Texture2D[] SlidesTextures;
    public float[] AppearDurations;
    public float[] Delays;
    public SlideAppearOption[] AppearOptions;

    public Rect Frame;
    public GUIStyle SkipButtonStyle;
    public Rect SkipButtonRect;

    public Rect BackgroundRect;
    public Texture2D BackgroundImage;
    
    private int _currentSlideIndex;
    private Rect[] _slideRects;
    private float[] _slidesAlphaValues;
    private int _slidesAmount;
    private float _timeCount;
    private Vector2 _slideVelocity;
    private float _deltaAlpha;
    private bool _isAppearing;
    private Fsm _fsm;
    
    
    private void Start()
    {
        // The four arrays must match in length, because every per-slide lookup below indexes all
        // of them by the same slide index.
        GeneralUtils.CheckArraysSameSize("Slides, AppearDurations, Delays and AppearOptions should be of the same size", false, 
                                         SlidesTextures, AppearDurations, Delays, AppearOptions);

        _slidesAmount = SlidesTextures.Length;
        _slideRects = new Rect[_slidesAmount];
        _slidesAlphaValues = new float[_slidesAmount];

        for(int i = 0; i < _slidesAmount; i++)
        {
            _slideRects[i] = Frame;
            // Every slide starts opaque except fade-ins, which start fully transparent and keep
            // their rect at Frame.
            _slidesAlphaValues[i] = 1f;
            
            if(AppearOptions[i] == SlideAppearOption.Down)
            {
                _slideRects[i].y -= Frame.height;
            }
            else if(AppearOptions[i] == SlideAppearOption.Up)
            {
                _slideRects[i].y += Frame.height;
            }
            else if(AppearOptions[i] == SlideAppearOption.Left)
            {
                _slideRects[i].x += Frame.width;
            }
            else if(AppearOptions[i] == SlideAppearOption.Right)
            {
                _slideRects[i].x -= Frame.width;
            }
            else if(AppearOptions[i] == SlideAppearOption.FadeIn)
            {
                _slidesAlphaValues[i] = 0f;
            }
        }

        _isAppearing = true;
        _currentSlideIndex = 0;
        _timeCount = 0;

        setCurrentSlideStart();
    }
	
	private void Update()
	{
        // One counter covers the appear phase and, without a reset, the delay phase, so a delay is
        // measured from when the slide started. With duration 1 and delay 3, the slide rests for
        // about 2 seconds.
        _timeCount += Time.deltaTime;
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            this.exit();
            return;
        }
        if(Input.GetKeyDown(KeyCode.Return))
        {
            // Return ends the slide at once, in place, as its delay running out does below.
            _slideRects[_currentSlideIndex] = Frame;
            _slidesAlphaValues[_currentSlideIndex] = 1f;
            _isAppearing = false;
            _timeCount = Delays[_currentSlideIndex];
        }
        if(_isAppearing)
        {
            if(_timeCount < AppearDurations[_currentSlideIndex])
            {
                // Sliding slides keep alpha at 1; fade-ins change only alpha.
                if(AppearOptions[_currentSlideIndex] != SlideAppearOption.FadeIn)
                {
                    _slideRects[_currentSlideIndex].x += _slideVelocity.x * Time.deltaTime;
                    _slideRects[_currentSlideIndex].y += _slideVelocity.y * Time.deltaTime;
                }
                else
                {
                    _slidesAlphaValues[_currentSlideIndex] += _deltaAlpha * Time.deltaTime;
                }
            }
            else
            {
                _isAppearing = false;
            }
        }
        else
        {
            if(_timeCount >= Delays[_currentSlideIndex])
            {
                // Moves on only once the delay has run; after the last slide, exit loads the next
                // scene.
                _currentSlideIndex ++;

                if(_currentSlideIndex >= _slidesAmount)
                {
                    this.exit();
                }
                else
                {
                    setCurrentSlideStart();
                }
            }
        }
	}

    #region private

    private void OnGUI()
    {
        GUI.DrawTexture(this.BackgroundRect, this.BackgroundImage, ScaleMode.StretchToFill);

        for(int i = 0; i < _slidesAmount; i++)
        {
            // Draws every slide up to the current one, so earlier slides stay visible beneath the
            // newest.
            if(_currentSlideIndex >= i)
            {
                // Changes only the alpha and keeps the current tint.
                GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, _slidesAlphaValues[i]);
                GUI.DrawTexture(_slideRects[i], SlidesTextures[i], ScaleMode.StretchToFill);
            }
        }

        if(GUI.Button(SkipButtonRect, string.Empty, SkipButtonStyle))
        {
            this.exit();
        }
    }

    private void setCurrentSlideStart()
    {
        _isAppearing = true;
        _timeCount = 0;

        float duration = AppearDurations[_currentSlideIndex];
        SlideAppearOption option = AppearOptions[_currentSlideIndex];
        if(option == SlideAppearOption.Down)
        {
            // Covers one frame dimension per duration; a height of 400 with a duration of 2 moves
            // 200 units per second downward.
            _slideVelocity = new Vector2(0f, Frame.height/duration);
        }
        else if(option == SlideAppearOption.Up)
        {
            _slideVelocity = new Vector2(0f, -Frame.height/duration);
        }
        else if(option == SlideAppearOption.Left)
        {
            _slideVelocity = new Vector2(-Frame.width/duration, 0f);
        }
        else if(option == SlideAppearOption.Right)
        {
            _slideVelocity = new Vector2(Frame.width/duration, 0f);
        }
        else if(option == SlideAppearOption.FadeIn)
        {
            _slideVelocity = Vector2.zero;
            // Raises alpha by 1 per duration, so a duration of 0.5 raises it 2 per second.
            _deltaAlpha = 1f/duration;
        }
    }


    private void exit()
    {
        // Stops and destroys the menu sound player before the next level loads.
        this.GetComponent<MenuSoundsManager>().Dispose();
        Application.LoadLevel(LevelToLoad);
    }

    #endregion
}

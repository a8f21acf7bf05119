using UnityEngine;

/// <summary>
/// Fades to black, loads the level given to LoadLevel, then fades back in after the load.
/// </summary>
public class LoadingFadeScreen : MonoBehaviour {

    
    public float FadeLength;
	public Texture2D FadeTexture;
	
	private string _levelToLoad;
    
    private float _fadeFrom;
    private float _fadeTo = 1;
    
    private float _accumulator;
    
    private LoadingFadeScreenState _state;
	
	void Awake( )
	{
	}
	
	void Start ()
    {
		_accumulator = 0;
		_state = LoadingFadeScreenState.In;
	}
	
	// Update is called once per frame
	void Update ()
    {
		// In is idle; Out holds a full black screen while the level loads.
		if(_state != LoadingFadeScreenState.In)
		{
			_accumulator += Time.deltaTime;
		
			if(_accumulator >= FadeLength)
			{
				// Reset so the next phase times from zero.
				_accumulator = 0;
			
				if(_state == LoadingFadeScreenState.FadingOut)
				{
					_state = LoadingFadeScreenState.Out;
					
					// State becomes Out before loading so the screen stays black until
					// OnLevelWasLoaded starts the fade in.
					Application.LoadLevel(_levelToLoad);
				}
				else if(_state == LoadingFadeScreenState.FadingIn)
				{
					_state = LoadingFadeScreenState.In;
				}	
			}	
		}
    }
	
	void OnGUI( )
    {
		// Lower depth draws over GUI with higher depth.
		GUI.depth = 0;
		
		if(_state == LoadingFadeScreenState.FadingIn || _state == LoadingFadeScreenState.FadingOut)
		{
			// Alpha follows the share of FadeLength gone; e.g. 0.25 s into a 0.5 s fade out gives
			// alpha 0.5.
			GUI.color = new Color(0, 0, 0, Mathf.Lerp(_fadeFrom, _fadeTo, _accumulator / FadeLength));
		
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), FadeTexture);
		}
		else if(_state == LoadingFadeScreenState.Out)
		{
			GUI.color = new Color(0, 0, 0, 1);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), FadeTexture);
		}
	}
    
    public void LoadLevel(string levelName)
    {
		_levelToLoad = levelName;
		fadeOut();
	}
    
	/// <summary>
	/// Unity calls this after each level load; it starts the fade back in.
	/// </summary>
	private void OnLevelWasLoaded( )
    {
		fadeIn();
    }
    
    private void fadeOut( )
    {
        _fadeFrom = 0;
        _fadeTo = 1;
		
		_state = LoadingFadeScreenState.FadingOut;
    }
    
    public void fadeIn( )
    {
		_fadeFrom = 1;
        _fadeTo = 0;
		
		_state = LoadingFadeScreenState.FadingIn;
    }
}

/*
 * Types out a list of texts letter by letter in a GUI window, with fixed control hints below, when
 * Config.HelpEnabled is set. Update runs two timers. The letter timer reveals one more character
 * every NextLetterDelay. Once a text is complete, the next-text timer waits NextTextDelay, then
 * resetText moves on to the next text. After the last text, the display turns off and
 * OnTextsDisplayedCompleted is invoked.
 */
using UnityEngine;
using System.Collections.Generic;

public class TextNarrator : MonoBehaviour {

	public List<string> Texts;
	
	public float NextLetterDelay;
	public float ReturnIndicatorBlinkDelay;
	
	public GUIStyle TextWindowStyle;
	
	public Rect TextWindowRect;
	
	public Texture ReturnIndicatorImage;
	public Rect ReturnIndicatorRect;
	
	public SimpleCallback OnTextsDisplayedCompleted;
	
	public float NextTextDelay;
	
	public Vector2 PowerHelpFirstPosition;
	public float PowerHelpWidth;
	public float PowerHelpHeight;
	public float PowerHelpSeparation;
	public GUIStyle PowerHelpStyle;
	
	private int _currentTextIndex;
	private int _textsLastIndex;
	
	private string _currentTemporaryText;
	private int _currentLetterIndex;
	
	private float _textDisplayTimeCount;
	
	private float _nextTextTimeCount;
	
	private bool _displayEnabled;
	
	private float _currentPowerHelpY;
	
	public string CurrentTextSource
	{
		get 
		{
			return Texts[_currentTextIndex];
		} 
	}
	
	void Awake()
	{
		// The last index is cached once here, so later changes to Texts are not seen.
		_textsLastIndex = Texts.Count - 1;
	}
	
	void Start( )
	{
		// With help disabled, the component turns itself off and never draws.
		if(Config.HelpEnabled)
		{
			_currentTextIndex = 0;
			resetText();
		
			_displayEnabled = true;
		
			_nextTextTimeCount = 0;
		}
		else
		{
			enabled = false;
		}
	}
	
	void Update( )
	{
		// NextLetterDelay must be positive, or this timer never starts and no letters appear. With
		// a delay of 0.1 and "Hi", the text shows "H" at 0.1 s and "Hi" at 0.2 s. At 0.3 s the
		// index equals the length, so the next-text timer starts instead, and the letter timer
		// stays at or below 0 from then on.
		if(_textDisplayTimeCount > 0)
		{
			_textDisplayTimeCount -= Time.deltaTime;
			
			if(_textDisplayTimeCount <= 0)
			{
				if(_currentLetterIndex < CurrentTextSource.Length)
				{
					_currentLetterIndex++;
					updateTemporaryText();
					_textDisplayTimeCount = NextLetterDelay;
				}
				else
				{
					_nextTextTimeCount = NextTextDelay;
				}
			}
		}
		
		if(_nextTextTimeCount > 0)
		{
			_nextTextTimeCount -= Time.deltaTime;
			
			if(_nextTextTimeCount <= 0)
			{
				// Past the last text, both timers sit at or below 0, so Update does nothing
				// further and the callback fires once.
				if(_currentTextIndex < _textsLastIndex)
				{
					_currentTextIndex++;
					resetText();
				}
				else
				{
					_displayEnabled = false;
					
					if(OnTextsDisplayedCompleted != null)
						OnTextsDisplayedCompleted();
				}
			}
		}
	}
	
	void OnGUI( )
	{
		float guiScale = Config.ScreenHeightRatio;
			
		Vector3 guiMatrixScale = new Vector3(guiScale, guiScale, 1);
		// Scales GUI coordinates uniformly by Config.ScreenHeightRatio, so the rects are authored
		// at a single reference size.
		GUI.matrix = Matrix4x4.TRS( new Vector3(guiMatrixScale.x, guiMatrixScale.y, 0), Quaternion.identity, guiMatrixScale);

			
		if(_displayEnabled)
		{
			GUI.Label(TextWindowRect, _currentTemporaryText, TextWindowStyle);
			
			// The cursor is reset on every OnGUI call, so the hints stack downward from the first
			// position, one PowerHelpSeparation apart.
			_currentPowerHelpY = PowerHelpFirstPosition.y;
			drawPowerHelp("T : Tractor");
			drawPowerHelp("R : Repulsor");
			drawPowerHelp("E : Energy");
			drawPowerHelp("W : Wire");
			
			
			drawPowerHelp("Down : Reel");
			drawPowerHelp("Up   : Boost");
			drawPowerHelp("Left : Rotate");
			drawPowerHelp("Right: Rotate");
		}
	}
	
	private void updateTemporaryText( )
	{
		// Shows the first _currentLetterIndex characters of the current source text.
		_currentTemporaryText = CurrentTextSource.Substring(0, _currentLetterIndex);
	}
	
	private void resetText( )
	{
		_currentLetterIndex = 0;
		_textDisplayTimeCount = NextLetterDelay;
		
		updateTemporaryText();
	}
	
	private void drawPowerHelp( string text )
	{
		GUI.Label(new Rect(PowerHelpFirstPosition.x, _currentPowerHelpY, PowerHelpWidth, PowerHelpHeight), text, PowerHelpStyle);
		_currentPowerHelpY += PowerHelpSeparation;
	}
}

/*
 * Pauses the game by deactivating MainParent on Escape, then draws a scaled OnGUI menu while
 * paused. Resume reactivates MainParent and plays a sound. The menu button plays a sound and loads
 * MainMenuSceneName. The AudioListener on this object is turned on at pause and off at resume.
 */
using UnityEngine;

public class PauseManager : MonoBehaviour
{
	public string MainMenuSceneName = "MainMenu";
	public Transform MainParent;
	public Rect PlayButtonRect;
	public GUIStyle PlayButtonSytle;
	public Rect MainMenuButtonRect;
	public GUIStyle MainMenuButtonStyle;
	
	public float ResumeSoundVolume = 1;
	public float BackToMenuSoundVolume = 1;
	public Texture PauseBackgroundImage;

	public AudioClip ResumeSound;
	public AudioClip BackToMenuSound;
	
	[HideInInspector]
	public bool IsPaused;
	
	private AudioListener _pauseAudioListener;

	// Use this for initialization
	void Awake()
	{
		_pauseAudioListener = GetComponent<AudioListener>();
	}

	void Start ()
	{
		IsPaused = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The IsPaused check stops a second Escape press from repeating the pause steps.
		if(Input.GetKeyDown(KeyCode.Escape) && !IsPaused)
		{
			// Deactivating MainParent turns off that whole hierarchy, including its scripts and
			// renderers.
			MainParent.gameObject.SetActive(false);
			IsPaused = true;
			_pauseAudioListener.enabled = true;
		}
	}
	
	void OnGUI()
	{
		if(IsPaused)
		{
			float guiScale = Config.ScreenHeightRatio;
			
			Vector3 guiMatrixScale = new Vector3(guiScale, guiScale, 1);
			// Scales GUI coordinates uniformly by Config.ScreenHeightRatio, so the rects are
			// authored at a single reference size.
			GUI.matrix = Matrix4x4.TRS( new Vector3(guiMatrixScale.x, guiMatrixScale.y, 0), Quaternion.identity, guiMatrixScale);

			// Button rects are in the scaled 480-high space, so the background is sized in it too.
			GUI.DrawTexture(new Rect(0, 0, Screen.width / guiScale, Screen.height / guiScale), PauseBackgroundImage, ScaleMode.ScaleToFit);
			
			if(GUI.Button(PlayButtonRect, string.Empty, PlayButtonSytle))
			{
				MainParent.gameObject.SetActive(true);
				IsPaused = false;
				_pauseAudioListener.enabled = false;
				
				// Volume is the clip's own setting times the global SFX ratio; for example, 0.8 ×
				// 0.5 plays at 0.4.
				audio.PlayOneShot(ResumeSound, ResumeSoundVolume * Config.SfxVolumeRatio);
			}
			
			if(GUI.Button(MainMenuButtonRect, string.Empty, MainMenuButtonStyle))
			{
				audio.PlayOneShot(BackToMenuSound, BackToMenuSoundVolume * Config.SfxVolumeRatio);
				Application.LoadLevel(MainMenuSceneName);
			}
		}
	}
	
	
	
}

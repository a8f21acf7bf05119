/// <summary>
/// Holds global volume ratios, help and event-debug flags, and an 800x480 reference screen size for
/// scaling.
/// </summary>
public class Config
{

	public static float MusicVolumeRatio = 1f;
	public static float SfxVolumeRatio = 1f;
	public static float SpeechVolumeRatio = 1f;
	public static bool HelpEnabled = true;
	public const int SCREEN_DEFAULT_WIDTH = 800;
	public const int SCREEN_DEFAULT_HEIGHT = 480;
	public static bool EventsDebugMode;

	public static float ScreenHeightRatio
	{
		// A 960-pixel-tall screen gives 960 / 480 = 2.
		get{ return UnityEngine.Screen.height / (float)SCREEN_DEFAULT_HEIGHT; }
	}
}

/*
 * Counts frames over each second of game time and draws the last count as a label. Start keeps the
 * object alive across scene loads.
 */
using UnityEngine;

public class Fps : MonoBehaviour
{
	public Rect DisplayRect = new Rect( 450f, 5f, 30f, 30f );
	public GUIStyle TextStyle;

    private int _fps;
    private int _lastFPS;
    private float _timeA;
	
	void Start()
	{
        _timeA = Time.time;
		DontDestroyOnLoad(this);
    }
	
	void Update() {
        if (Time.time - _timeA <= 1f)
            _fps++;
        else
		{
            // The frame that closes the window is not counted in _fps, so one is added for it.
            _lastFPS = _fps + 1;
            _timeA = Time.time;
            _fps = 0;
        }
    }
	
	private void OnGUI( )
	{	
		GUI.Label( DisplayRect, "Fps: " + _lastFPS, TextStyle );
	}
}

/*
 * Labels a world object on screen with the current state key of the Fsm handed to Initialize.
 * Update projects the position through the first camera, and OnGUI draws the label there.
 */
using UnityEngine;

public class FsmDisplay : MonoBehaviour
{
	public float Width = 200;
	public float Height = 50;
	public GUIStyle GuiStyle;
	
	private Vector3 _screenPosition;
	
	private Fsm _fsm;
	
	public void Initialize(Fsm fsm)
	{
		_fsm = fsm;
	}
	
	void Update()
	{
		if(_fsm == null)
		{
			Debug.LogError("FsmDisplays needs to be initialized with a fsm to display");
			return;
		}
		_screenPosition = Camera.allCameras[0].WorldToScreenPoint(transform.position);	
		// Screen points have y rising from the bottom, while GUI rects have y falling from the
		// top, so y is flipped.
		_screenPosition.y = Screen.height - _screenPosition.y;
	}
	
	void OnGUI()
	{
		if(_fsm == null)
		{
			return;
		}
		GUI.Label(new Rect(_screenPosition.x, _screenPosition.y, Width, Height), _fsm.CurrentStateKey.ToString(), GuiStyle);
	}
}

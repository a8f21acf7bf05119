// Stand-in for the iTween tween plug-in: MoveTo only, with the keys that GameHUD passes ("x",
// "time", "transition" linear, "oncomplete").
using System.Collections;
using UnityEngine;

/// <summary>
/// Moves its object's x to the value over the time, then sends the oncomplete message to the
/// object and removes itself.
/// </summary>
public class iTween : MonoBehaviour
{
	float _fromX;
	float _toX;
	float _time;
	float _elapsed;
	string _onComplete;

	public static void MoveTo (GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween> ();
		tween._fromX = target.transform.position.x;
		tween._toX = (float)args ["x"];
		tween._time = (float)args ["time"];
		tween._onComplete = (string)args ["oncomplete"];
	}

	void Update ()
	{
		_elapsed += Time.deltaTime;
		Vector3 position = transform.position;
		position.x = Mathf.Lerp (_fromX, _toX, _elapsed / _time);
		transform.position = position;
		if (_elapsed >= _time) {
			gameObject.SendMessage (_onComplete);
			Destroy (this);
		}
	}
}

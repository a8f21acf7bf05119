/*
 * Holds camera tuning values for one target, for other components to read; Update is empty.
 */
using UnityEngine;

public class CameraTargetAttributes : MonoBehaviour {

	public float heightOffset;
	public float distanceModifier = 1;
	public float velocityLookAhead = 0.15f;
	public Vector2 maxLookAhead = new Vector2(3, 3);
	
	
	void Update () {
	
	}
}

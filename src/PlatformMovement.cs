/*
 * Oscillates the object around its starting x and y, keeping z. Each axis ping-pongs between its
 * base and base plus PlatformWiggle at its own PlatformSpeed.
 */
using UnityEngine;

public class PlatformMovement : MonoBehaviour {
	
	public Vector2 PlatformSpeed = new Vector2(1, 1);
	public Vector2 PlatformWiggle;
	
	private Vector2 _basePosition;
	
	// Use this for initialization
	void Start () {
		_basePosition = new Vector2(transform.position.x, transform.position.y);
	}
	
	// Update is called once per frame
	void Update () {
		// Both wiggle components must be non-zero; if either is 0, the platform stays still.
		if(PlatformWiggle.x != 0 && PlatformWiggle.y != 0)
		{
			
			// With speed 1 and wiggle 2, at time 3 PingPong(3,2) gives 1, so x is base+1.
			float currentX = _basePosition.x + Mathf.PingPong(Time.time * PlatformSpeed.x, PlatformWiggle.x);
			float currentY = _basePosition.y + Mathf.PingPong(Time.time * PlatformSpeed.y, PlatformWiggle.y);
			
			transform.position = new Vector3(currentX, currentY, transform.position.z);
		}
	}
}

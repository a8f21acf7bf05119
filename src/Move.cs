/*
 * Moves the object toward target by at most speed units per second on x and on y separately, and
 * sets z to zero every frame.
 */
using UnityEngine;

//-------------------------------------------------

// Description:

//		Move - Moving towards a destination.

//-------------------------------------------------

public class Move : MonoBehaviour
{
	public Transform target;
	public float speed = 5.0f;
	private void Update()
	{
		transform.position = new Vector3 (Mathf.MoveTowards(transform.position.x, target.transform.position.x, speed * Time.deltaTime),
			 Mathf.MoveTowards(transform.position.y, target.transform.position.y, speed * Time.deltaTime), 0);
	}
}

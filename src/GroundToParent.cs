/*
 * Reparents this object under whatever it touches, but only when the hit normal is exactly
 * straight up.
 */
using UnityEngine;

public class GroundToParent : MonoBehaviour
{
	void OnControllerColliderHit( ControllerColliderHit hit )
	{
		if(hit.normal == Vector3.up && transform.parent != hit.transform)
		{
			transform.parent = hit.transform;
		}		
	}
}

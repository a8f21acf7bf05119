/*
 * Spins the object about its local z axis at RotationSpeed degrees per second.
 */
using UnityEngine;

public class RotateDuringLifeTime : MonoBehaviour
{
	
	public float RotationSpeed = 1;
	
	void Update ()
	{
		transform.Rotate(Vector3.forward, RotationSpeed * Time.deltaTime, Space.Self);
	}
}

/*
 * Each update pins the icon at its base position and spins it about its z axis.
 */
using UnityEngine;

public class StunnedIcon : ZombieIcon
{
	public float RotationSpeed = 2f;
	
	public override void SubClassUpdate ()
	{
		transform.position = _basePosition;
		transform.Rotate (new Vector3 (0, 0, Time.deltaTime * RotationSpeed));
	}
}

/*
 * Puts the camera at the player's x and DistanceToPlayerZ behind its z, keeping its own height.
 */
using UnityEngine;

public class GameCamera : MonoBehaviour
{
	public float DistanceToPlayerZ;

	public void UpdateByPlayerPos (Vector3 playerPos)
	{
		transform.position = new Vector3 (playerPos.x, transform.position.y, playerPos.z - DistanceToPlayerZ);
	}

}

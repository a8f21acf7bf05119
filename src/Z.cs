/*
 * Sets the object's z position to zero every frame and keeps x and y.
 */
using UnityEngine;

public class Z : MonoBehaviour
{
	public float zPos;
	
	private void Update()
	{
        transform.position = new Vector3(transform.position.x, transform.position.y, 0);
	}
}

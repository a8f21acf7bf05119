using UnityEngine;

/// <summary>
/// Pins the object to z 0 each frame.
/// </summary>
public class Z : MonoBehaviour
{
	public float zPos;
	
	private void Update()
	{
        // zPos is not used; z is always set to 0.
        this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, 0);
	}
}

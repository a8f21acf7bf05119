using UnityEngine;

public class DisableRecursivelyOnStart : MonoBehaviour
{
	
	// Use this for initialization
	void Start () 
	{
		// Deactivates this object and every child once this Start runs.
		gameObject.SetActiveRecursively(false);
	}
}

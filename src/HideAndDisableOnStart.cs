using UnityEngine;

public class HideAndDisableOnStart : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// Hides the renderer, then disables this component.
		renderer.enabled = false;
		enabled = false;
	}
}

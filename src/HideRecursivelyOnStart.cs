/*
 * Hides the renderer on this object and on its descendants at start by walking the transform tree
 * depth-first.
 */
using UnityEngine;

public class HideRecursivelyOnStart : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		SetRendererEnabledRecursively(gameObject, false);
	}
	
	private void SetRendererEnabledRecursively(GameObject target, bool enable)
	{
		// Objects without a renderer are skipped, but their children are still visited.
		if(target.renderer != null)
		{
			target.renderer.enabled = enable;
		}
		if(transform.childCount > 0)
		{
			foreach(Transform child in target.transform)
			{
				SetRendererEnabledRecursively(child.gameObject, enable);
			}
		}
	}
}

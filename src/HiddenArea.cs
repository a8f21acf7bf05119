/*
 * While a HeroTrigger collider is inside this trigger, every renderer under the Targets objects
 * shows a transparent material. On exit, each renderer gets back the material it had on entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class HiddenArea : MonoBehaviour
{
    public Material TransparentMaterial;
    public GameObject[] Targets;

    List<Renderer> renderers;
    List<Material> originalMaterials;

    /// <summary>
    /// Renderers are collected once here, so only those present under the targets at Awake are
    /// swapped.
    /// </summary>
    void Awake()
    {
        renderers = new List<Renderer>();
        originalMaterials = new List<Material>();
        foreach (var target in Targets)
        {
            var targetRenderers = target.GetComponentsInChildren<Renderer>();
            foreach (var tRenderer in targetRenderers)
            {
                renderers.Add(tRenderer);
            }
        }
    }

	void OnTriggerEnter (Collider other) {
        if (other.tag == "HeroTrigger")
        {
            // The list is cleared and refilled in renderer order so originalMaterials stays
            // index-aligned with renderers. OnTriggerExit relies on that alignment through
            // IndexOf.
            originalMaterials.Clear();
            foreach (Renderer r in renderers)
            {
                originalMaterials.Add(r.material);
                r.material = TransparentMaterial;
            }
        }
	}

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "HeroTrigger")
        {
            foreach (Renderer r in renderers)
            {
                r.material = originalMaterials[renderers.IndexOf(r)];
            }
        }
    }

}

/*
 * Swaps one renderer between its own material and a transparent one, remembering the original so
 * it can be put back.
 */
using UnityEngine;

public class LookThroughViewed : MonoBehaviour
{
    public Renderer TargetRenderer;
    public Material TransparentMaterial;

    Material _originalMaterial;
    bool _isTransparent;

    public void SetTransparent()
    {
        // The flag turns repeated calls into no-ops. A second SetTransparent therefore never
        // stores the transparent material as the original.
        if ( ! _isTransparent)
        {
            _originalMaterial = TargetRenderer.material;
            TargetRenderer.material = TransparentMaterial;
            _isTransparent = true;
        }
    }

    public void UnsetTransparent()
    {
        if (_isTransparent)
        {
            TargetRenderer.material = _originalMaterial;
            _isTransparent = false;
        }
    }
}

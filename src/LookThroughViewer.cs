/*
 * Each frame, casts a ray from this object toward the hero that only hits the WallsRaycast layer.
 * The first wall hit is made transparent through its LookThroughViewed, and the previous wall is
 * restored when the hit changes or nothing is hit. The hero transform arrives through the
 * hero-reference event.
 */
using UnityEngine;

public class LookThroughViewer : MonoBehaviour
{
    Transform _target;
    LookThroughViewed _lastViewed;
    int _mask;

    void Awake()
    {
        Events.OnHeroSentRef.Connect(this, OnHeroSentRef);
        // A single-layer bit mask, so for example layer 8 gives 256.
        _mask = 1 << LayerMask.NameToLayer("WallsRaycast");
    }

    void Update()
    {
        Vector3 dir = (_target.position - transform.position).normalized;
        RaycastHit hit;
        if (Physics.Raycast(transform.position, dir, out hit, Mathf.Infinity, _mask))
        {
            var hitLookThroughViewed = hit.collider.gameObject.GetComponent<LookThroughViewed>();
            // Only one wall is tracked at a time. Switching walls restores the old one before
            // fading the new one, and hitting the same wall again changes nothing.
            if (_lastViewed == null)
            {
                hitLookThroughViewed.SetTransparent();
                _lastViewed = hitLookThroughViewed;
            }
            else if (_lastViewed != hitLookThroughViewed)
            {
                _lastViewed.UnsetTransparent();
                hitLookThroughViewed.SetTransparent();
                _lastViewed = hitLookThroughViewed;
            }
        }
        else
        {
            if (_lastViewed != null)
            {
                _lastViewed.UnsetTransparent();
                _lastViewed = null;
            }
        }
    }

    public void OnHeroSentRef(object dispatcher, Hero hero)
    {
        _target = hero.transform;
    }
}

/*
 * Lists two ways to combine animations: additive, or blending through a mixing transform.
 */
using UnityEngine;

public enum AnimationMixOption { Additive = 0, BlendingWithMixingTransform = 1 }

/*
 * Holds settings for a frame-based texture animation (frames, rate and play mode) and has no
 * behaviour of its own.
 */
using UnityEngine;

public class TextureAnimation : MonoBehaviour
{
    public string AnimationName = "Unnamed";
    public Texture [] Frames;
    public float Fps = 30;
	public PlayModeOption PlayMode = PlayModeOption.Looped;
}

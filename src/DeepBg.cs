/*
 * Draws a stretched background texture each GUI pass at depth 200, which puts it behind any GUI
 * with a lower depth.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DeepBg : MonoBehaviour
{

    public Texture Image;
    public Rect ImageRect;

    void OnGUI()
    {
        GUI.depth = 200;
        GUI.DrawTexture(ImageRect, Image, ScaleMode.StretchToFill);
    }
}

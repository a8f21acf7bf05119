/*
 * While help is enabled, draws fixed Enter and Escape key hints at depth -1, above GUI with higher
 * depths.
 */
using UnityEngine;

public class StoryStillsHelpText : MonoBehaviour
{
    public GUIStyle guiStyle;
    public Rect NextHelpRect;
    public Rect SkipHelpRect;

    void OnGUI()
    {
        GUI.depth = -1;
        if (Config.HelpEnabled)
        {
            GUI.Label(NextHelpRect, "Enter:  Next", guiStyle);
            GUI.Label(SkipHelpRect, "Escape: Skip", guiStyle);
        }
    }
}

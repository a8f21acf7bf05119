/*
 * Draws the credits image to fill the screen and places an invisible back button over it. The
 * button plays the back sound and loads the main menu.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Credits : MonoBehaviour
{
    public Rect BackButtonRect;
    public Texture2D CreditsImage;
    public GUIStyle BackButtonGuiStyle;

    void OnGUI()
    {
        float factor = Config.ScreenHeightRatio;
        Vector3 screenScale = new Vector3(factor, factor, 1);
        // The GUI is scaled uniformly by the screen height ratio and shifted by the same factor.
        // This lets the full-screen rectangle and BackButtonRect be written in default-resolution
        // units.
        GUI.matrix = Matrix4x4.TRS(new Vector3(screenScale.x, screenScale.y, 0), Quaternion.identity, screenScale);
        GUI.DrawTexture(new Rect(0, 0, Config.SCREEN_DEFAULT_WIDTH, Config.SCREEN_DEFAULT_HEIGHT), CreditsImage);

        if (GUI.Button(BackButtonRect, string.Empty, BackButtonGuiStyle))
        {
            GetComponent<MenuSoundsManager>().MenuSoundsPlayer.PlayBackSound();
            Application.LoadLevel("MainMenu");
        }
    }
}

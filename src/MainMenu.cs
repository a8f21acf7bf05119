/*
 * Draws the main menu in immediate-mode GUI: a background and three image buttons stacked
 * vertically. Each button plays the selection sound and loads its scene when pressed. A button's
 * x, width and height come from its rect, but its y comes from a running position that starts at
 * FirstButtonPositionY and steps by MenuButtonsSeparationY, so the y stored in each rect is
 * ignored.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public Rect BackgroundRect;
    public Texture BackgroundTexture;

    public float MenuButtonsHeight;
    public float MenuButtonsWidth;
    public float MenuButtonsPositionX;
    public float MenuButtonsSeparationY;
    public float FirstButtonPositionY;

    public Rect PlayButtonRect;
    public Rect CreditsButtonRect;
    public Rect HelpButtonRect;

    public GUIStyle menuGuiStyle;
    public GUIStyle PlayButtonStyle;
    public GUIStyle CreditsButtonStyle;
    public GUIStyle HelpButtonStyle;
    public GUIStyle OptionsButtonStyle;

    private void OnGUI()
	{
        GUI.DrawTexture(BackgroundRect, BackgroundTexture, ScaleMode.StretchToFill);
        // For example, a start of 200 with a separation of 80 places play at 200, credits at 280
        // and help at 360.
        float nextButtonPosY = FirstButtonPositionY;

        if(GUI.Button(new Rect(PlayButtonRect.x, nextButtonPosY, PlayButtonRect.width, PlayButtonRect.height), string.Empty, PlayButtonStyle))
        {
            playSelectionSound();
            Application.LoadLevel("LevelSelection");
        }


        nextButtonPosY += MenuButtonsSeparationY;

        if(GUI.Button(new Rect(CreditsButtonRect.x, nextButtonPosY, CreditsButtonRect.width, CreditsButtonRect.height), string.Empty, CreditsButtonStyle))
        {
            playSelectionSound();
            Application.LoadLevel("Credits");
        }


        nextButtonPosY += MenuButtonsSeparationY;

        if(GUI.Button(new Rect(HelpButtonRect.x, nextButtonPosY, HelpButtonRect.width, HelpButtonRect.height), string.Empty, HelpButtonStyle))
        {
            playSelectionSound();
            Application.LoadLevel("Help");
        }
	}

    private void playSelectionSound()
    {
        // Relies on a MenuSoundsManager on the same GameObject whose Start has already found or
        // created the player.
        this.GetComponent<MenuSoundsManager>().MenuSoundsPlayer.PlaySelectionSound();
    }
}

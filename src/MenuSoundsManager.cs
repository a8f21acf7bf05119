/*
 * Gives the scene a menu sound player. Start reuses any object already named as the instantiated
 * prefab and creates one from Resources only when none is found. Dispose stops the player's audio
 * and destroys it.
 */
using UnityEngine;

public class MenuSoundsManager : MonoBehaviour 
{
    public string SoundsPlayerResourcePath = "Prefabs/Other/MenuSoundsPlayer";
    [HideInInspector]
    public MenuSoundsPlayer MenuSoundsPlayer;
    
    private void Start()
    {
        // Unity names an instantiated copy after its prefab plus "(Clone)", which this lookup
        // relies on.
        var go = GameObject.Find("MenuSoundsPlayer(Clone)");

        if(go == null)
        {
            go = (GameObject)Instantiate(Resources.Load(SoundsPlayerResourcePath));
        }

        this.MenuSoundsPlayer = go.GetComponent<MenuSoundsPlayer>();
    }

    public void Dispose()
    {
        this.MenuSoundsPlayer.audio.Stop();
        Destroy(this.MenuSoundsPlayer.gameObject);
    }

}

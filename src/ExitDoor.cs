/*
 * When a collider tagged HeroTrigger enters this trigger, loads DestinationScene. If the name is
 * empty, it only logs a warning.
 */
using UnityEngine;

public class ExitDoor : MonoBehaviour
{
    public string DestinationScene;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "HeroTrigger")
        {
            if (DestinationScene != string.Empty)
            {
                Application.LoadLevel(DestinationScene);
            }
            else
            {
                Debug.LogWarning("Warp door does not have a destination scene");
            }
        }
    }

}

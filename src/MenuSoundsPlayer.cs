/*
 * Plays menu sounds one-shot through a single AudioSource that survives scene loads. Each volume
 * is scaled by the global SFX ratio.
 */
using UnityEngine;

public class MenuSoundsPlayer : MonoBehaviour
{

    public AudioClip SelectionSound;
    public AudioClip BackSound;
    public AudioSource SfxPlayer;

    public float SelectionSoundVolume = 1;
    public float BackSoundVolume = 1;

    #region MONO

    void Awake()
    {
        // The player outlives scene loads, so a sound started right before Application.LoadLevel
        // can finish.
        DontDestroyOnLoad(this.gameObject);
    }

    #endregion MONO


    #region PUBLIC METHODS

    public void PlaySoundOneShot(AudioClip clip)
    {
        // Any clip passed in is played at SelectionSoundVolume times the SFX ratio.
        SfxPlayer.PlayOneShot(clip, SelectionSoundVolume * Config.SfxVolumeRatio);
    }

    public void PlaySelectionSound()
    {
        SfxPlayer.PlayOneShot(SelectionSound, SelectionSoundVolume * Config.SfxVolumeRatio);
    }

    public void PlayBackSound()
    {
        SfxPlayer.PlayOneShot(BackSound, BackSoundVolume * Config.SfxVolumeRatio);
    }

    #endregion PUBLIC METHODS

}

/*
 * Sets this object's audio volume to MusicVolume times the global music ratio at Start, and again
 * every frame while UpdateVolumeRealTime is on.
 */
using UnityEngine;

public class SetMusicVolumeRatio : MonoBehaviour
{
    public bool UpdateVolumeRealTime = false;
    public float MusicVolume = .3f;

    #region MONO

	// Use this for initialization
	void Start ()
    {
        updateVolume();
	}

    // Update is called once per frame
    void Update()
    {
        if (UpdateVolumeRealTime)
        {
            updateVolume();
        }
    }

    #endregion MONO

    #region HELPER METHODS

    void updateVolume()
    {
        // For example, 0.3 with a ratio of 0.5 gives 0.15.
        this.audio.volume = MusicVolume * Config.MusicVolumeRatio;
    }

    #endregion HELPER METHODS
}

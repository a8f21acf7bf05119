/*
 * Plays the particle system on enable. Once the particles stop, it deactivates the object, first
 * waiting for audio to end if WaitAudioBeforeDestroy is set. It also runs in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class InstantParticlesSFX : MonoBehaviour
{
	public bool WaitAudioBeforeDestroy = true;
	
	void OnEnable()
	{
		particleSystem.Play();

	}
	
	void Update ()
	{
		if(!particleSystem.isPlaying)
		{			
			if(!WaitAudioBeforeDestroy || !audio.isPlaying)
			{
				gameObject.SetActive(false);
			}
		}
	}
}

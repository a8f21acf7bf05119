/*
 * Static audio helpers: start or stop a source from a flag passed each frame, alternate two
 * sources on a timer so sounds overlap, and play a random list clip as a one-shot or as the
 * source's clip.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundUtils
{
	/// <summary>
	/// Call every frame; the volume times Config.SfxVolumeRatio is applied only when playback
	/// starts, so a changed volume waits for the next start.
	/// </summary>
	public static void UpdatePersistentSoundClip (bool enabled, AudioSource audioSource, float volume)
	{
		if (enabled) {
			if (!audioSource.isPlaying) {
				audioSource.volume = volume * Config.SfxVolumeRatio;
				audioSource.Play ();
			}
		} else {
			if (audioSource.isPlaying) {
				audioSource.Stop ();
			}
		}
	}

	/// <summary>
	/// While enabled, timeCount falls by frame time; on crossing zero it starts whichever of A or B
	/// is idle, A first, and rearms to blendDelayTime. If timeCount is already at or below zero, it
	/// never counts, so nothing plays until the caller sets it positive. Disabling stops both
	/// sources but leaves timeCount unchanged.
	/// </summary>
	public static void UpdatePersistentSoundClipWithBlend (bool enabled, AudioSource audioSourceA, AudioSource audioSourceB, float volume, ref float timeCount, float blendDelayTime)
	{
		if (enabled) {
			if (timeCount > 0) {
				timeCount -= Time.deltaTime;
				if (timeCount <= 0) {
					if (!audioSourceA.isPlaying) {
						audioSourceA.volume = volume * Config.SfxVolumeRatio;
						audioSourceA.Play ();
					} else if (!audioSourceB.isPlaying) {
						audioSourceB.volume = volume * Config.SfxVolumeRatio;
						audioSourceB.Play ();
					} else {
						Debug.LogWarning ("Both blending sounds are playing at the same time. Please check your blendDelayTime regarding: " + audioSourceA.gameObject.name);
					}

					timeCount = blendDelayTime;
				}
			}
		} else {
			if (audioSourceA.isPlaying) {
				audioSourceA.Stop ();
			}
			if (audioSourceB.isPlaying) {
				audioSourceB.Stop ();
			}
		}
	}

	public static void PlayOneShotRandomSoundFromList (AudioSource audio, List<AudioClip> clips)
	{
		PlayOneShotRandomSoundFromList (audio, clips, 1f);
	}

	public static void PlayOneShotRandomSoundFromList (AudioSource audio, List<AudioClip> clips, float volumeScale)
	{
		audio.PlayOneShot (GeneralUtils.GetRandomItemFromList (clips), volumeScale);
	}

	/// <summary>
	/// Play the random sound from list.
	/// </summary>
	public static bool PlayRandomSoundFromList (AudioSource audio, List<AudioClip> clips)
	{
		return PlayRandomSoundFromList (audio, clips, true);
	}

	/// <summary>
	/// Returns whether a clip started: with false a playing source is left alone, with true its
	/// clip is replaced and restarted.
	/// </summary>
	public static bool PlayRandomSoundFromList (AudioSource audio, List<AudioClip> clips, bool overrideClips)
	{
		bool played = false;
		if (!audio.isPlaying || overrideClips) {
			audio.clip = GeneralUtils.GetRandomItemFromList (clips);
			audio.Play ();

			played = true;
		}

		return played;
	}
	
}

/*
 * A pooled effect that hides itself at Start. Activate moves it, shows it, and plays its particles
 * and any audio clip. Update hides it again once both have stopped.
 */
using UnityEngine;

public class ReusableInstantSfx : MonoBehaviour
{
	public void Activate(Vector3 position)
	{
		gameObject.transform.position = position;
		gameObject.SetActive(true);
		particleSystem.Play();
		if(audio.clip != null)
			audio.Play();
	}

	
	void Start ()
	{
		audio.loop = false;
		gameObject.SetActive(false);
	}
	
	void Update ()
	{
		if(!particleSystem.isPlaying && !audio.isPlaying)
		{
			gameObject.SetActive(false);
		}
	}
}

/*
 * Destroys the whole GameObject once its attached particle system has stopped playing.
 */
using UnityEngine;

public class DestroyParticles : MonoBehaviour
{
	void Update ()
	{
		if(!particleSystem.isPlaying)
		{
			Destroy(gameObject);
		}	
	}
}

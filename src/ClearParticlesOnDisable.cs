/*
 * Ties the sibling ParticleSystem to this object's enabled state: it plays on enable, and clears
 * and stops on disable.
 */
using UnityEngine;

public class ClearParticlesOnDisable : MonoBehaviour
{
	private ParticleSystem _particleSystemRef;
	
	void Awake()
	{
		_particleSystemRef = gameObject.GetComponent<ParticleSystem>();
	}

	void OnEnable ()
	{
		_particleSystemRef.Play();
	}

	void OnDisable ()
	{
		_particleSystemRef.Clear();
		_particleSystemRef.Stop();
	}
}

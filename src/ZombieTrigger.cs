/*
 * Turns waves entering the zombie's trigger into beats: excellent and good waves call AddToPlease,
 * and bad, silent and noisy waves call AddToMolest, each with its own impact sound at the zombie's
 * Center. Waves are told apart by exact GameObject name, so a name with an added "(Clone)" suffix
 * matches no branch.
 */
using UnityEngine;

public class ZombieTrigger : MonoBehaviour
{
	public Zombie ZombieRef;
	
	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Light") {

		} else if (other.tag == "Waves") {

			string waveName = other.gameObject.name;

			if (waveName == "ExcellentWave") {
				Events.OnInstantSfx.EmitParams (this, ZombieRef.Center, InstantSfxNames.ExcellentWaveImpact);
				ZombieRef.AddToPlease ();
			} else if (waveName == "GoodWave") {
				Events.OnInstantSfx.EmitParams (this, ZombieRef.Center, InstantSfxNames.GoodWaveImpact);
				ZombieRef.AddToPlease ();
			} else if (waveName == "BadWave") {
				Events.OnInstantSfx.EmitParams (this, ZombieRef.Center, InstantSfxNames.BadWaveImpact);
				ZombieRef.AddToMolest ();
			} else if (waveName == "SilentWave") {
				Events.OnInstantSfx.EmitParams (this, ZombieRef.Center, InstantSfxNames.SilentWaveImpact);
				ZombieRef.AddToMolest ();
			} else if (waveName == "NoisyWave") {
				Events.OnInstantSfx.EmitParams (this, ZombieRef.Center, InstantSfxNames.NoisyWaveImpact);
				ZombieRef.AddToMolest ();
			}
		}
	}
	
	void OnTriggerExit (Collider other)
	{	
		// Leaving a Light-tagged collider clears the zombie's light flag.
		if (other.tag == "Light") {
			ZombieRef.ExitedLight ();
		}
	}
}

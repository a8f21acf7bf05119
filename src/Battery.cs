/*
 * When a HeroTrigger-tagged collider enters, it emits Energy through OnEnergyIncreased,
 * deactivates itself and emits a pickup sound.
 */
using UnityEngine;

public class Battery : MonoBehaviour
{
	public int Energy = 5;

	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "HeroTrigger") {
			Events.OnEnergyIncreased.Emit (this, Energy);

			gameObject.SetActive (false);
			Events.OnInstantSfx.EmitParams (this, transform.position, InstantSfxNames.BatteryPick);
		}
	}


}

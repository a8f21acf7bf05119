/*
 * On contact with a HeroTrigger-tagged collider, it activates the hero's carried-extinguisher
 * object and removes this pickup.
 */
using UnityEngine;

public class Extinguisher : MonoBehaviour
{
	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "HeroTrigger") {
			
			GameObject extinguisherCarry = other.GetComponent<HeroTrigger> ().HeroRef.ExtinguisherCarryRef;

			// If the hero already carries one, this pickup stays in the scene.
			if (!extinguisherCarry.activeSelf) {
				extinguisherCarry.SetActive (true);

				gameObject.SetActive (false);
				Events.OnInstantSfx.EmitParams (this, transform.position, InstantSfxNames.ExtinguisherPick);
			}
		}
	}
}

/*
 * Consumes the drink when a collider tagged HeroTrigger enters: it plays the pickup effect,
 * deactivates itself so it cannot be picked again, and boosts that hero.
 */
using UnityEngine;

public class EnergyDrink : MonoBehaviour
{    
    //
    // Unity Cicles
    //
    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "HeroTrigger")
        {
            Events.OnInstantSfx.EmitParams(this, other.transform.position, InstantSfxNames.EnergyDrinkPick);
            
            gameObject.SetActive(false);
            other.GetComponent<HeroTrigger>().HeroRef.Boost();
        }
    }
}

/*
 * Holds the Hero that EnergyDrink boosts when its collider enters.
 */
using UnityEngine;

public class HeroTrigger : MonoBehaviour
{
    public Hero HeroRef;
}

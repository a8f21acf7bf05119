/*
 * Stuns each zombie whose collider tagged EnemyTrigger enters this trigger.
 */
using UnityEngine;

public class ExtinguisherSpreadTrigger : MonoBehaviour
{        
    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "EnemyTrigger")
        {
            other.GetComponent<ZombieTrigger>().ZombieRef.Stun();
        }
    }
}

/*
 * Spawns SpecialFxPrefab, unrotated, at this object's position when the object is destroyed.
 */
using UnityEngine;

public class CreateFxOnDestroy : MonoBehaviour
{
	public GameObject SpecialFxPrefab;
	
	void OnDestroy ()
	{
		Instantiate(SpecialFxPrefab, transform.position, Quaternion.identity);
	}
}

/*
 * Spins this object about its Y axis at RotationSpeed degrees per second, independent of frame
 * rate.
 */
using UnityEngine;

public class MenuLights : MonoBehaviour
{
    public float RotationSpeed;

    void Update()
    {
        transform.Rotate(0, RotationSpeed * Time.deltaTime, 0);
    }
}

/*
 * Turns a screen point into a world point by casting a ray from Camera.main at the given plane.
 * When the ray misses the plane, the zero vector is returned.
 */
using UnityEngine;

public class GameUtils
{
    public static Vector3 GetAimToWorldPoint(Vector3 planeNormal, Vector3 planePoint, Vector3 screenPoint)
    {
        Vector3 resultPosition = new Vector3();
        Plane plane = new Plane(planeNormal, planePoint);
        Ray ray = Camera.main.ScreenPointToRay(screenPoint);

        float hitDistance = 0f;
        if(plane.Raycast(ray, out hitDistance))
        {
            resultPosition = ray.GetPoint(hitDistance);
        }
        return resultPosition;
    }
}

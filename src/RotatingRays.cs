/*
 * Spins a rays texture about its rect's center, adding RaysRotSpeed degrees per second. It draws
 * at GUI depth 100, which places it behind elements with lower depth, and it runs in the editor
 * too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RotatingRays : MonoBehaviour
{
    public float RaysRotSpeed = 1.0f;
    public Texture BgRays;
    public Rect RaysRect;

    private float _raysCurrentAngle;

	void Start()
	{
        
    }
    
    void Update()
    {
        _raysCurrentAngle += (RaysRotSpeed * Time.deltaTime);
    }

    private void OnGUI()
    {
        GUI.depth = 100;
        GUIUtility.RotateAroundPivot(_raysCurrentAngle, RaysRect.center);
        GUI.DrawTexture(RaysRect, BgRays);
    }
}

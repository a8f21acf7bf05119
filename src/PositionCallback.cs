/*
 * Delegate for a callback that receives a Vector3 position and returns nothing.
 */
using UnityEngine;

public delegate void PositionCallback(Vector3 position);

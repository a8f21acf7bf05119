/*
 * Delegate for a callback that receives a GameObject and returns nothing.
 */
using UnityEngine;

public delegate void GameObjectCallback(GameObject target);

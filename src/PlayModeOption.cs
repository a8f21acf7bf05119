/*
 * Names three play modes: once, looped and clamped forever.
 */
using UnityEngine;

public enum PlayModeOption { Once=0, Looped=1, ClampForever=2 }

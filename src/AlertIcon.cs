/*
 * Each update, passes this icon, its base position, MoveFrequency and MoveAmplitude to
 * GeneralUtils.SinMoveVertical.
 */
using UnityEngine;

public class AlertIcon : ZombieIcon
{
	public float MoveAmplitude = 1;
	public float MoveFrequency = 3;

	public override void SubClassStart ()
	{
	}

	public override void SubClassUpdate ()
	{
		GeneralUtils.SinMoveVertical (gameObject, _basePosition, MoveFrequency, MoveAmplitude);
	}
}

/*
 * Each update chains three GeneralUtils motion calls: the vertical one starts from the base
 * position, the later two from transform.position as read after the preceding call.
 */
using UnityEngine;

public class AnnoyedIcon : ZombieIcon
{
	public float MoveAmplitude = 2;
	public float MoveFrequency = 2;

	public override void SubClassStart ()
	{
	}
	
	public override void SubClassUpdate ()
	{
		GeneralUtils.SinMoveVertical (gameObject, _basePosition, MoveFrequency, MoveAmplitude);
		GeneralUtils.SinMoveHorizontal (gameObject, transform.position, MoveFrequency, MoveAmplitude);
		GeneralUtils.SinMoveTransversal (gameObject, transform.position, MoveFrequency, MoveAmplitude);
	}
}

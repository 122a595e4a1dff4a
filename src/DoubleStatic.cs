/*
 * Obstacle placed at x -1.55 or 1.55 with equal chance, with a y offset drawn from 8.63 to 9.5
 * whatever the previous obstacle is.
 */
using UnityEngine;

public class DoubleStatic : Obstacle 
{
	private const float MIN_DUAL_DOUBLE_DISTANCE = 8.63f;
	private const float MAX_DUAL_DOUBLE_DISTANCE = 9.5f;
	
	private static float[] posXoffsets = { -1.55f, 1.55f };
	
	public override float GetXoffset()
	{
		return posXoffsets[Random.Range(0, posXoffsets.Length)];
	}
	
	public override float GetYoffset(Obstacle previous)
	{
		return Random.Range(MIN_DUAL_DOUBLE_DISTANCE, MAX_DUAL_DOUBLE_DISTANCE);
	}
}

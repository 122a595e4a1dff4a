/*
 * Obstacle whose x offset is picked evenly from -3.05, 0 and 3.05.
 */
using UnityEngine;

public class SingleStatic : Obstacle 
{
	private static float[] posXoffsets = { -3.05f, 0f, 3.05f };
	
	public override float GetXoffset()
	{
		return posXoffsets[Random.Range(0, posXoffsets.Length)];
	}
}

/*
 * Obstacle placed at a random x, with a y offset drawn from a narrow range near the base maximum.
 * Init draws a side of -1 or 1 and applies it according to the inspector-set mirrorType. It can
 * flip the sprite and mirror its collider child, mirror the root scale, or mirror the root and
 * each child particle system.
 */
using UnityEngine;

public class Long : Obstacle 
{
	private const float MIN_LONG_DISTANCE = 8.3f;
	private float offset = 3.5f;
	
	[SerializeField] private MirrorType mirrorType;
	
	public override float GetXoffset()
	{
		// Float Random.Range includes both ends, so x lies from -3.5 to 4.5.
		return Random.Range(-offset, offset + 1.0f);
	}
	
	public override float GetYoffset(Obstacle previous)
	{
		// The gap lies between 8.3 and the base maxDistanceY of 8.63.
		return Random.Range(MIN_LONG_DISTANCE, maxDistanceY);
	}

	public override void Init()
	{
		float scaleX = X_SCALES[Random.Range(0, X_SCALES.Length)];

		if (mirrorType == MirrorType.SpriteFlip)
			SpriteFlip(scaleX);
		else if (mirrorType == MirrorType.ScaleXAndRotateParticles)
		{
			MirrorScale(scaleX);
			RotateParticles(scaleX);
		}
		else
			MirrorScale(scaleX);
	}
	
	private void SpriteFlip(float scaleX)
	{
		SpriteRenderer spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		Transform colliderTransform = GetComponentInChildren<Collider2D>().transform;
		
		if (scaleX == 1.0f)
		{
			spriteRenderer.flipX = false;
			colliderTransform.localScale = Vector3.one;
		}
		else
		{
			spriteRenderer.flipX = true;
			// flipX only changes drawing, so the collider's object is mirrored by scale to match.
			colliderTransform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
		}
	}
	
	private void MirrorScale(float scaleX)
	{
		transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x) * scaleX, transform.localScale.y, transform.localScale.z);
	}
	
	private void RotateParticles(float scaleX)
	{
		ParticleSystem[] particles = GetComponentsInChildren<ParticleSystem>();
		
		foreach (ParticleSystem particle in particles)
		{
			Vector3 temp = particle.transform.localScale;
			// The new x is taken from the absolute value, so the result depends only on scaleX and
			// not on earlier calls.
			particle.transform.localScale = new Vector3(Mathf.Abs(temp.x) * scaleX, temp.y, temp.z);
		}
	}

	private enum MirrorType
	{
		ScaleX, 
		SpriteFlip,
		ScaleXAndRotateParticles
	}
}

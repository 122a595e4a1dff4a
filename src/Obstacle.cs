/*
 * Abstract base for obstacle components. On Awake each one adds a Move component to itself, and on
 * Start it turns off collisions between certain physics layers. Subclasses give x and y placement
 * offsets, plus an Init hook that by default mirrors the obstacle at random.
 */
using UnityEngine;

public abstract class Obstacle : MonoBehaviour
{
	protected static int[] X_SCALES = {-1, 1};

	protected readonly static float minDistanceY = 6.64f;
	protected readonly static float maxDistanceY = 8.63f;
	protected const float MIN_BALL_DISTANCE = 6.2f;
	protected const float MAX_BALL_DISTANCE = 8f;
	
	public static float AverageObstacleDistance//srednia odleglosc XOItems
	{
		// Example: (6.64 + 8.63) / 2 = 7.635.
		get { return (minDistanceY + maxDistanceY)/2.0f; }
	}

	private void Awake()
	{
		gameObject.AddComponent<Move>();
	}
	
	private void Start()
	{
		Physics2D.IgnoreLayerCollision(9, 8);//items and roadTrigger
		Physics2D.IgnoreLayerCollision(9, 10);
	}
	
	public abstract float GetXoffset();
	
	public virtual float GetYoffset(Obstacle previous)
	{
		return Random.Range(minDistanceY, maxDistanceY);
	}
	
	public virtual void Init()
	{
		// The current x scale is multiplied by -1 or 1, so its size is kept and only its sign may
		// flip.
		float scaleX = transform.localScale.x * X_SCALES[Random.Range(0, X_SCALES.Length)];
		transform.localScale = new Vector3(scaleX, transform.localScale.y, transform.localScale.z);
	}
}

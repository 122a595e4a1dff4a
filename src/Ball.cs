/*
 * Ball obstacle that starts well off to one side and travels horizontally across at a fixed speed.
 * SetBallSprites must run before any Init, because it fills the static sprite list and rotation
 * flag that every ball shares. Init then picks a side, a start offset and a direction.
 */
using UnityEngine;

public class Ball : Obstacle 
{
	private static float[] posXoffsets = {22.5f, 28f};
	private static float ballSpeed = 4f;	//must be positive
	private static float averageBallDistance = 7.1f; //wait time
	/// <summary>
	/// At a ball speed of 4 this gives 240 degrees per second.
	/// </summary>
	private static int rotateSpeed = (int)(ballSpeed * 60f);
	private static Sprite[] ballImages;
	private static bool isRotating;
	//not static
	private int direction;
	private float offset;
	public GameObject sprite;
	
	public static void SetBallSprites()
	{
		ballImages = GameStateManager.Instance.SelectedRoad.BallSprites;
		isRotating = GameStateManager.Instance.SelectedRoad.IsBallRotating;
	}
	
	public override float GetXoffset() 
	{
		return offset;
	}
	
	public override float GetYoffset (Obstacle previous)
	{
		return Random.Range(MIN_BALL_DISTANCE, MAX_BALL_DISTANCE);
	}

	public override void Init()
	{
		float dir = Random.Range (posXoffsets[0], posXoffsets[1]);

		if (Random.value > 0.5f)
			dir *= -1;

		// Example: dir 25 gives 100, minus 7.1 gives 92.9, and that is then divided by the ride
		// speed. A positive offset makes SetDirection pick -1, so the ball moves left, back toward
		// the centre.
		offset = dir * ballSpeed;
		
		//this is if moving left
		if (dir > 0)
			offset -= averageBallDistance;
		else					 //this is if moving right
			offset += averageBallDistance;

		//this is to make it look like the road is moving
		offset = offset / GameManager.Instance.RideSpeed;

		SetDirection();

		sprite.GetComponent<SpriteRenderer>().sprite = ballImages[Random.Range(0, ballImages.Length)];

		//zeby nie obracało
		if (!isRotating) {
			float x = Mathf.Abs (transform.localScale.x) * direction;
			transform.localScale = new Vector3 (x, transform.localScale.y, transform.localScale.y);
			}
	}
	
	private void SetDirection()
	{
		if (offset < 0)
			direction = 1;
		else
			direction = -1;
	}
	
	private void Update()
	{
		transform.Translate(Vector2.right * direction * ballSpeed * Time.deltaTime);
		
		// Only the child sprite spins, so the root's Translate direction stays unaffected.
		if(isRotating)
			sprite.transform.Rotate(0, 0, -direction * Time.deltaTime * rotateSpeed);
	}

	

}

/*
 * Recycles road pieces and reports obstacles as they leave this trigger. A road piece moves up
 * three of its own heights, and an obstacle trigger passes its Obstacle to
 * ObstacleManager.Trigger.
 */
using UnityEngine;

public class RoadTrigger : MonoBehaviour 
{
	private ObstacleManager obstacleManager;
	private float roadHeight;
	
	private void Start()
	{
		obstacleManager = ObstacleManager.Instance;
	}
	
	private void Update()
	{
	}
	
	private void OnTriggerExit2D(Collider2D other)
	{
		if(other.gameObject.tag == "RoadTrigger")
		{
			// The height is measured once, from the first road piece, and reused for every piece
			// after it.
			if(roadHeight ==  0)
				roadHeight = other.GetComponent<BoxCollider2D>().size.y;
			
			Transform otherTransform = other.gameObject.GetComponent<Transform>();
			float currentY = otherTransform.localPosition.y;
			otherTransform.localPosition = new Vector2(0, currentY + 3 * roadHeight); 
		}
		
		if(other.gameObject.tag == "ObstacleTrigger")
			obstacleManager.Trigger(other.gameObject.GetComponentInParent<Obstacle>());
	}
}

using UnityEngine;

public class RoadInit : MonoBehaviour 
{
	/// <summary>
	/// Layer 8 is set to ignore layers 9, 8, 10 and 5, per the layer notes above each call.
	/// </summary>
	private void  Start()
	{
		//äscianki a droga
		Physics2D.IgnoreLayerCollision(8, 9);
		//äscianki äscianki
		Physics2D.IgnoreLayerCollision(8, 8); 
		//äscianki i triggery
		Physics2D.IgnoreLayerCollision(8, 10);
		//äscianki i samochody gracza
		Physics2D.IgnoreLayerCollision(8, 5);
		// Reads the selected road at Start, so a road change needs this object started again to
		// show.
		GetComponent<SpriteRenderer>().sprite = GameStateManager.Instance.SelectedRoad.RoadSprite;
	}
}

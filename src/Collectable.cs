/*
 * A pickup that adds its bonus points and plays its clip when something tagged Car enters it, then
 * moves ahead of the topmost obstacle. It also moves there when it leaves a RoadTrigger.
 */
using UnityEngine;

public class Collectable : MonoBehaviour
{
    [SerializeField]
    private int bonusPoints;

    [SerializeField]
    private AudioClip collectClip;

    private float averageDistanceFromObstacle;

    private readonly float posYshift = 0.35f;
    private readonly float xOffset = 3.0f;

    public int BonusPoints
    {
        get
        {
            return bonusPoints;
        }
    }
    // Use this for initialization
    public void Start()
    {
        averageDistanceFromObstacle = Obstacle.AverageObstacleDistance / 2;
    }

    /// <summary>
    /// x is random within plus or minus 3. y is the top obstacle's y plus half the average obstacle
    /// gap plus up to 0.35, so a gap of 4 gives an offset of 2 to 2.35.
    /// </summary>
    public void Reposition()
    {
        float posX = Random.Range(-xOffset, xOffset);
        float posY = ObstacleManager.Instance.TopObstaclePositionY + Random.Range(averageDistanceFromObstacle, averageDistanceFromObstacle + posYshift);
        transform.localPosition = new Vector2(posX, posY);
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "RoadTrigger")
        {
            Reposition();
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Car")
        {
            GameManager.Instance.AddPoints(bonusPoints);
            SoundEffectManager.Instance.PlaySingeClip(collectClip);
            Reposition();
        }
    }
}

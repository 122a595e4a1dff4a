using UnityEngine;
using System.Collections.Generic;

public class ObstacleManager : MonoBehaviour
{

    public const byte OBSTACLE_TYPE_DOUBLE_STATIC = 0;
    public const byte OBSTACLE_TYPE_BALL = 1;
    public const byte OBSTACLE_TYPE_LONG = 2;

    private static ObstacleManager instance;
    private static int ballPointsLimit = 15; // BALL
    private static int longPointsLimit = 30; // LONG

    public static ObstacleManager Instance
    {
        get { return instance; }
    }
    public static int BallPointsLimit
    {
        get { return ballPointsLimit; } // BALL
    }
    public static int LongPointsLimit
    {
        get { return longPointsLimit; } // LONG
    }

    private List<Obstacle> activeList;
    private List<Obstacle> inactiveList;
    private List<Obstacle> waitingList;
    private Transform topObstacle;

    public Transform obstacleParent;

    private readonly float firstObstacleMinPosY = 11.95f;
    private readonly float firstObstacleMaxPosY = 14.6f;

    public float TopObstaclePositionY
    {
        // Only valid after Start has placed the first obstacle.
        get { return topObstacle.localPosition.y; }
    }

    /// <summary>
    /// Instances of the obstacles
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(this);
        }

        activeList = new List<Obstacle>();
        inactiveList = new List<Obstacle>();
        waitingList = new List<Obstacle>();
    }

    void Start()
    {
        InstantiateObstacles();
        Ball.SetBallSprites();
        // The pool must be filled and the ball sprites set before any obstacle is placed and
        // initialized.
        SetFirstObstacles();
    }

    private void InstantiateObstacles()
    {

        GameObject[] obstacleList = GameStateManager.Instance.SelectedRoad.ObstacleList;

        foreach (GameObject g in obstacleList)
        {
            GameObject obstacleObject = Instantiate(g, Vector2.zero, g.transform.localRotation);
            obstacleObject.transform.SetParent(obstacleParent, false);
            Obstacle obstacle = obstacleObject.GetComponent<Obstacle>();
            // Only SingleStatic and DoubleStatic join the pick pool from the start. All other
            // obstacles wait in waitingList until a point limit releases them.
            if (obstacle is SingleStatic || obstacle is DoubleStatic) // OBSTACLE LIST
            {
                inactiveList.Add(obstacle);
            }
            else
            {
                waitingList.Add(obstacle);
            }
            // Every pooled obstacle starts hidden and is activated only when it is placed.
            obstacleObject.SetActive(false);
        }
    }
    
    private void SetFirstObstacles()
    {

        FirstObstacle();
        // New set 3 obstacles after first
        for (int i = 0; i < 3; i++)
        {
            // Three more after the first, so four obstacles are active from the start.
            SetNewObstaclePosition(GetNextObstacle());
        }

    }

    /// <summary>
    /// Handles first obstacle, placing it on start each game
    /// </summary>
    private void FirstObstacle()
    {
        Obstacle obstacle = GetNextObstacle();
        obstacle.gameObject.SetActive(true);
        obstacle.Init();
        // Only the first obstacle gets a random height, between 11.95 and 14.6. Every later one is
        // placed relative to it.
        obstacle.transform.localPosition = new Vector2(obstacle.GetXoffset(), Random.Range(firstObstacleMinPosY, firstObstacleMaxPosY));
        topObstacle = obstacle.transform;
        inactiveList.Remove(obstacle);
        activeList.Add(obstacle);
    }

    /// <summary>
    /// Sets new obstacle when player surpasses the obstacle
    /// </summary>
    /// <param name="obstacle">Obstacle to set new position</param>
    public void Trigger(Obstacle obstacle)
    {
        DisableObstacle(obstacle);

        // The passed obstacle goes back to the pool first, so it can be picked again at once.
        // Random.Range's int upper bound is exclusive, and an empty inactiveList would throw.
        SetNewObstaclePosition(GetNextObstacle());
    }

    /// <summary>
    /// Gets a random obstacle from the pool
    /// </summary>
    /// <returns></returns>
    private Obstacle GetNextObstacle()
    {
        // random pick from pool
        return inactiveList[Random.Range(0, inactiveList.Count)];
    }

    /// <summary>
    /// Sets the position for the given obstacle
    /// </summary>
    /// <param name="obstacle">Obstacle to set new possition</param>
    private void SetNewObstaclePosition(Obstacle obstacle)
    {
        obstacle.gameObject.SetActive(true);
        obstacle.Init();
        // Each new obstacle is stacked above the current top. Its gap depends on both its own type
        // and the previous top's type, so topObstacle must already be set.
        obstacle.transform.localPosition = new Vector2(obstacle.GetXoffset(),
            topObstacle.localPosition.y + obstacle.GetYoffset(topObstacle.gameObject.GetComponent<Obstacle>()));
        topObstacle = obstacle.transform;
        inactiveList.Remove(obstacle);
        activeList.Add(obstacle);
    }

    /// <summary>
    /// Checks player points and the starts new obstacles
    /// </summary>
    /// <param name="addedPoints">Added points</param>
	public void CheckNewObstacles(int addedPoints)
    {
        if (ObstacleLimitReached(BallPointsLimit, addedPoints)) // BALL
        {
            AddNewObstacles(OBSTACLE_TYPE_BALL);
        }
        if (ObstacleLimitReached(LongPointsLimit, addedPoints)) // LONG
        {
            AddNewObstacles(OBSTACLE_TYPE_LONG);
        }
    }

    /// <summary>
    /// Adds new obstacle type in the pool
    /// </summary>
    /// <param name="type">Obstacle type</param>
    private void AddNewObstacles(byte type)
    {
        switch (type)
        {
            case OBSTACLE_TYPE_DOUBLE_STATIC:
                TransferFromWaiting("obs2");
                break;
            case OBSTACLE_TYPE_BALL:
                TransferFromWaiting("obs3");
                break;
            case OBSTACLE_TYPE_LONG:
                TransferFromWaiting("obs4");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Moves the obstacletype from waiting list to the inactive list
    /// </summary>
    /// <param name="name"></param>
    private void TransferFromWaiting(string name)
    {
        foreach (Obstacle o in waitingList)
        {
            // Matches on substring, so every obstacle whose name contains the tag moves, clones
            // included.
            if (o.name.Contains(name))
            {
                inactiveList.Add(o);
            }

        }
        // Removal happens after the loop, because changing a List inside its own foreach throws.
        waitingList.RemoveAll(obstacle => obstacle.name.Contains(name));
    }

    /// <summary>
    /// Checks if player reached the points limitations
    /// </summary>
    /// <param name="obstacleLimit">Point limit for a certain obstacle</param>
    /// <param name="addedPoints">Points gained</param>
    /// <returns></returns>
    private bool ObstacleLimitReached(int obstacleLimit, int addedPoints)
    {
        // True only on the call that crosses the limit. For example, with limit 15, Points 13 and
        // addedPoints 3 give 13 < 15 and 16 >= 15. Once Points is 15 the first test fails, so each
        // type unlocks once. This must run before Points is increased.
        return GameManager.Instance.Points < obstacleLimit &&
            GameManager.Instance.Points + addedPoints >= obstacleLimit;
    }

    /// <summary>
    /// Removes the obstacle the player surpasses
    /// </summary>
    /// <param name="obstacleToDisable">Obstacle to remove</param>
    private void DisableObstacle(Obstacle obstacleToDisable)
    {
        activeList.Remove(obstacleToDisable);
        inactiveList.Add(obstacleToDisable);
        obstacleToDisable.gameObject.SetActive(false);
    }

}

/*
 * Describes a selectable road theme: obstacle prefabs, ball sprites, whether balls spin, and the
 * road background, layered on the Item data such as name and price. Roads can only be made through
 * the nested Factory, which maps a type code to a builder. Each builder loads its assets by
 * Resources path and fills the object through an initializer. Ball and RoadInit read these values
 * from the road selected in GameStateManager.
 */
using UnityEngine;

public class Road : Item
{
	/// <summary>
	/// Type codes accepted by Factory.Build run from 0 to 8. Any other code builds the default
	/// road.
	/// </summary>
	public const int ROAD_1 = 0;
	public const int DESERT_ROAD = 1;
	public const int CITY_ROAD = 2;
	public const int WINTER_ROAD = 3;
	public const int SPEEDWAY = 4;
	public const int CONSTRUCTION_SITE = 5;
	public const int RAINBOW = 6;
	public const int JUNGLE = 7;
	public const int CEMENTERY = 8;
	
	/// <summary>
	/// The factory fills this with twelve prefabs per road. A prefab listed several times takes
	/// several slots.
	/// </summary>
	private GameObject[] obstacleList;
	private Sprite[] ballSprites;
	private Sprite roadSprite;
	/// <summary>
	/// Starts true, so a road whose builder leaves IsBallRotating unset has spinning balls. Ball
	/// reads this flag to choose between spinning the sprite and mirroring the ball.
	/// </summary>
	private bool isBallRotating = true;

	/// <summary>
	/// Private, so a Road can be created only from inside this class, here by Factory. Each
	/// builder's object initializer runs after this body and overrides its defaults.
	/// </summary>
	private Road ()
	{
		price = 0;
		obstacleList = null;
		ballSprites = null;
		roadSprite = null;
		// Every road starts unbought; only Road1 sets isBought back to true.
		isBought = false;
	}

	/// <summary>
	/// Private setters mean only code inside Road, including the nested Factory's object
	/// initializers, can assign these values. Outside code can only read them.
	/// </summary>
	public GameObject[] ObstacleList
	{
		get{ return obstacleList; }
		private set{ obstacleList = value; }
	}
	
	/// <summary>
	/// Ball.SetBallSprites copies this array and Ball.Init picks one entry per ball at random, so
	/// it needs at least one sprite.
	/// </summary>
	public Sprite[] BallSprites
	{
		get{ return ballSprites; }
		private set{ ballSprites = value; }
	}

	public bool IsBallRotating
	{
		get{ return isBallRotating; }
		private set{ isBallRotating = value; }
	}

	/// <summary>
	/// RoadInit puts this sprite on its SpriteRenderer in Start.
	/// </summary>
	public Sprite RoadSprite
	{
		get{ return roadSprite; }
		private set{ roadSprite = value; }
	}

	public static class Factory
	{
		/// <summary>
		/// Each call returns a new Road and calls Resources.Load again for every asset. Folder
		/// numbers are the code plus one. Example: Build(3) gives Winter from folders 4, while
		/// Build(9) or Build(-1) gives Road1.
		/// </summary>
		public static Road Build(int roadType)
		{
			switch (roadType) 
			{
			case ROAD_1: return Road1 ();
			case DESERT_ROAD: return Desert();
			case CITY_ROAD: return City();
			case WINTER_ROAD: return Winter();
			case SPEEDWAY: return Speedway();
			case CONSTRUCTION_SITE: return ConstructionSite();
			case RAINBOW: return Rainbow();
			case JUNGLE: return Jungle();
			case CEMENTERY: return Cementery();
			default: return Road1 ();
			}
		}

		/// <summary>
		/// Default road: free, owned from the start, and the only road with three ball sprites, so
		/// its balls vary in look. Its list holds obs1 to obs3 three times each and three obs4
		/// variants once each. A uniform pick over the twelve slots would therefore give each of
		/// obs1 to obs3 a 1 in 4 chance and each obs4 variant 1 in 12.
		/// </summary>
		static Road Road1()
		{
			// Sets roadSprite through the field rather than the property. The setter only assigns,
			// so the result is the same.
			return new Road () { Name = "Road", Price = 0, 
				ObstacleList = new[] {
					Resources.Load<GameObject> ("Prefabs/Obstacles/1/obs1"),
					Resources.Load<GameObject> ("Prefabs/Obstacles/1/obs1"),
					Resources.Load<GameObject> ("Prefabs/Obstacles/1/obs1"),
					Resources.Load<GameObject> ("Prefabs/Obstacles/1/obs2"),
					Resources.Load<GameObject> ("Prefabs/Obstacles/1/obs2"),
					Resources.Load<GameObject> ("Prefabs/Obstacles/1/obs2"),
					Resources.Load<GameObject> ("Prefabs/Obstacles/1/obs3"),
					Resources.Load<GameObject> ("Prefabs/Obstacles/1/obs3"),
					Resources.Load<GameObject> ("Prefabs/Obstacles/1/obs3"),
					Resources.Load<GameObject> ("Prefabs/Obstacles/1/obs4_crashed"),
					Resources.Load<GameObject> ("Prefabs/Obstacles/1/obs4_taxi"),
					Resources.Load<GameObject> ("Prefabs/Obstacles/1/obs4_truck")
				},
				BallSprites = new[] {
					Resources.Load<Sprite>("Sprites/Roads/1/ball1"),
					Resources.Load<Sprite>("Sprites/Roads/1/ball2"),
					Resources.Load<Sprite>("Sprites/Roads/1/ball3")
				},
				roadSprite = Resources.Load<Sprite> ("Sprites/Roads/1/road1"),
				selectSprite = Resources.Load<Sprite> ("Sprites/Roads/1/icon1"),
				isBought = true
			};
		}

		/// <summary>
		/// Desert and every later builder list obs1 to obs4 three times each, giving each prefab a
		/// quarter of the twelve slots.
		/// </summary>
		static Road Desert()
		{
			// Name and Price are set through members inherited from Item; isBought stays false
			// from the constructor. Balls spin here, since IsBallRotating keeps its default.
			return new Road(){ Name = "Desert Road", Price = 300,
				ObstacleList = new[] {
					Resources.Load<GameObject>("Prefabs/Obstacles/2/obs1"),
					Resources.Load<GameObject>("Prefabs/Obstacles/2/obs1"),
					Resources.Load<GameObject>("Prefabs/Obstacles/2/obs1"),
					Resources.Load<GameObject>("Prefabs/Obstacles/2/obs2"),
					Resources.Load<GameObject>("Prefabs/Obstacles/2/obs2"),
					Resources.Load<GameObject>("Prefabs/Obstacles/2/obs2"),
					Resources.Load<GameObject>("Prefabs/Obstacles/2/obs3"),
					Resources.Load<GameObject>("Prefabs/Obstacles/2/obs3"),
					Resources.Load<GameObject>("Prefabs/Obstacles/2/obs3"),
					Resources.Load<GameObject>("Prefabs/Obstacles/2/obs4"),
					Resources.Load<GameObject>("Prefabs/Obstacles/2/obs4"),
					Resources.Load<GameObject>("Prefabs/Obstacles/2/obs4")
				},
				BallSprites = new[] {
					Resources.Load<Sprite>("Sprites/Roads/2/obs2_3")
				},
				RoadSprite = Resources.Load<Sprite> ("Sprites/Roads/2/road2"),
				SelectSprite = Resources.Load<Sprite>("Sprites/Roads/2/icon2")
			};
		}

		/// <summary>
		/// City turns ball rotation off. Ball.Init then mirrors each ball to face its direction of
		/// travel instead of spinning it.
		/// </summary>
		static Road City()
		{
			// Prices rise with the type code, from 0 for Road1 up to 6000 for Cementery.
			return new Road(){ Name = "City", Price = 500,
				RoadSprite = Resources.Load<Sprite> ("Sprites/Roads/3/road3"),
				ObstacleList = new[] {
					Resources.Load<GameObject>("Prefabs/Obstacles/3/obs1"),
					Resources.Load<GameObject>("Prefabs/Obstacles/3/obs1"),
					Resources.Load<GameObject>("Prefabs/Obstacles/3/obs1"),
					Resources.Load<GameObject>("Prefabs/Obstacles/3/obs2"),
					Resources.Load<GameObject>("Prefabs/Obstacles/3/obs2"),
					Resources.Load<GameObject>("Prefabs/Obstacles/3/obs2"),
					Resources.Load<GameObject>("Prefabs/Obstacles/3/obs3"),
					Resources.Load<GameObject>("Prefabs/Obstacles/3/obs3"),
					Resources.Load<GameObject>("Prefabs/Obstacles/3/obs3"),
					Resources.Load<GameObject>("Prefabs/Obstacles/3/obs4"),
					Resources.Load<GameObject>("Prefabs/Obstacles/3/obs4"),
					Resources.Load<GameObject>("Prefabs/Obstacles/3/obs4")
				},
				BallSprites = new[] {
					Resources.Load<Sprite>("Sprites/Roads/3/obs3_3")
				},
				IsBallRotating = false,
				SelectSprite = Resources.Load<Sprite>("Sprites/Roads/3/icon3")
			};
		}

		/// <summary>
		/// Winter keeps spinning balls, since IsBallRotating is left at its default.
		/// </summary>
		static Road Winter()
		{
			return new Road(){ Name = "Winter", Price = 800,
				RoadSprite = Resources.Load<Sprite> ("Sprites/Roads/4/road4"),
				ObstacleList = new[] {
					Resources.Load<GameObject>("Prefabs/Obstacles/4/obs1"),
					Resources.Load<GameObject>("Prefabs/Obstacles/4/obs1"),
					Resources.Load<GameObject>("Prefabs/Obstacles/4/obs1"),
					Resources.Load<GameObject>("Prefabs/Obstacles/4/obs2"),
					Resources.Load<GameObject>("Prefabs/Obstacles/4/obs2"),
					Resources.Load<GameObject>("Prefabs/Obstacles/4/obs2"),
					Resources.Load<GameObject>("Prefabs/Obstacles/4/obs3"),
					Resources.Load<GameObject>("Prefabs/Obstacles/4/obs3"),
					Resources.Load<GameObject>("Prefabs/Obstacles/4/obs3"),
					Resources.Load<GameObject>("Prefabs/Obstacles/4/obs4"),
					Resources.Load<GameObject>("Prefabs/Obstacles/4/obs4"),
					Resources.Load<GameObject>("Prefabs/Obstacles/4/obs4")
				},
				BallSprites = new[] {
					Resources.Load<Sprite>("Sprites/Roads/4/obs4_3")
				},
				SelectSprite = Resources.Load<Sprite>("Sprites/Roads/4/icon4")
			};
		}

		/// <summary>
		/// Speedway, like City and ConstructionSite, turns ball spinning off.
		/// </summary>
		static Road Speedway()
		{
			return new Road(){ Name = "Speedway", Price = 1000,
				RoadSprite = Resources.Load<Sprite> ("Sprites/Roads/5/road5"),
				ObstacleList = new[] {
					Resources.Load<GameObject>("Prefabs/Obstacles/5/obs1"),
					Resources.Load<GameObject>("Prefabs/Obstacles/5/obs1"),
					Resources.Load<GameObject>("Prefabs/Obstacles/5/obs1"),
					Resources.Load<GameObject>("Prefabs/Obstacles/5/obs2"),
					Resources.Load<GameObject>("Prefabs/Obstacles/5/obs2"),
					Resources.Load<GameObject>("Prefabs/Obstacles/5/obs2"),
					Resources.Load<GameObject>("Prefabs/Obstacles/5/obs3"),
					Resources.Load<GameObject>("Prefabs/Obstacles/5/obs3"),
					Resources.Load<GameObject>("Prefabs/Obstacles/5/obs3"),
					Resources.Load<GameObject>("Prefabs/Obstacles/5/obs4"),
					Resources.Load<GameObject>("Prefabs/Obstacles/5/obs4"),
					Resources.Load<GameObject>("Prefabs/Obstacles/5/obs4")
				},
				BallSprites = new[] {
					Resources.Load<Sprite>("Sprites/Roads/5/obs5_3")
				},
				IsBallRotating = false,
				SelectSprite = Resources.Load<Sprite>("Sprites/Roads/5/icon5")
			};
		}

		/// <summary>
		/// Code 5 loads every asset from folders named 6.
		/// </summary>
		static Road ConstructionSite()
		{
			return new Road(){ Name = "Construction site", Price = 1800,
				RoadSprite = Resources.Load<Sprite> ("Sprites/Roads/6/road6"),
				ObstacleList = new[] {
					Resources.Load<GameObject>("Prefabs/Obstacles/6/obs1"),
					Resources.Load<GameObject>("Prefabs/Obstacles/6/obs1"),
					Resources.Load<GameObject>("Prefabs/Obstacles/6/obs1"),
					Resources.Load<GameObject>("Prefabs/Obstacles/6/obs2"),
					Resources.Load<GameObject>("Prefabs/Obstacles/6/obs2"),
					Resources.Load<GameObject>("Prefabs/Obstacles/6/obs2"),
					Resources.Load<GameObject>("Prefabs/Obstacles/6/obs3"),
					Resources.Load<GameObject>("Prefabs/Obstacles/6/obs3"),
					Resources.Load<GameObject>("Prefabs/Obstacles/6/obs3"),
					Resources.Load<GameObject>("Prefabs/Obstacles/6/obs4"),
					Resources.Load<GameObject>("Prefabs/Obstacles/6/obs4"),
					Resources.Load<GameObject>("Prefabs/Obstacles/6/obs4")
				},
				BallSprites = new[] {
					Resources.Load<Sprite>("Sprites/Roads/6/obs6_3")
				},
				IsBallRotating = false,
				SelectSprite = Resources.Load<Sprite>("Sprites/Roads/6/icon6")
			};
		}

		/// <summary>
		/// Rainbow balls spin; its single ball sprite comes from Sprites/Roads/7.
		/// </summary>
		static Road Rainbow()
		{
			return new Road(){ Name = "Rainbow road", Price = 3000,
				RoadSprite = Resources.Load<Sprite> ("Sprites/Roads/7/road7"),
				ObstacleList = new[] {
					Resources.Load<GameObject>("Prefabs/Obstacles/7/obs1"),
					Resources.Load<GameObject>("Prefabs/Obstacles/7/obs1"),
					Resources.Load<GameObject>("Prefabs/Obstacles/7/obs1"),
					Resources.Load<GameObject>("Prefabs/Obstacles/7/obs2"),
					Resources.Load<GameObject>("Prefabs/Obstacles/7/obs2"),
					Resources.Load<GameObject>("Prefabs/Obstacles/7/obs2"),
					Resources.Load<GameObject>("Prefabs/Obstacles/7/obs3"),
					Resources.Load<GameObject>("Prefabs/Obstacles/7/obs3"),
					Resources.Load<GameObject>("Prefabs/Obstacles/7/obs3"),
					Resources.Load<GameObject>("Prefabs/Obstacles/7/obs4"),
					Resources.Load<GameObject>("Prefabs/Obstacles/7/obs4"),
					Resources.Load<GameObject>("Prefabs/Obstacles/7/obs4")
				},
				BallSprites = new[] {
					Resources.Load<Sprite>("Sprites/Roads/7/obs7_3")
				},
				SelectSprite = Resources.Load<Sprite>("Sprites/Roads/7/icon7")
			};
		}

		/// <summary>
		/// Apart from paths, name and price, Jungle is built the same way as Winter.
		/// </summary>
		static Road Jungle()
		{
			return new Road(){ Name = "Jungle", Price = 4500,
				RoadSprite = Resources.Load<Sprite> ("Sprites/Roads/8/road8"),
				ObstacleList = new[] {
					Resources.Load<GameObject>("Prefabs/Obstacles/8/obs1"),
					Resources.Load<GameObject>("Prefabs/Obstacles/8/obs1"),
					Resources.Load<GameObject>("Prefabs/Obstacles/8/obs1"),
					Resources.Load<GameObject>("Prefabs/Obstacles/8/obs2"),
					Resources.Load<GameObject>("Prefabs/Obstacles/8/obs2"),
					Resources.Load<GameObject>("Prefabs/Obstacles/8/obs2"),
					Resources.Load<GameObject>("Prefabs/Obstacles/8/obs3"),
					Resources.Load<GameObject>("Prefabs/Obstacles/8/obs3"),
					Resources.Load<GameObject>("Prefabs/Obstacles/8/obs3"),
					Resources.Load<GameObject>("Prefabs/Obstacles/8/obs4"),
					Resources.Load<GameObject>("Prefabs/Obstacles/8/obs4"),
					Resources.Load<GameObject>("Prefabs/Obstacles/8/obs4")
				},
				BallSprites = new[] {
					Resources.Load<Sprite>("Sprites/Roads/8/obs8_3")
				},
				SelectSprite = Resources.Load<Sprite>("Sprites/Roads/8/icon8")
			};
		}

		/// <summary>
		/// Highest valid code, 8, and the highest price, 6000.
		/// </summary>
		static Road Cementery()
		{
			return new Road(){ Name = "Cementery", Price = 6000,
				RoadSprite = Resources.Load<Sprite> ("Sprites/Roads/9/road9"),
				ObstacleList = new[] {
					Resources.Load<GameObject>("Prefabs/Obstacles/9/obs1"),
					Resources.Load<GameObject>("Prefabs/Obstacles/9/obs1"),
					Resources.Load<GameObject>("Prefabs/Obstacles/9/obs1"),
					Resources.Load<GameObject>("Prefabs/Obstacles/9/obs2"),
					Resources.Load<GameObject>("Prefabs/Obstacles/9/obs2"),
					Resources.Load<GameObject>("Prefabs/Obstacles/9/obs2"),
					Resources.Load<GameObject>("Prefabs/Obstacles/9/obs3"),
					Resources.Load<GameObject>("Prefabs/Obstacles/9/obs3"),
					Resources.Load<GameObject>("Prefabs/Obstacles/9/obs3"),
					Resources.Load<GameObject>("Prefabs/Obstacles/9/obs4"),
					Resources.Load<GameObject>("Prefabs/Obstacles/9/obs4"),
					Resources.Load<GameObject>("Prefabs/Obstacles/9/obs4")
				},
				BallSprites = new[] {
					Resources.Load<Sprite>("Sprites/Roads/9/obs9_3")
				},	
				SelectSprite = Resources.Load<Sprite>("Sprites/Roads/9/icon9")
			};
		}
	}
}

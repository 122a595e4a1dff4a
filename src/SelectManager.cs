/*
 * Drives the car and road selection screen: it highlights the chosen box, saves the chosen car or
 * road, and handles buying with cash points. Awake caches the manager singletons and player data
 * and shows the coin count. Start collects the selectable boxes and scrolls both panels to the
 * saved choices. Every select or buy reloads player data, changes it and saves it. OnItemBuy
 * refreshes every box and the coin text after a purchase, including store purchases that
 * IAPManager reports.
 */
using UnityEngine;
using UnityEngine.UI;
using static SocialManager;

public class SelectManager : MonoBehaviour
{

	private static SelectManager instance = null;

	public static SelectManager Instance {
		get
		{
			return instance;
		}
	}

	// GameObject references
	public GameObject roadPopup;
	/// <summary>
	/// Road and car panels are scrolled horizontally, and their children hold the RoadSelect and
	/// CarSelect boxes.
	/// </summary>
	public GameObject carPopup;
	public GameObject roadPanel;
	public GameObject carPanel;

	// Text references
	[SerializeField] private Text coinsText;

	// Class refereces
	private RoadSelect[] roadChildren;
	private CarSelect[] carChildren;
	private RoadManager roadManager;
	private CarManager carManager;
	private GameStateManager gameStateManager;
	private AchievementsManager achievementsManager;

	// Transform references
	private RectTransform selectedRoadTransform;
	private RectTransform selectedCarTransform;

	// Other references
	private PlayerData playerData;
	/// <summary>
	/// Scale applied to the selected box, so it stands out at 110% width and height.
	/// </summary>
	private Vector3 selectedBoxSize = new Vector3(1.1f, 1.1f, 1.0f);


	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		else if (instance != this)
		{
			// Only this component is destroyed, and the rest of Awake still runs on the duplicate.
			Destroy(this);
		}

		roadManager = RoadManager.Instance;
		carManager = CarManager.Instance;
		gameStateManager = GameStateManager.Instance;
		achievementsManager = AchievementsManager.Instance;
		playerData = gameStateManager.LoadPlayerData(false);

		// The displayed value is the GameStateManager balance at load time, updated again by
		// OnItemBuy.
		coinsText.text = gameStateManager.CashPoints.ToString();
	}

	void Start()
	{
		roadChildren = roadPanel.GetComponentsInChildren<RoadSelect>();
		carChildren = carPanel.GetComponentsInChildren<CarSelect>();

		// Scrolls the panels to the selected car and road
		float carX = carPanel.GetComponentInChildren<RectTransform>().rect.width / 2;
		// Unity searches the panel's own object first, so this is the panel's own width. The
		// offset is half that width minus 350 per item minus 150; for example, a width of 1000
		// with selectedCarType 2 gives 500 - 700 - 150 = -350.
		float roadX = roadPanel.GetComponentInChildren<RectTransform>().rect.width / 2;
		carPanel.GetComponent<RectTransform>().localPosition = new Vector2(carX - playerData.selectedCarType * 350 - 150.0f,
			carPanel.GetComponent<RectTransform>().localPosition.y);
		roadPanel.GetComponent<RectTransform>().localPosition = new Vector2(roadX - playerData.selectedRoadType * 350 - 150.0f,
			roadPanel.GetComponent<RectTransform>().localPosition.y);
	}

	/// <summary>
	/// Each box recomputes its own state, such as bought or affordable, from current data, then the
	/// coin label is rewritten.
	/// </summary>
	public void OnItemBuy()
	{
		foreach (RoadSelect child in roadChildren)
			child.SetBoxState();

		foreach (CarSelect child in carChildren)
			child.SetBoxState();

		coinsText.text = gameStateManager.CashPoints.ToString();
	}

	public void SelectRoad(int roadType, GameObject roadBox)
	{
		roadManager.SelectRoad(roadType);

		// Resets the previously highlighted box to normal scale and clears its flag before the new
		// box is marked.
		if (selectedRoadTransform != null)
		{
			selectedRoadTransform.localScale = Vector3.one;
			selectedRoadTransform.gameObject.GetComponent<RoadSelect>().IsSelected = false;
		}

		selectedRoadTransform = roadBox.GetComponent<RectTransform>();
		selectedRoadTransform.localScale = selectedBoxSize;
		selectedRoadTransform.gameObject.GetComponent<RoadSelect>().IsSelected = true;

		// Player data is fetched again, so the road choice is recorded on the current data before
		// saving.
		playerData = gameStateManager.LoadPlayerData(false);
		playerData.SaveRoad(roadType);
		gameStateManager.SavePlayerData();
	}

	public void BuyRoad(int roadType)
	{
		Road road = roadManager.GetRoadInfo(roadType);
		road.IsBought = true;
		// The price is deducted from the persisted cash balance through GameStateManager.
		gameStateManager.CashPoints -= road.Price;

		playerData = gameStateManager.LoadPlayerData(false);
		playerData.SaveBoughtRoad(roadType);
		gameStateManager.SavePlayerData();

		// Runs after saving, so the boxes and coin label show the new ownership and balance.
		OnItemBuy();
		// Achievement checks run after the purchase is recorded, so they can count the new road.
		achievementsManager.FirstRoad(); // ACHIEVEMENT
		achievementsManager.AllRoads(); // ACHIEVEMENT
        achievementsManager.UnlockAll(); // ACHIEVEMENT
	}

	public void SelectCar(int carType, GameObject carBox)
	{
		carManager.SelectCar(carType);

		if (selectedCarTransform != null)
		{
			selectedCarTransform.localScale = Vector3.one;
			selectedCarTransform.gameObject.GetComponent<CarSelect>().IsSelected = false;
		}

		// Mirrors SelectRoad: the new car box is scaled up, flagged, and then saved as the
		// player's choice.
		selectedCarTransform = carBox.GetComponent<RectTransform>();
		selectedCarTransform.localScale = selectedBoxSize;
		selectedCarTransform.gameObject.GetComponent<CarSelect>().IsSelected = true;

		playerData = gameStateManager.LoadPlayerData(false);
		playerData.SaveCar(carType);
		gameStateManager.SavePlayerData();
	}

	public void BuyCar(int carType)
	{
		Car car = carManager.GetCarInfo(carType);
		car.IsBought = true;
		gameStateManager.CashPoints -= car.Price;

		playerData = gameStateManager.LoadPlayerData(false);
		playerData.SaveBoughtCar(carType);
		gameStateManager.SavePlayerData();

		// Runs after saving, so the boxes and coin label show the new car and the reduced balance.
		OnItemBuy();
		achievementsManager.FirstCar(); // ACHIEVEMENT
		achievementsManager.AllCars(); // ACHIEVEMENT
		achievementsManager.UnlockAll(); // ACHIEVEMENT
	}
}

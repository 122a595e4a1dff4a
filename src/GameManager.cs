/*
 * Runs one round of the game: at scene start it spawns the selected car's prefab at a fixed
 * position, resets the score, carries over points saved before a reload and adds one point per
 * second in a coroutine. Time.timeScale is the shared pause state: zero stops play for pause and
 * game over, and ContinueGame saves the score before reloading the scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

  /// <summary>
  /// Kept by the first instance; later copies destroy only their own component, not their
  /// GameObject.
  /// </summary>
  private static GameManager instance = null;

  private int points;
  public Text pointsTextField;
  public GameOverPopup gameOverPopup;

  private const float DEF_RIDE_SPEED = 7.3f;
  private float rideSpeed = DEF_RIDE_SPEED;

  private ObstacleManager obstacleManager;
  public GameObject panelPause, btnPause;
  public GameObject mainCamera;

  Vector2 carPosition = new Vector2(0, -5.6f);

  [SerializeField]
  private Slider slider;
  private bool gameOver;

  public static GameManager Instance {
    get { return instance; }
  }

  public int Points {
    get { return points; }
  }

  public float RideSpeed {
    get { return rideSpeed; }
  }

  void Awake() {
    // singleton
    if (instance == null) {
      instance = this;
    } else if (instance != this) {
      Destroy(this);
    }
  }

  void Start() {
    obstacleManager = ObstacleManager.Instance;

    // instantiates current selected car
    InstantiateCar();

    StartGame();
  }

  void Update() {

  }

  // auto add points (1 point each second)
  IEnumerator AutoAddPoints() {
    while (true) {
      // WaitForSeconds uses scaled time, so no points accrue while timeScale is zero.
      yield return new WaitForSeconds(1);
      AddPoints();
    }
  }

  public void AddPoints(int amount = 1) {
    obstacleManager.CheckNewObstacles(amount);

    points += amount;
    pointsTextField.text = string.Empty + points;
  }

  public void GameOver() {
    StopAllCoroutines();
    Time.timeScale = 0;

    btnPause.SetActive(false);
    slider.interactable = false;

    gameOver = true;
    gameOverPopup.Show(points);
  }

  void InstantiateCar() {
    Instantiate(
      GameStateManager.Instance.SelectedCar.Prefab,
      carPosition,
      Quaternion.identity);
  }

  // to pause the game
  public void PauseGame() {
    SoundManager soundManager = SoundManager.Instance;

    if (gameOver == false) {
      // Zero timeScale means paused, so this toggles; the gameOver check stops a resume after
      // GameOver.
      if (Time.timeScale == 0) {
        // resume the game
        Time.timeScale = 1;
        panelPause.SetActive(false);
        soundManager.Enable();
      } else {
        // pause the game
        Time.timeScale = 0;
        panelPause.SetActive(true);
        soundManager.Disable();
      }
    }
  }

  private void StartGame() {
    points = 0;

    // For example, 40 saved points start the round at 40, passing 40 to the obstacle manager at
    // once.
    AddPoints(GameStateManager.Instance.TempPoints);

    pointsTextField.text = string.Empty + points;

    StartCoroutine(AutoAddPoints());

    Time.timeScale = 1;

    gameOverPopup.adsButton.interactable = true;

    btnPause.SetActive(true);
    slider.interactable = true;
  }

  // to continue the game
  public void ContinueGame() {
    Time.timeScale = 1;

    GameStateManager.Instance.TempPoints = points;

    ScenesManager.Instance.ReloadScene();
  }

  // if the user is focused on another screen
  void OnApplicationPause(bool pauseStatus) {
    // Only while running, because PauseGame on a paused game would resume it.
    if (pauseStatus && Time.timeScale != 0) {
      PauseGame();
    }
  }
}

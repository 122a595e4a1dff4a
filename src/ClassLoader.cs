/*
 * Loading screen. It starts loading scene 1 in the background and creates the managers one per
 * frame. It waits up to 3 seconds for social sign-in, and fills a progress slider whose arrival at
 * 1 lets the loaded scene activate.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class ClassLoader : MonoBehaviour
{
    private static ClassLoader instance = null;

    public Slider slider;

    AsyncOperation ao;

    SocialManager socialManager;

    int initElems = 7;

    public static ClassLoader Instance//Property
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            // Only this component is destroyed, not its GameObject.
            Destroy(this);
        }
    }

    void Start()
    {
        ao = SceneManager.LoadSceneAsync(1);
        StartCoroutine(Init());
    }

    private IEnumerator Init()
    {
        // Activation is held back, so the next scene appears only when IncrementSlider reaches 1.
        ao.allowSceneActivation = false;

        // One manager is set up per frame, and each step adds one slider increment.
        for (int i = 0; i < 6; i++)
        {
            InitClass(i);
            yield return null;
        }

        float startTime = Time.realtimeSinceStartup;

        // Waits for sign-in, but for no more than 3 seconds of real time.
        while (!socialManager.IsAuthenticated)
        {
            if ((Time.realtimeSinceStartup - startTime) < 3)
            {
                yield return null;
                continue;
            }
            break;
        }

        IncrementSlider();

        // Without sign-in, the bar finishes at once. With sign-in, it waits another 3 seconds
        // before the last step.
        if (!socialManager.IsAuthenticated)
        {
            IncrementSlider();
        }
        else
        {
            startTime = Time.realtimeSinceStartup;
            while ((Time.realtimeSinceStartup - startTime) < 3)
            {
                yield return null;
            }
            IncrementSlider();
        }
        yield return ao;
    }

    private void IncrementSlider()
    {
        // Each step adds 1/8 = 0.125. Six init steps give 0.75, and the two later steps reach
        // exactly 1.0.
        slider.value += (1 / ((float)initElems + 1));
        if (slider.value >= 1)
        {
            // Reaching 1 early, for example through OnCloudLoadGame, also releases the scene.
            ao.allowSceneActivation = true;
        }
    }

    private void InitClass(int count)
    {
        if (count == 0)
        {
            InitGSManager();
        }
        if (count == 1)
        {
            gameObject.AddComponent<IAPManager>();
        }
        if (count == 2)
        {
            socialManager = gameObject.AddComponent<SocialManager>();
        }
        if (count == 3)
        {
            InitRoadManager();
        }
        if (count == 4)
        {
            InitCarManager();
        }
        if (count == 5)
        {
            InitSelectManager();
        }

        IncrementSlider();
    }

    /// <summary>
    /// Reading Instance forces the lazy singleton to be built during loading.
    /// </summary>
    private void InitCarManager()
    {
        CarManager manager = CarManager.Instance;
    }

    private void InitRoadManager()
    {
        RoadManager manager = RoadManager.Instance;
    }

    private void InitGSManager()
    {
        GameStateManager manager = GameStateManager.Instance;
    }

    private void InitSelectManager()
    {
        SelectManager manager = SelectManager.Instance;
    }

    /// <summary>
    /// A cloud load adds one more increment, which can finish the bar sooner.
    /// </summary>
    public void OnCloudLoadGame()
    {
        IncrementSlider();
    }
}

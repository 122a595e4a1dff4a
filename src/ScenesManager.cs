/*
 * Loads the start, choose and game scenes by build index after playing a transition animation, and
 * keeps a single static instance. Each load goes through WaitForAnim, so the scene changes only
 * after the animation's reported duration has passed. Enabling or disabling this component while
 * the game scene is active switches the music to the gameplay or menu clip.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class ScenesManager : MonoBehaviour
{

    private static ScenesManager instance = null;

    public static ScenesManager Instance
    {
        get { return instance; }
    }

    private const int START_SCENE = 1;
    private const int CHOOSE_SCENE = 2;
    private const int GAME_SCENE = 3;

    /// <summary>
    /// A duplicate destroys only this component, not its GameObject.
    /// </summary>
    void Awake()
    {
        //Check if instance already exists
        if (instance == null)

            //if not, set instance to this
            instance = this;

        //If instance already exists and it's not this:
        else if (instance != this)

            //Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of a ScenesManager.
            Destroy(this);
    }

    IEnumerator WaitForAnim(System.Action loadScene)
    {
        // Needs a GameObject named "Manager" with a SceneAnimation component in the current scene.
        // StartAnimation returns the wait time in seconds.
        float animTime = GameObject.Find("Manager").GetComponent<SceneAnimation>().StartAnimation(1);
        // Realtime waiting still finishes when Time.timeScale is zero, such as while the game is
        // paused.
        yield return new WaitForSecondsRealtime(animTime);
        loadScene();
    }

    void OnEnable()
    {
        // SoundManager may not exist yet, so it is checked for null before the clip is set.
        if (SceneManager.GetActiveScene().buildIndex == GAME_SCENE && SoundManager.Instance != null)
        {
            SoundManager.Instance.SetClip(SoundManager.Clip.Gameplay);
        }
    }

    void OnDisable()
    {
        if (SceneManager.GetActiveScene().buildIndex == GAME_SCENE && SoundManager.Instance != null)
        {
            SoundManager.Instance.SetClip(SoundManager.Clip.Menu);
        }
    }

    public void LoadStartScene()
    {
        StartCoroutine(WaitForAnim(() => SceneManager.LoadScene(START_SCENE)));
    }

    public void LoadChooseScene()
    {
        StartCoroutine(WaitForAnim(() => SceneManager.LoadScene(CHOOSE_SCENE)));
    }

    public void StartGame()
    {
        StartCoroutine(WaitForAnim(() => SceneManager.LoadScene(GAME_SCENE)));
    }

    public void LoadPreviousScene()
    {
        // Goes one build index back; from the game scene (3) this loads the choose scene (2).
        StartCoroutine(WaitForAnim(() => SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1)));
    }

    public void ReloadScene()
    {
        // Reloading by name restarts the current scene from its initial state.
        StartCoroutine(WaitForAnim(() => SceneManager.LoadScene(SceneManager.GetActiveScene().name)));
    }

}

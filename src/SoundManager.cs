using UnityEngine;

/// <summary>
/// Plays the menu or the gameplay music, looped, on an AudioSource of its own, and turns all of
/// the game's sound on and off. The first instance keeps itself across scene loads; later copies
/// remove their whole GameObject.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public enum Clip { Menu, Gameplay }

    private static SoundManager instance;

    [SerializeField]
    private AudioClip menuClip;

    [SerializeField]
    private AudioClip gameplayClip;

    private AudioSource audioSource;

    public static SoundManager Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// Read from the listener's volume, so music and effects are on or off together.
    /// </summary>
    public bool IsEnabled
    {
        get
        {
            return AudioListener.volume > 0;
        }
    }

    private void Awake()
    {
        if (instance == null)
            instance = this;
        else if (instance != this)
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.loop = true;
        SetClip(Clip.Menu);
    }

    public void Enable()
    {
        AudioListener.volume = 1;
    }

    public void Disable()
    {
        AudioListener.volume = 0;
    }

    public void SetClip(Clip clip)
    {
        audioSource.clip = clip == Clip.Menu ? menuClip : gameplayClip;
        audioSource.Play();
    }
}

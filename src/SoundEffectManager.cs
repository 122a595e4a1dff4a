/*
 * Scene singleton that owns one AudioSource, added in Awake with play-on-awake off. It plays each
 * configured clip through PlayOneShot at full volume, so overlapping effects do not cut each other
 * off.
 */
using UnityEngine;

public class SoundEffectManager : MonoBehaviour {

    private static SoundEffectManager instance;

    [SerializeField]
    private AudioClip click;

    [SerializeField]
    private AudioClip buy;

    [SerializeField]
    private AudioClip gameover;

    [SerializeField]
    private AudioClip coin;

    private AudioSource audioSourceEffect;

    private void Awake()
    {
        if (instance == null)
            instance = this;
        else if (instance != this)
            Destroy(this);

        if(audioSourceEffect == null)
        {
            audioSourceEffect = gameObject.AddComponent<AudioSource>();
            audioSourceEffect.playOnAwake = false;
        }

    }

    /// <summary>
    /// Null until an Awake here has run, so callers in other objects' Awake methods may see null.
    /// </summary>
    public static SoundEffectManager Instance
    {
        get
        {
            return instance;
        }
    }

    private void Start()
    {

    }

    public void ClickSound()
    {
        audioSourceEffect.PlayOneShot(click, 1f);
    }

    public void BuySound()
    {
        audioSourceEffect.PlayOneShot(buy, 1f);
    }

    public void GameOverSound()
    {
        audioSourceEffect.PlayOneShot(gameover, 1f);
    }

    public void CoinSound()
    {
        audioSourceEffect.PlayOneShot(coin, 1f);
    }

    /// <summary>
    /// Plays a clip the caller supplies rather than one set here; Collectable uses it for its
    /// pickup sound.
    /// </summary>
    public void PlaySingeClip(AudioClip clip)
    {
        audioSourceEffect.PlayOneShot(clip, 1f);
    }

}

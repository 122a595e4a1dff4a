/*
 * Adds an AudioSource for the car clip at 0.75 volume and replays it every timeInterval seconds
 * for as long as the object is active.
 */
using UnityEngine;
using System.Collections;

public class CarSound : MonoBehaviour {

    [SerializeField]
    private AudioClip carClip;

    public float timeInterval;

    AudioSource audioSource;

	void Start () {

        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.clip = carClip;
        audioSource.volume = 0.75f;
        StartCoroutine(SoundEffect());
	}

    IEnumerator SoundEffect()
    {
        while (true)
        {
            // Each play restarts the clip, so an interval shorter than the clip cuts it off.
            yield return new WaitForSeconds(timeInterval);
            gameObject.GetComponent<AudioSource>().Play();
        }
    }
}

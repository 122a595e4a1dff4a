/*
 * Waits for the end of a frame and a fixed update, then adds a ClassLoader component and hands it
 * the loading slider.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoaderManager : MonoBehaviour {

	[SerializeField] private Slider slider;

	void Start ()
	{
		StartCoroutine (InitLoader ());
	}

	IEnumerator InitLoader() {

		yield return new WaitForEndOfFrame();

		yield return new WaitForFixedUpdate();

		ClassLoader cl = gameObject.AddComponent<ClassLoader>();

		cl.slider = slider;

	}
	
}

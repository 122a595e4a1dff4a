/*
 * Scales the slider handle with the slider's distance from zero, so it grows as the player steers
 * harder either way.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderScript : MonoBehaviour {

    public GameObject HandleSprite;
    private Slider slider;
	
    void Start () {

        slider = gameObject.GetComponent<Slider>();
	}

    void Update()
    {
        // The scale is |value| + 1.2. A value of -0.5 gives 1.7, and a centred slider gives 1.2.
        HandleSprite.GetComponent<RectTransform>().localScale = new Vector3(Mathf.Abs(slider.value)+1.2f, Mathf.Abs(slider.value) + 1.2f, 1);
    }

}

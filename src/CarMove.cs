/*
 * Drives the player's car. Horizontal motion follows a pointer that eases toward the slider value,
 * and the car's tilt follows the slider directly. Touching an obstacle ends the game.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class CarMove : MonoBehaviour
{
    Slider slider;
    private float sliderPointer;
    private GameManager gameManager;

    private float speed = 6.5f;
    private float rotate = -25f;

    private readonly float rideModifier = 0.033f;
    private readonly float sliderPointerStep = 0.1f;

    void Start()
    {
        slider = GameObject.Find("Slider").GetComponent<Slider>();
        gameManager = GameManager.Instance;
        sliderPointer = slider.value;
        StartCoroutine(AdjustSliderPointer());
    }

    void Update()
    {   
        // Movement uses the eased pointer rather than the raw slider value, so steering changes
        // build up over a few steps.
        transform.Translate(new Vector2(sliderPointer, 0) * Time.deltaTime * speed, Space.World);
        // The tilt tracks the slider with no easing. A value of 1 gives -25 degrees.
        transform.eulerAngles = new Vector3(0, 0, slider.value * rotate);

    }

    /// <summary>
    /// Only objects tagged ObstacleTrigger end the game.
    /// </summary>
    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "ObstacleTrigger")
        {
            gameManager.GameOver();
        }
    }
    /// <summary>
    /// Every 0.033 s the pointer moves 0.1 toward the slider and snaps to it once within 0.15. For
    /// a slider at 0.5, the pointer goes 0.1, 0.2, 0.3, 0.4, then snaps to 0.5.
    /// </summary>
    IEnumerator AdjustSliderPointer()
    {
        while (true)
        {
            yield return new WaitForSeconds(rideModifier);
            if (sliderPointer < slider.value)
            {
                sliderPointer += sliderPointerStep;
            }
            else if (sliderPointer > slider.value)
            {
                sliderPointer -= sliderPointerStep;
            }
            if (Mathf.Abs(sliderPointer - slider.value) < 0.15f)
            {
                sliderPointer = slider.value;
            }
        }
    }

    /// <summary>
    /// Both values are zeroed together so the car does not drift back toward an old pointer.
    /// </summary>
    public void ResetSlider()
    {
        slider.value = 0;
        sliderPointer = 0;
    }
}

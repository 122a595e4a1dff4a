/*
 * Slides the camera sideways each physics step at a speed set by the slider value, keeping its x
 * position within -0.3 to 0.3.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraMove : MonoBehaviour
{   
    public Slider slider;

    private void FixedUpdate()
    {
        transform.Translate(Vector2.right * slider.value * Time.deltaTime);
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, -0.3f, 0.3f), transform.position.y,transform.position.z);
    }
}

/*
 * Each frame, slides the object down at the shared ride speed.
 */
using UnityEngine;

public class Move : MonoBehaviour {
    private void Update()
    {
        transform.Translate(Vector2.down * Time.deltaTime * GameManager.Instance.RideSpeed, Space.World);
    }
}

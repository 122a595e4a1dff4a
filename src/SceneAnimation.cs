/*
 * Draws a full-screen texture whose alpha fades each GUI pass. It fades in automatically on every
 * scene load, and StartAnimation can reverse the direction and report how long the fade takes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneAnimation : MonoBehaviour {

     public Texture2D fadeTexture;
     public float animationSpeed = 0.5f;

     private int drawDepth = -1000;
     private int fadeDir = -1;
     private float alpha = 1f;

     void OnGUI() {
         // Unscaled time keeps the fade running while the game is paused with time scale 0.
         alpha += fadeDir * animationSpeed * Time.unscaledDeltaTime;
         // Alpha is clamped between 0 and 1 so the fade stops at fully clear or fully covered.
         alpha = Mathf.Clamp01(alpha);
         GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
         // A depth of -1000 draws the texture above other GUI layers.
         GUI.depth = drawDepth;
         GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeTexture);
     }

     public float StartAnimation(int direction) {
         fadeDir = direction;
         // Returns the fade duration. At speed 0.5 that is 1/0.5 = 2 seconds.
         return(1f / animationSpeed);
     }

     void OnEnable() {
         SceneManager.sceneLoaded += OnSceneLoaded;
     }

     void OnDisable() {
         SceneManager.sceneLoaded -= OnSceneLoaded;
     }

     /// <summary>
     /// Each new scene starts covered and fades the overlay out.
     /// </summary>
     void OnSceneLoaded(Scene scene, LoadSceneMode mode) {
         StartAnimation(-1);
     }
}

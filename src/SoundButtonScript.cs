/*
 * Toggle button for game sound. It shows a white start sprite when SoundManager is on and a grey
 * stop sprite when it is off, and it flips both the manager state and the icon when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundButtonScript : MonoBehaviour {

    [SerializeField]
    private Sprite soundStartSprite;
    [SerializeField]
    private Sprite soundStopSprite;

    private SoundManager manager;

    /// <summary>
    /// The icon matches the manager's saved state when the button first appears.
    /// </summary>
    void Start () {

        manager = SoundManager.Instance;
        if(manager.IsEnabled)
        {
            Enable();
            return;
        }
        Disable();
     }

     /// <summary>
     /// The manager state and the icon change together so they cannot drift apart.
     /// </summary>
     public void ChangeSoundStatus()
     {
         if(manager.IsEnabled)
         {
             manager.Disable();
             Disable();
             return;
         }
         manager.Enable();
         Enable();
     }

     private void Enable()
     {
         this.GetComponent<Image>().sprite = soundStartSprite;
         this.GetComponent<Image>().color = Color.white;
     }

     private void Disable()
     {
         // Grey tint, together with the stop sprite, marks sound as off.
         this.GetComponent<Image>().sprite = soundStopSprite;
         this.GetComponent<Image>().color = Color.grey;
     }
}

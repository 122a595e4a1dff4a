/*
 * Base class for popups. Show activates the popup's GameObject.
 */
using UnityEngine;

public abstract class Popup : MonoBehaviour
{
    
    protected Popup()
    {
    }

    public virtual void Show() {
        gameObject.SetActive(true);
    }
}

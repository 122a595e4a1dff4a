/*
 * Shows the popup telling the player they cannot afford an item, using only the base Popup
 * behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class CantBuyPopup : Popup {
    public CantBuyPopup()
    {
    }
}

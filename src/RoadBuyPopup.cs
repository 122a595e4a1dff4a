/*
 * Asks the player to confirm buying a road. It then passes the purchase to SelectManager and
 * unlocks the road's card.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoadBuyPopup : Popup
{
    public Text text;
    RoadSelect roadSelect;

    public RoadBuyPopup()
    {
    }

    public void Show(RoadSelect roadSelect)
    {
        base.Show();
        this.roadSelect = roadSelect;
        text.text = "Buy " + roadSelect.Road.Name + "?";
    }

    public void BuyRoad()
    {
        SelectManager.Instance.BuyRoad(roadSelect.roadType);
        // Once bought, the card's main button becomes clickable so the road can be selected.
        roadSelect.EnableMainButton();
    }
}

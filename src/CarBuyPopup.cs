/*
 * Asks the player to confirm buying a car. It then passes the purchase to SelectManager and
 * unlocks the car's card.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarBuyPopup : Popup
{
    public Text text;
    CarSelect carSelect;

    public CarBuyPopup()
    {
    }

    public void Show(CarSelect carSelect)
    {
        base.Show();
        this.carSelect = carSelect;
        text.text = "Buy " + carSelect.Car.Name + "?";
    }

    public void BuyCar()
    {
        SelectManager.Instance.BuyCar(carSelect.carType);
        // Once bought, the card's main button becomes clickable so the car can be selected.
        carSelect.EnableMainButton();
    }
}

/*
 * Shop popup. It opens and closes itself and sends each box button to the matching IAPManager
 * purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopPopup : Popup
{
    public ShopPopup()
    {
    }

    /// <summary>
    /// This does the same as the base Show.
    /// </summary>
    public override void Show()
    {
        gameObject.SetActive(true);
    }

    public void CloseShop()
    {
        gameObject.SetActive(false);
    }

    public void SilverBox()
    {
        // All four buttons rely on IAPManager.Instance, which ClassLoader adds during loading.
        IAPManager.Instance.BuySilverBox();
    }

    public void GoldenBox()
    {
        IAPManager.Instance.BuyGoldenBox();
    }

    public void TurboBox()
    {
        IAPManager.Instance.BuyTurboBox();
    }

    public void NitroBox()
    {
        IAPManager.Instance.BuyNitroBox();
    }
}

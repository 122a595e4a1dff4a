/*
 * One car card in the selection menu. It looks up its Car by carType, shows a frame and buy button
 * based on ownership and cash, and routes clicks to selection or to the buy and can't-buy popups.
 */
using UnityEngine;

public class CarSelect : ItemSelect
{
    private CarManager carManager;

    public CarBuyPopup carBuyPopup;
    public int carType;

    private Car car;

    public Car Car { get {return car; }}

    /// <summary>
    /// The car is fetched before base.Start because base.Start calls ManageCard, which reads car.
    /// </summary>
    protected override void Start()
    {
        carManager = CarManager.Instance;
        car = carManager.GetCarInfo(carType);

        base.Start();

        buyButton.onClick.AddListener(() => { BuyButtonClick(); });
        mainImage.overrideSprite = car.SelectSprite;
        // Reference comparison works because CarManager hands out the same Car instance for each
        // type.
        isSelected = car == carManager.GetSelectedCar();

        // The selected card registers itself with SelectManager when the menu opens.
        if (isSelected)
        {
            selectManager.SelectCar(carType, gameObject);
        }
        if (car.IsBought)
        {
            EnableMainButton();
        }
    }
    protected override void ManageCard()
    {
        SetBoxState();
        priceText.text = car.Price.ToString();
    }
    
    /// <summary>
    /// Frames: green means owned and the buy button is hidden, gold means affordable, grey means
    /// too expensive.
    /// </summary>
    public override void SetBoxState()
    {
        if (car.IsBought)
        {
            cardFrame.overrideSprite = FRAME_GREEN;
            buyButton.gameObject.SetActive(false);
        }
        else
        {
            bool canBuy = gameStateManager.CashPoints >= car.Price;
            cardFrame.overrideSprite = canBuy ? FRAME_GOLD : FRAME_GREY;
            SetBuyButton(canBuy);
        }
    }

    protected override void MainButtonClick()
    {
        if (!isSelected)
        {
            SelectManager.Instance.SelectCar(carType, gameObject);//從0開始數示範車
        }
    }

    /// <summary>
    /// Cash is checked again on click because it may have changed since the frame was drawn.
    /// </summary>
    protected override void BuyButtonClick()
    {
        bool canBuy = gameStateManager.CashPoints >= car.Price;
        if (canBuy)
        {
            carBuyPopup.Show(this);
        }
        else
        {
            cantBuyPopup.Show();
        }
    }
}

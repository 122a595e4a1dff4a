/*
 * One road card in the selection menu. It looks up its Road by roadType, shows a frame and buy
 * button based on ownership and cash, and routes clicks to selection or to the buy and can't-buy
 * popups.
 */
using UnityEngine;

public class RoadSelect : ItemSelect
{
    private RoadManager roadManager;

    public RoadBuyPopup roadBuyPopup;
    public int roadType;

    private Road road;

    public Road Road { get { return road; } }

    /// <summary>
    /// The road is fetched before base.Start because base.Start calls ManageCard, which reads road.
    /// </summary>
    protected override void Start()
    {
        roadManager = RoadManager.Instance;
        road = roadManager.GetRoadInfo(roadType);

        base.Start();

        buyButton.onClick.AddListener(() => { BuyButtonClick(); });
        mainImage.overrideSprite = road.SelectSprite;
        // Reference comparison relies on RoadManager returning the same Road object for a given
        // type.
        isSelected = road == roadManager.GetSelectedRoad();

        // The selected card registers itself with SelectManager when the menu opens.
        if (isSelected)
        {
            selectManager.SelectRoad(roadType, gameObject);
        }

        if (road.IsBought)
        {
            EnableMainButton();
        }
    }
    protected override void ManageCard()
    {
        SetBoxState();
        priceText.text = road.Price.ToString();
    }

    /// <summary>
    /// Frames: green means owned and the buy button is hidden, gold means affordable, grey means
    /// too expensive.
    /// </summary>
    public override void SetBoxState()
    {
        if (road.IsBought)
        {
            cardFrame.overrideSprite = FRAME_GREEN;
            buyButton.gameObject.SetActive(false);
        }
        else
        {
            bool canBuy = gameStateManager.CashPoints >= road.Price;
            cardFrame.overrideSprite = canBuy ? FRAME_GOLD : FRAME_GREY;
            SetBuyButton(canBuy);
        }
    }

    protected override void MainButtonClick()
    {
        if (!isSelected)
        {
            SelectManager.Instance.SelectRoad(roadType, gameObject);
        }
    }

    /// <summary>
    /// Cash is checked again on click because it may have changed since the frame was drawn.
    /// </summary>
    protected override void BuyButtonClick()
    {
        bool canBuy = gameStateManager.CashPoints >= road.Price;
        if (canBuy)
        { 
            roadBuyPopup.Show(this);
        }
        else
        {
            cantBuyPopup.Show();
        }
    }
}

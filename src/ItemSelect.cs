/*
 * Shared base for shop cards. Awake loads the frame and button sprites once, Start caches the
 * managers and components and then calls ManageCard. Subclasses supply the card data and the click
 * handling.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class ItemSelect : MonoBehaviour
{
    /// <summary>
    /// These sprites are static, so all cards share them and only the first Awake loads them.
    /// </summary>
    protected static Sprite BUY_BTN_ENABLED = null;
    protected static Sprite BUY_BTN_DISABLED;

    protected static Sprite FRAME_GOLD;
    protected static Sprite FRAME_GREY;
    protected static Sprite FRAME_GREEN;

    public Image mainImage, buyButtonImage;
    public Text priceText;
    public CantBuyPopup cantBuyPopup;

    /// <summary>
    /// The card frame, main button and buy button are looked up in Start rather than assigned in
    /// the Inspector.
    /// </summary>
    protected Image cardFrame;

    protected Button buyButton, mainButton;

    protected SelectManager selectManager;
    protected GameStateManager gameStateManager;

    protected bool isSelected;
    public bool IsSelected
    {
        set
        {
            isSelected = value;
        }
    }
    
    protected abstract void ManageCard();

    public abstract void SetBoxState();

    protected abstract void MainButtonClick();

    protected abstract void BuyButtonClick();

    protected virtual void Awake()
    {
        if (BUY_BTN_ENABLED == null) BUY_BTN_ENABLED = Resources.Load<Sprite>("Sprites/ChooseMenu/btn_frame1");
        if (BUY_BTN_DISABLED == null) BUY_BTN_DISABLED = Resources.Load<Sprite>("Sprites/ChooseMenu/btn_frame2");

        if (FRAME_GOLD == null) FRAME_GOLD = Resources.Load<Sprite>("Sprites/ChooseMenu/frame1");
        if (FRAME_GREY == null) FRAME_GREY = Resources.Load<Sprite>("Sprites/ChooseMenu/frame2");
        if (FRAME_GREEN == null) FRAME_GREEN = Resources.Load<Sprite>("Sprites/ChooseMenu/frame3");
    }

    protected virtual void Start()
    {
        selectManager = SelectManager.Instance;
        gameStateManager = GameStateManager.Instance;

        // The frame image and main button must be on the card's own GameObject.
        cardFrame = GetComponent<Image>();
        buyButton = buyButtonImage.GetComponent<Button>();
        mainButton = GetComponent<Button>();

        // ManageCard runs last, so a subclass must set its data before calling base.Start.
        ManageCard();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// This only swaps the sprite. The buy button stays clickable either way.
    /// </summary>
    protected void SetBuyButton(bool canBuy)
    {
        if (canBuy)
        {
            buyButtonImage.overrideSprite = BUY_BTN_ENABLED;
        }
        else
        {
            buyButtonImage.overrideSprite = BUY_BTN_DISABLED;
        }
    }

    /// <summary>
    /// The main button becomes clickable only once the item is owned. Each call adds a listener.
    /// </summary>
    public void EnableMainButton()
    {
        mainButton.interactable = true;
        mainButton.onClick.AddListener(() =>{ MainButtonClick(); });
    }
}

// What the engine's scene files would hold: each scene's objects, with their fields set as the
// inspector would and their buttons wired as the scene would. Every button also plays ClickSound.
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Each builder creates its scene's objects. Register ties each one to a build index and a name,
/// which Screen's first line shows, e.g. "scene 2 Choose".
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The three road segments are this tall and stacked at y 0, 20 and 40, so they touch end to
    /// end.
    /// </summary>
    private const float RoadHeight = 20;

    /// <summary>
    /// The current scene's SoundEffectManager: Manager sets it, and Button and BuyButtons read it,
    /// so in each scene Manager must run before the first button is made. Each button keeps the
    /// manager it read, even after the next scene replaces this field.
    /// </summary>
    private static SoundEffectManager effects;

    public static void Register()
    {
        Engine.RegisterScene(0, "Loader", Loader);
        Engine.RegisterScene(1, "Start", Start);
        Engine.RegisterScene(2, "Choose", Choose);
        Engine.RegisterScene(3, "Game", Game);
    }

    private static void Loader()
    {
        // The loader scene has no Manager and no buttons, only the LoaderManager and its slider
        // "Loading".
        LoaderManager loader = Make<LoaderManager>("Loader");
        Set(loader, "slider", Make<Slider>("Loading"));
    }

    private static void Start()
    {
        ScenesManager manager = Manager();
        SoundManager music = Make<SoundManager>("Sound Manager");
        Set(music, "menuClip", Resources.Load<AudioClip>("Sounds/menu"));
        Set(music, "gameplayClip", Resources.Load<AudioClip>("Sounds/gameplay"));
        SocialManager social = Make<SocialManager>("Social");
        Button("Play", null, manager.LoadChooseScene);
        Button("Leaderboard", null, social.OpenLeaderboardsUI);
        Button("Achievements", null, social.OpenAchievementsUI);

        // The popup's texts and its Close button are its children, so hiding the popup hides them
        // too, and Tap cannot reach Close until Stats shows the popup.
        StatsPopup stats = Make<StatsPopup>("Stats Popup");
        stats.topScoreText = Make<Text>("Top Score", stats.gameObject);
        stats.lastScoreText = Make<Text>("Last Score", stats.gameObject);
        stats.totalScoreText = Make<Text>("Total Score", stats.gameObject);
        Button("Close", stats.gameObject, () => stats.gameObject.SetActive(false));
        stats.gameObject.SetActive(false);
        Button("Stats", null, stats.Show);

        // The Sound button is made with no click. Its script is then added on the same object and
        // wired after ClickSound, since the script can only exist once the button does.
        Button sound = Button("Sound", null, null);
        SoundButtonScript soundButton = sound.gameObject.AddComponent<SoundButtonScript>();
        Set(soundButton, "soundStartSprite", Resources.Load<Sprite>("Sprites/Menu/sound_on"));
        Set(soundButton, "soundStopSprite", Resources.Load<Sprite>("Sprites/Menu/sound_off"));
        sound.onClick.AddListener(soundButton.ChangeSoundStatus);
    }

    private static void Choose()
    {
        ScenesManager manager = Manager();
        SelectManager select = Make<SelectManager>("Select");
        Set(select, "coinsText", Make<Text>("Coins", select.gameObject));

        CantBuyPopup cantBuy = Make<CantBuyPopup>("Cant Buy Popup");
        Button("OK", cantBuy.gameObject, () => cantBuy.gameObject.SetActive(false));
        cantBuy.gameObject.SetActive(false);

        RoadBuyPopup roadBuy = Make<RoadBuyPopup>("Road Buy Popup");
        roadBuy.text = Make<Text>("Road Buy Text", roadBuy.gameObject);
        BuyButtons(roadBuy, roadBuy.BuyRoad);
        CarBuyPopup carBuy = Make<CarBuyPopup>("Car Buy Popup");
        carBuy.text = Make<Text>("Car Buy Text", carBuy.gameObject);
        BuyButtons(carBuy, carBuy.BuyCar);

        select.roadPanel = Panel("Roads", RoadManager.ROAD_COUNT);
        select.carPanel = Panel("Cars", CarManager.CAR_COUNT);
        for (int i = 0; i < RoadManager.ROAD_COUNT; i++)
        {
            // Cards are numbered from 1 in their names, but their type is zero-based: "Road 1" has
            // roadType 0.
            RoadSelect road = Card<RoadSelect>("Road " + (i + 1), select.roadPanel, cantBuy);
            road.roadType = i;
            road.roadBuyPopup = roadBuy;
        }
        for (int i = 0; i < CarManager.CAR_COUNT; i++)
        {
            CarSelect car = Card<CarSelect>("Car " + (i + 1), select.carPanel, cantBuy);
            car.carType = i;
            car.carBuyPopup = carBuy;
        }
        select.roadPopup = roadBuy.gameObject;
        select.carPopup = carBuy.gameObject;

        ShopPopup shop = Make<ShopPopup>("Shop Popup");
        Button("Silver Box", shop.gameObject, shop.SilverBox);
        Button("Golden Box", shop.gameObject, shop.GoldenBox);
        Button("Turbo Box", shop.gameObject, shop.TurboBox);
        Button("Nitro Box", shop.gameObject, shop.NitroBox);
        // A lambda, so IAPManager.Instance is read when Restore is tapped rather than while the
        // scene is built.
        Button("Restore", shop.gameObject, () => IAPManager.Instance.RestorePurchases());
        Button("Close Shop", shop.gameObject, shop.CloseShop);
        shop.gameObject.SetActive(false);

        Button("Shop", null, shop.Show);
        Button("Start", null, manager.StartGame);
        Button("Back", null, manager.LoadPreviousScene);
    }

    private static void Game()
    {
        // The manager itself is not needed here, but the call creates Sound Effects and the fade
        // before any button below.
        Manager();
        ObstacleManager obstacles = Make<ObstacleManager>("Obstacles");
        obstacles.obstacleParent = obstacles.transform;
        CollectableManager coins = Make<CollectableManager>("Coins");
        Set(coins, "coinPrefab", Resources.Load<GameObject>("Prefabs/Coin"));
        GameManager game = Make<GameManager>("Game");

        for (int i = 0; i < 3; i++)
        {
            GameObject road = Make<RoadInit>("Road Segment " + (i + 1)).gameObject;
            road.tag = "RoadTrigger";
            road.layer = 8;
            road.AddComponent<SpriteRenderer>();
            road.AddComponent<Move>();
            road.AddComponent<BoxCollider2D>().size = new Vector2(8, RoadHeight);
            road.transform.localPosition = new Vector2(0, i * RoadHeight);
        }
        RoadTrigger trigger = Make<RoadTrigger>("Road Trigger");
        trigger.tag = "RoadTrigger";
        // Road Trigger sits below the first segment: at y -12 its 60 by 2 box spans -13 to -11,
        // while the first segment's box, centred at 0, spans -10 to 10.
        trigger.transform.localPosition = new Vector2(0, -12);
        BoxCollider2D triggerBox = trigger.gameObject.AddComponent<BoxCollider2D>();
        triggerBox.isTrigger = true;
        triggerBox.size = new Vector2(60, 2);

        Slider slider = Make<Slider>("Slider");
        slider.minValue = -1;
        slider.maxValue = 1;
        // The handle is an Image made as the slider's child and handed to SliderScript as a
        // GameObject.
        slider.gameObject.AddComponent<SliderScript>().HandleSprite = Make<Image>("Handle", slider.gameObject).gameObject;
        CameraMove camera = Make<CameraMove>("Main Camera");
        camera.slider = slider;
        // A z of -10 puts the camera in front of the objects at z 0.
        camera.transform.localPosition = new Vector3(0, 0, -10);
        game.mainCamera = camera.gameObject;
        Set(game, "slider", slider);
        game.pointsTextField = Make<Text>("Points");

        // Pause and Resume share PauseGame. Resume sits in the Pause Panel, which starts hidden,
        // so at first only Pause can be tapped.
        game.btnPause = Button("Pause", null, game.PauseGame).gameObject;
        game.panelPause = new GameObject("Pause Panel");
        Button("Resume", game.panelPause, game.PauseGame);
        game.panelPause.SetActive(false);

        GameOverPopup over = Make<GameOverPopup>("Game Over Popup");
        over.textScore = Make<Text>("Score", over.gameObject);
        over.bestScore = Make<Text>("Best", over.gameObject);
        over.adsButton = Button("Watch Ad", over.gameObject, over.WatchAd);
        Button("Replay", over.gameObject, over.Replay);
        Button("Back", over.gameObject, over.Back);
        // Replay and Back are children of this popup, so they stay out of reach until the popup is
        // shown. This Back is the only one in scene 3.
        over.gameObject.SetActive(false);
        game.gameOverPopup = over;
    }

    // "Manager" and "Sound Effects", in each of scenes 1 to 3.
    private static ScenesManager Manager()
    {
        // The SceneAnimation on Manager gets the fade texture, and effects is overwritten with
        // this scene's new SoundEffectManager.
        ScenesManager manager = Make<ScenesManager>("Manager");
        manager.gameObject.AddComponent<SceneAnimation>().fadeTexture = Resources.Load<Texture2D>("Textures/fade");
        effects = Make<SoundEffectManager>("Sound Effects");
        Set(effects, "click", Resources.Load<AudioClip>("Sounds/click"));
        Set(effects, "buy", Resources.Load<AudioClip>("Sounds/buy"));
        Set(effects, "gameover", Resources.Load<AudioClip>("Sounds/gameover"));
        Set(effects, "coin", Resources.Load<AudioClip>("Sounds/coin"));
        return manager;
    }

    private static GameObject Panel(string name, int cards)
    {
        GameObject panel = new GameObject(name);
        ((RectTransform)panel.transform).rect = new Rect(0, 0, cards * 350, 500);
        return panel;
    }

    // A card: its frame Image and main Button (on once bought), its picture, its price and its buy button.
    private static T Card<T>(string name, GameObject panel, CantBuyPopup cantBuy) where T : ItemSelect
    {
        // Example: Card<CarSelect>("Car 1", ...) makes the button "Car 1", off until bought, so
        // Tap answers "Car 1 is off". Its children are "Car 1 Image", "Car 1 Price" and the button
        // "Buy Car 1", which has no click of its own.
        Button main = Button(name, panel, null);
        main.interactable = false;
        T card = main.gameObject.AddComponent<T>();
        card.mainImage = Make<Image>(name + " Image", main.gameObject);
        card.priceText = Make<Text>(name + " Price", main.gameObject);
        // Button builds on an Image, so GetComponent<Image> finds the buy button's own image.
        card.buyButtonImage = Button("Buy " + name, main.gameObject, null).GetComponent<Image>();
        card.cantBuyPopup = cantBuy;
        return card;
    }

    private static void BuyButtons(Popup popup, UnityAction buy)
    {
        // Yes runs after ClickSound: the purchase first, then the buy sound, then the popup
        // closes.
        SoundEffectManager sounds = effects;
        Button("Yes", popup.gameObject, () => { buy(); sounds.BuySound(); popup.gameObject.SetActive(false); });
        Button("No", popup.gameObject, () => popup.gameObject.SetActive(false));
        popup.gameObject.SetActive(false);
    }

    private static Button Button(string name, GameObject parent, UnityAction click)
    {
        Image image = Make<Image>(name, parent);
        Button button = image.gameObject.AddComponent<Button>();
        SoundEffectManager sounds = effects;
        // ClickSound is added first, so it plays before click. With click null the button only
        // plays the sound, and the caller may add listeners later.
        button.onClick.AddListener(sounds.ClickSound);
        if (click != null)
            button.onClick.AddListener(click);
        return button;
    }

    private static T Make<T>(string name, GameObject parent = null) where T : Component
    {
        GameObject g = new GameObject(name);
        if (parent != null)
            g.transform.SetParent(parent.transform, false);
        return g.AddComponent<T>();
    }

    /// <summary>Sets a field that the inspector shows, private or not.</summary>
    public static void Set(object target, string field, object value)
    {
        // The field is looked up on the runtime type, so a private field declared in a base class
        // is not found. A misspelled name leaves info null, and the next line throws
        // NullReferenceException. A value of the wrong type makes SetValue throw, except that an
        // int goes into an enum field through Enum.ToObject, e.g. mirrorType 2.
        FieldInfo info = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        info.SetValue(target, info.FieldType.IsEnum ? System.Enum.ToObject(info.FieldType, value) : value);
    }
}

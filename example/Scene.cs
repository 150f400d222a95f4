/*
 * Builds the whole game scene in code inside one Host.Load callback. It creates each game object,
 * adds components, and sets the references and values an inspector would. The builders must run in
 * a fixed order because of shared state. Managers creates the popups root and the ads manager,
 * which later menu builders read through static fields. GetGemsMenu and StoreMenu return
 * controllers that BallMenu wires in, and Game passes its camera manager and menu background to
 * the HUD and the final level. Menu roots, popups, the Game root and each level start inactive.
 */
using System.Linq;
using Com.LuisPedroFonseca.ProCamera2D;
using DragonBones;
using EnumUtil;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scene, built in code and configured as the scene's inspector would configure it. The
/// art is blank: empty game objects, and sound clips with a name and no data.
/// </summary>
public static class Scene
{
    /// <summary>
    /// The layer the NonJumpable slab in Level1 is put on. Build names it in Host.Layers before
    /// Host.Load runs the builders.
    /// </summary>
    public const int NonJumpableLayer = 8;

    static readonly string[] Sounds = { "BallJump1", "BallJump2", "BallSurprise", "BallHurt", "BallHappy", "CollectStar", "CheckPoint", "EnemyRangeCrossed", "StoneBreak", "MenuMusic" };

    public static void Build()
    {
        // Seeds Unity's random generator so random draws repeat from run to run.
        Random.InitState(7);
        Host.Layers[NonJumpableLayer] = "NonJumpable";
        // Managers must run before Menus, since Menus reads the popups and ads fields that
        // Managers sets.
        Host.Load(delegate
        {
            Balls();
            Managers();
            Menus();
            Game();
        });
    }

    #region Helpers
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        GameObject g = new GameObject(name);
        if (parent != null)
        {
            // With worldPositionStays false the child keeps identity local rotation and scale
            // instead of compensating for the parent's transform; its local position is set right
            // after.
            g.transform.SetParent(parent.transform, false);
        }
        g.transform.localPosition = new Vector3(x, y, 0);
        // Activation is set last. An object made active under an inactive parent stays inactive in
        // the hierarchy until the parent is shown.
        g.SetActive(active);
        return g;
    }

    static T Add<T>(GameObject g) where T : Component
    {
        return g.AddComponent<T>();
    }

    static GameObject Trigger(string name, GameObject parent, float x = 0, float y = 0)
    {
        GameObject g = Make(name, parent, x, y);
        // The trigger box keeps BoxCollider2D's default size.
        Add<BoxCollider2D>(g).isTrigger = true;
        return g;
    }

    static GameObject Prefab(string name)
    {
        GameObject g = Make(name);
        Host.Prefab(g);
        return g;
    }

    static UILabel Label(string name, GameObject parent)
    {
        return Add<UILabel>(Make(name, parent));
    }

    static BTEventEmmiter Emitter(GameObject g, EventTye type, string eventName, string[] playerTags)
    {
        BTEventEmmiter emitter = Add<BTEventEmmiter>(g);
        emitter.eventType = type;
        emitter.eventName = eventName;
        emitter.PlayerTags = playerTags;
        return emitter;
    }

    static GameObject Popup(string name)
    {
        return Make(name, popups, active: false);
    }
    #endregion

    /// <summary>
    /// Both fields are set by Managers and stay null until it runs; FindPopup and AdsTesterPanel
    /// read them.
    /// </summary>
    static GameObject popups;
    static AdsManager ads;

    static void Balls()
    {
        Ball<RedBall>();
        Ball<Flash>();
        Ball<Aqua>();
        Ball<Piranha>();
        Ball<Stoney>();
    }

    static void Ball<T>() where T : BTBallInterface
    {
        // The class name serves as object name, tag and registration key, so Ball<Flash> makes an
        // object named and tagged Flash and registered as Balls/Flash.
        string name = typeof(T).Name;
        GameObject ball = Make(name);
        ball.tag = name;
        Add<Rigidbody2D>(ball);
        Add<CircleCollider2D>(ball);
        T script = Add<T>(ball);
        // Only the Smile face starts active; the other faces and the power-up text are inactive
        // children.
        script.smile = Make("Smile", ball);
        script.bigSmile = Make("BigSmile", ball, active: false);
        script.sad = Make("Sad", ball, active: false);
        script.surprise = Make("Surprise", ball, active: false);
        script.PowerUpMenu = Make("PowerUpText", ball, active: false);
        Host.Register("Balls/" + name, ball);
    }

    static void Managers()
    {
        Add<GameManager>(Make("GameManager"));

        GameObject soundObject = Make("SoundManager");
        SoundManager sound = Add<SoundManager>(soundObject);
        // Two effect sources and a separate music source, all on the SoundManager object itself.
        sound.Sources = new[] { Add<AudioSource>(soundObject), Add<AudioSource>(soundObject) };
        sound.MusicSource = Add<AudioSource>(soundObject);
        // One clip per Sounds entry, named after it and carrying no audio data.
        sound.Clips = Sounds.Select(s => new AudioClip { name = s }).ToArray();

        GameObject session = Make("SessionManager");
        // The ticker lives on a child object, and the session manager references it directly.
        Add<SessionManager>(session).Ticker = Add<TickerController>(Make("Ticker", session));
        Add<SocialManager>(Make("SocialManager"));
        Add<GAManager>(Make("GAManager"));
        ads = Add<AdsManager>(Make("AdsManager"));
        ads.AppID = "ExampleAppID";
        ads.SecurityToken = "ExampleSecurityToken";
        Add<StoreManager>(Make("StoreManager"));
        GameObject menuObject = Make("MenuManager");
        Add<MenuManager>(menuObject).PopupController = Add<PopupController>(menuObject);

        popups = Make("Popups");
        // Each popup is an inactive child of the popups root; later builders fetch them by these
        // same names.
        foreach (string name in new[] { "OutOfCoins", "OutOfGems", "ThankYou", "NetworkProblem", "RestoreSuccessful", "PlusOne", "PlusFive" })
        {
            Popup(name);
        }
    }

    /// <summary>
    /// Looks only at direct children of the popups root and returns null when no name matches,
    /// which leaves the receiving field unset.
    /// </summary>
    static GameObject FindPopup(string name)
    {
        for (int i = 0; i < popups.transform.childCount; i++)
        {
            if (popups.transform.GetChild(i).name == name)
            {
                return popups.transform.GetChild(i).gameObject;
            }
        }
        return null;
    }

    #region Menus
    static void Menus()
    {
        EpisodeMenu();
        LevelMenu();
        // These two run first because BallMenu takes both controllers they return.
        GetGemController getGems = GetGemsMenu();
        StoreMenuController store = StoreMenu();
        BallMenu(store, getGems);
        DailyGift();
        AdsTesterPanel();
        StatusLabels();
    }

    static void EpisodeMenu()
    {
        GameObject menu = Make("EpisodeSelection", active: false);
        EpisodeSelectionController controller = Add<EpisodeSelectionController>(menu);
        controller.moveOffset = 10;
        controller.episodes = new EpisodeSubController[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject episode = Make("Episode" + (i + 1), menu);
            controller.episodes[i] = Add<EpisodeSubController>(episode);
            // Each episode gets its own inactive Effects child, numbered from 1 while the array
            // index starts at 0.
            controller.episodes[i].Effects = Make("Effects" + (i + 1), episode, active: false);
        }
        controller.ObjectsOnUnFocus = new[] { Make("EpisodeButtons", menu).transform };
    }

    static void LevelMenu()
    {
        GameObject menu = Make("LevelSelection", active: false);
        LevelSelectionSubMenuController pages = Add<LevelSelectionSubMenuController>(menu);
        pages.Panels = new[] { Make("LevelPanel1", menu, active: false), Make("LevelPanel2", menu, active: false) };
        for (int id = 1; id <= 4; id++)
        {
            // Integer division puts two buttons on each panel: ids 1 and 2 go to Panels[0] and ids
            // 3 and 4 to Panels[1]. Each button sits at x equal to its id.
            GameObject button = Make("LevelButton" + id, pages.Panels[(id - 1) / 2], id, 0);
            Add<UISprite>(button);
            BTLevelUnlockMeta unlock = Add<BTLevelUnlockMeta>(button);
            unlock.LevelID = id;
            unlock.LockObject = Make("Lock" + id, button, active: false);
            unlock.StarsParent = Make("Stars" + id, button, active: false);
            BTLevelSelectStarEarnMeta earned = Add<BTLevelSelectStarEarnMeta>(unlock.StarsParent);
            earned.LevelStarID = id;
            // Three inactive earned-star children, EarnedStar1 to EarnedStar3, stored in that
            // order.
            earned.stars = new[] { 1, 2, 3 }.Select(k => Make("EarnedStar" + k, unlock.StarsParent, active: false)).ToArray();
        }
    }

    static GetGemController GetGemsMenu()
    {
        GameObject menu = Make("GetGems", active: false);
        GetGemController controller = Add<GetGemController>(menu);
        // Only RewardAvailable starts active; RewardNotAvailable is made inactive.
        controller.RewardAvailable = Make("RewardAvailable", menu);
        controller.RewardNotAvailable = Make("RewardNotAvailable", menu, active: false);
        controller.ClaimRewardPlusOne = FindPopup("PlusOne");
        controller.ClaimRewardPlusFive = FindPopup("PlusFive");
        return controller;
    }

    static StoreMenuController StoreMenu()
    {
        GameObject menu = Make("StoreMenu", active: false);
        StoreMenuController store = Add<StoreMenuController>(menu);
        // One inactive store ball per DataCentre.Balls entry, in the same order, each with a lock
        // child carrying a BoxCollider2D.
        store.MenuBalls = DataCentre.Balls.Select(ball =>
        {
            GameObject menuBall = Make("Store" + ball, menu, active: false);
            Add<BoxCollider2D>(Make("Store" + ball + "Lock", menuBall));
            return menuBall;
        }).ToArray();
        store.purchases = Add<UIToggle>(Make("PurchasesTab", menu));
        store.donuts = Add<UIToggle>(Make("DonutsTab", menu));
        store.speedSlider = Add<UISprite>(Make("SpeedBar", menu));
        store.jumpSlider = Add<UISprite>(Make("JumpBar", menu));
        store.Price = Label("Price", menu);
        store.ballName = Label("BallName", menu);
        store.CurrencyScroller = Make("CurrencyScroller", menu);
        store.OtherIAPScroller = Make("OtherIAPScroller", menu);
        // Both scrollers get a UIPanel and a UIScrollView on the same object.
        foreach (GameObject scroller in new[] { store.CurrencyScroller, store.OtherIAPScroller })
        {
            Add<UIPanel>(scroller);
            Add<UIScrollView>(scroller);
        }
        store.NonConsumableSKU = new[] { "googleplay_noads", "googleplay_liveforever", "googleplay_coinsx", "googleplay_luckycharm" };
        store.NoAds = NonConsumable("NoAds", store.OtherIAPScroller);
        store.CoinsX = NonConsumable("CoinsX", store.OtherIAPScroller);
        store.LiveForever = NonConsumable("LiveForever", store.OtherIAPScroller);
        store.UnlimitedRevive = NonConsumable("UnlimitedRevive", store.OtherIAPScroller);
        store.RestoreSuccessFul = FindPopup("RestoreSuccessful");
        store.ThankYouForPurchase = FindPopup("ThankYou");
        store.NetworkProblem = FindPopup("NetworkProblem");
        store.OutOfGemsNonStore = FindPopup("OutOfGems");
        return store;
    }

    static ToggleActivate NonConsumable(string name, GameObject parent)
    {
        GameObject item = Make(name, parent);
        Add<UIButton>(item);
        ToggleActivate toggle = Add<ToggleActivate>(item);
        // The Owned child starts inactive and the Buy child active; the toggle holds them as
        // Activate and Deactivate.
        toggle.Activate = new[] { Make(name + "Owned", item, active: false) };
        toggle.Deactivate = new[] { Make(name + "Buy", item) };
        return toggle;
    }

    static void BallMenu(StoreMenuController store, GetGemController getGems)
    {
        GameObject menu = Make("BallMenu", active: false);
        BallMenuController controller = Add<BallMenuController>(menu);
        controller.StoreMenu = store;
        controller.FreeGemsMenu = getGems;
        controller.OutOfCoinsWithStore = FindPopup("OutOfCoins");
        controller.OutOfGems = FindPopup("OutOfGems");
        // One tile per DataCentre.Balls entry: tile i sits at x = 2i and gets ballID i, so the
        // third ball's tile is at x 4 with ballID 2.
        controller.balls = new BTBallMenuBallController[DataCentre.Balls.Length];
        for (int i = 0; i < DataCentre.Balls.Length; i++)
        {
            string ball = DataCentre.Balls[i];
            GameObject tile = Make(ball + "Tile", menu, i * 2, 0);
            BTBallMenuBallController c = controller.balls[i] = Add<BTBallMenuBallController>(tile);
            c.ballID = i;
            // The selected panel starts inactive and the deselected one active. Sprite, lock and
            // background sit under the deselected panel, and the use and buy buttons under the
            // selected one.
            c.SelectedPanel = Make(ball + "Selected", tile, active: false);
            c.DesectedPanel = Make(ball + "Deselected", tile);
            c.BallSprite = Add<UISprite>(Make(ball + "Sprite", c.DesectedPanel));
            c.BallSprite.spriteName = ball;
            c.LockSprite = Add<UISprite>(Make(ball + "Lock", c.DesectedPanel));
            c.BGSprite = Add<UISprite>(Make(ball + "Background", c.DesectedPanel));
            c.UseButton = Make(ball + "Use", c.SelectedPanel);
            c.BuyButton = Make(ball + "Buy", c.SelectedPanel);
        }
    }

    static void DailyGift()
    {
        GameObject menu = Make("DailyGift", active: false);
        BTDailyGiftMenuController gift = Add<BTDailyGiftMenuController>(menu);
        gift.ClaimButton = Make("ClaimButton", menu);
        gift.OkayButton = Make("OkayButton", menu);
        gift.GiftIntro = Make("GiftIntro", menu);
        gift.GiftClaim = Make("GiftClaim", menu);
        gift.Gifts = Make("Gifts", menu);
        // The total reward label is a child of Gifts, not of the menu root.
        gift.TotalReward = Label("TotalReward", gift.Gifts);
    }

    static void AdsTesterPanel()
    {
        GameObject panel = Make("AdsTester", active: false);
        AdsTester tester = Add<AdsTester>(panel);
        // Uses the ads manager that Managers stored; it is null if Managers has not run.
        tester.manager = ads;
        tester.Inter = Add<Button>(Make("InterButton", panel));
        tester.Reward = Add<Button>(Make("RewardButton", panel));
        tester.Offer = Add<Button>(Make("OfferButton", panel));
        tester.BannerTopShow = Add<Button>(Make("BannerTopButton", panel));
        tester.BannerBottomShow = Add<Button>(Make("BannerBottomButton", panel));
        tester.BannerHide = Add<Button>(Make("BannerHideButton", panel));
    }

    static void StatusLabels()
    {
        GameObject coins = Make("Coins", active: false);
        Add<UILabel>(coins);
        Add<BTCoinsMeta>(coins);
        GameObject gems = Make("Gems", active: false);
        Add<UILabel>(gems);
        Add<BTGemsMeta>(gems);
        GameObject lives = Make("Lives", active: false);
        Add<UILabel>(lives);
        // InfiniteLives is an inactive child of the Lives object.
        Add<BTLivesMeta>(lives).InfiniteLives = Make("InfiniteLives", lives, active: false);
        GameObject ticker = Make("LifeTicker", active: false);
        Add<UILabel>(ticker);
        Add<BTLifeReviveMeta>(ticker);

        BTMusicMeta music = Add<BTMusicMeta>(Make("Music", active: false));
        // Both halves of each on/off pair start active as children of their meta's object.
        music.MusicOn = Make("MusicOn", music.gameObject);
        music.MusicOff = Make("MusicOff", music.gameObject);
        BTSoundMeta sound = Add<BTSoundMeta>(Make("Sound", active: false));
        sound.SoundOn = Make("SoundOn", sound.gameObject);
        sound.SoundOff = Make("SoundOff", sound.gameObject);
        BTGP_GC_Meta login = Add<BTGP_GC_Meta>(Make("Login", active: false));
        login.On = Make("LoginOn", login.gameObject);
        login.Off = Make("LoginOff", login.gameObject);
        BTVideoAvailbelMeta video = Add<BTVideoAvailbelMeta>(Make("Video", active: false));
        video.Available = Make("VideoAvailable", video.gameObject);
        video.NotAvailable = Make("VideoNotAvailable", video.gameObject);

        BTMenuBallMyTeam team = Add<BTMenuBallMyTeam>(Make("MyTeam", active: false));
        team.Ball1 = Add<UISprite>(Make("TeamBall1", team.gameObject));
        team.Ball2 = Add<UISprite>(Make("TeamBall2", team.gameObject));
        team.Ball3 = Add<UISprite>(Make("TeamBall3", team.gameObject));
        team.Ball4 = Add<UISprite>(Make("TeamBall4", team.gameObject));

        BTBallUnlockMeta unlock = Add<BTBallUnlockMeta>(Make("BallUnlock", active: false));
        unlock.ballID = 1;
        unlock.UnlockPanel = Make("FlashUnlocked", unlock.gameObject);
        unlock.LockPanel = Make("FlashLocked", unlock.gameObject);

        // The name matches the MenuMusic clip listed in Sounds.
        Add<MusicPlayer>(Make("MusicPlayer", active: false)).MusicName = "MenuMusic";
    }
    #endregion

    #region Game
    static void Game()
    {
        // MenuBackground stays active at the root while Game starts inactive; the HUD receives the
        // background as its object to deactivate.
        GameObject menuBackground = Make("MenuBackground");
        GameObject game = Make("Game", active: false);

        GameObject camera = Make("Camera", game);
        Add<ProCamera2D>(camera);
        Add<ProCamera2DShake>(camera);
        // This camera manager is passed on to Level3's camera-target trigger.
        CameraManager cameraManager = Add<CameraManager>(camera);

        Hud(game, menuBackground);
        BallSelection(game);
        Backgrounds(game, camera);

        GameObject levels = Make("Levels", game);
        BTLevelController controller = Add<BTLevelController>(levels);
        // The array follows build order: Level1, then the time-attack Level2, then the final
        // Level3.
        controller.Levels = new Level[] { Level1(levels), Level2(levels), Level3(levels, cameraManager) };
    }

    static void Hud(GameObject game, GameObject menuBackground)
    {
        GameObject hudObject = Make("Hud", game);
        HudController hud = Add<HudController>(hudObject);
        hud.LifesLeft = Label("LifesLeft", hudObject);
        hud.ToDeactive = new[] { menuBackground };
        hud.PauseMenu = Add<CrashMenuController>(Make("PauseMenu", hudObject, active: false));
        // Resume and Revive emit level events with empty player tag arrays rather than null.
        Emitter(Make("Resume", hud.PauseMenu.gameObject), EventTye.Level, "LevelResume", new string[0]);
        hud.levelFailed = Add<CrashMenuController>(Make("LevelFailed", hudObject, active: false));
        Emitter(Make("Revive", hud.levelFailed.gameObject), EventTye.Level, "LevelRevive", new string[0]);
        hud.levelComplete = Add<CrashMenuController>(Make("LevelComplete", hudObject, active: false));
        GameObject completeCoins = Make("CompleteCoins", hud.levelComplete.gameObject);
        Add<UILabel>(completeCoins);
        Add<LevelCompleteCoinsMeta>(completeCoins);
    }

    static void BallSelection(GameObject game)
    {
        GameObject selectionObject = Make("BallSelection", game);
        BTHudBallSelection selection = Add<BTHudBallSelection>(selectionObject);
        selection.TotalBalls = new BTHudBallPanel[DataCentre.Balls.Length];
        for (int i = 0; i < DataCentre.Balls.Length; i++)
        {
            // One inactive panel per ball, spaced 1.5 apart on x, carrying the ball's index in
            // DummyIntValue and its name as sprite name, so panel 2 sits at x 3 with value 2.
            GameObject panel = Make(DataCentre.Balls[i] + "Panel", selectionObject, i * 1.5f, 0, false);
            Add<UIButton>(panel);
            Add<DummyIntValue>(panel).value = i;
            Add<UISprite>(panel).spriteName = DataCentre.Balls[i];
            selection.TotalBalls[i] = Add<BTHudBallPanel>(panel);
        }
    }

    static void Backgrounds(GameObject game, GameObject camera)
    {
        GameObject backgrounds = Make("Backgrounds", game);
        GameObject strip = Make("Strip", backgrounds);
        BTBGParallex parallax = Add<BTBGParallex>(strip);
        parallax.InverseParallex = true;
        parallax.Speed = 0.5f;
        parallax.MoveFactor = 0.2f;
        parallax.offSetResetTimmer = 1f;
        parallax.Limits = new Vector2(-19f, 19f);
        parallax.OffSet = 0.05f;
        parallax.TargetPoint = camera;
        // Three tiles 12.7 apart at y 5, centred on the strip, are the parallax objects, with the
        // camera as target point.
        parallax.AllParallexObjects = new[] { Make("Tile1", strip, -12.7f, 5), Make("Tile2", strip, 0, 5), Make("Tile3", strip, 12.7f, 5) };

        BGParallexLimited layer = Add<BGParallexLimited>(Make("Layer", backgrounds, 0, 3));
        layer.InverseParallex = true;
        layer.Speed = 0.1f;
        layer.LimitPoint = new Vector2(-5f, 5f);
    }

    static Level Level1(GameObject levels)
    {
        GameObject levelObject = Make("Level1", levels, active: false);
        BTLevel level = Add<BTLevel>(levelObject);
        // Matches the three stars made below.
        level.TotalStarsToCollect = 3;
        level.StartingPoint = Make("StartingPoint", levelObject, 0, 1).transform;

        Add<BoxCollider2D>(Make("Ground", levelObject));
        GameObject slab = Make("NonJumpable", levelObject, 8, 0);
        // The slab sits 8 to the right of the ground on the layer Build names NonJumpable.
        slab.layer = NonJumpableLayer;
        Add<BoxCollider2D>(slab);

        // One star effect prefab is shared by all three stars.
        GameObject starEffect = Prefab("StarEffect");
        for (int i = 1; i <= 3; i++)
        {
            // Stars sit at x 5, 10 and 15 and y 2, and each emitter lists every DataCentre.Balls
            // entry as a player tag.
            GameObject star = Trigger("Star" + i, levelObject, 5 * i, 2);
            Add<BTStar>(star).particleEffect = starEffect;
            Emitter(star, EventTye.Player, "CollectedStar", DataCentre.Balls);
        }

        // Checkpoint id n is stored at CheckPoints[n - 1], so CheckPoint2 at x 40 is element 1.
        // CheckPoint and BTCheckPointCrossed on one object share that id.
        level.CheckPoints = new Transform[2];
        for (int id = 1; id <= 2; id++)
        {
            GameObject point = Trigger("CheckPoint" + id, levelObject, 20 * id, 1);
            Add<CheckPoint>(point).checkPointID = id;
            BTCheckPointCrossed flag = Add<BTCheckPointCrossed>(point);
            flag.checkPointID = id;
            flag.animationComponent = Add<UnityArmatureComponent>(Make("Flag" + id, point));
            // Clip lengths keyed by clip name for the flag's armature.
            flag.animationComponent.ClipLengths = new System.Collections.Generic.Dictionary<string, float> { { "1", 0.5f }, { "2", 0.8f }, { "3", 1f } };
            level.CheckPoints[id - 1] = point.transform;
        }

        // From here the obstacles run left to right: zones at 25 and 30, liquid at 35, donuts at
        // 45 and 55, the bomb at 65, the rope at 75, the cart at 85, switches from 95 and props
        // from 105.
        Zone("SpeedUp", levelObject, 25, 2);
        Zone("JumpUp", levelObject, 30, 5);
        // The liquid is marked only by its tag; the trigger carries no script.
        Trigger("Liquid", levelObject, 35, 0).tag = "Liquid";

        PatrolDonut<BT_DonutSimple>("DonutSimple", "Simple", levelObject, 45);
        PatrolDonut<BT_DonutHalmet>("DonutHelmet", "Helmet", levelObject, 55);
        BombDonut(levelObject, 65);
        Rope(levelObject, 75);
        Cart(levelObject, 85);
        Switches(levelObject, 95);
        Props(levelObject, 105);

        GameObject cinematic = Make("Cinematic", levelObject, active: false);
        Add<ProCamera2DCinematics>(cinematic);
        // The cinematic object starts inactive, and the trigger's player gets its
        // ProCamera2DCinematics component.
        Add<CenematicPlayer>(Trigger("CinematicTrigger", levelObject, 115)).cenmatics = cinematic.GetComponent<ProCamera2DCinematics>();
        Add<BTAcheivmentComplete>(Trigger("Achievement", levelObject, 120)).AcheivmentID = "ACHIEVEMENT_LEVEL1_EXPLORER";
        BTEventEmitterExclude gate = Add<BTEventEmitterExclude>(Trigger("Gate", levelObject, 125));
        // The gate's exclusion list holds Stoney, the tag Ball<Stoney> gives that ball.
        gate.ExcludePlayerTags = new[] { "Stoney" };
        gate.eventType = EventTye.Enemy;
        gate.eventName = "EnemyRangeCrossed";
        Emitter(Trigger("Finish", levelObject, 130), EventTye.Level, "LevelComplete", DataCentre.Balls);
        return level;
    }

    static void Zone(string tag, GameObject level, float x, float increase)
    {
        GameObject zone = Trigger(tag, level, x);
        // Name and tag are the same string. The increase differs per zone: 2 for SpeedUp and 5 for
        // JumpUp.
        zone.tag = tag;
        Add<BTBallSpeedIncreaser>(zone).IncreaseSpeed = increase;
    }

    /// <summary>
    /// A patrolling donut: its points, its Enemy-tagged body with the turning sprite, and the hurt
    /// and range emitters on the body.
    /// </summary>
    static T PatrolDonut<T>(string name, string prefix, GameObject parent, float x) where T : BTEnemy
    {
        GameObject donut = Make(name, parent, x, 0.5f);
        T script = Add<T>(donut);
        // Patrol points sit 3 to either side of the donut root, so a donut at x 45 has them at 42
        // and 48 in level space.
        Transform left = Make(prefix + "Left", donut, -3).transform;
        Transform right = Make(prefix + "Right", donut, 3).transform;
        GameObject body = Make(prefix + "Body", donut);
        body.tag = "Enemy";
        // The body is tagged Enemy and kinematic; its sprite child carries the rotation component
        // that is handed to the script.
        Rigidbody2D rigid = Add<Rigidbody2D>(body);
        rigid.isKinematic = true;
        Add<CircleCollider2D>(body);
        GameObject sprite = Make(prefix + "Sprite", body);
        Add<SpriteRenderer>(sprite).sprite = new Sprite { name = prefix + "Donut" };
        BTObjectRotate rotate = Add<BTObjectRotate>(sprite);
        // The hurt trigger sits 0.5 above the body centre and the range trigger at the centre.
        // Both are children of the body and point at the script.
        GameObject hurt = Trigger(prefix + "Hurt", body, 0, 0.5f);
        Add<BTEnemyHurtEmiiter>(hurt).enemy = script;
        GameObject range = Trigger(prefix + "Range", body, 0, 0);
        Add<BTEnemyRangeCrossEmitter>(range).enemy = script;
        GameObject ending = Prefab(prefix + "EndEffect");
        // Each type is filled in its own branch with the same five references. A T that is neither
        // type still gets its body, triggers and emitters but none of these references.
        if (script is BT_DonutSimple simple)
        {
            simple.Point_left = left;
            simple.Point_right = right;
            simple.mainRigidBody = rigid;
            simple.rotateObject = rotate;
            simple.endingEffect = ending;
        }
        else if (script is BT_DonutHalmet helmet)
        {
            helmet.Point_left = left;
            helmet.Point_right = right;
            helmet.mainRigidBody = rigid;
            helmet.rotateObject = rotate;
            helmet.endingEffect = ending;
            // The helmet donut also gets two lives and a sprite named SimpleDonut.
            helmet.Lives = 2;
            helmet.SimpleDonutSprite = new Sprite { name = "SimpleDonut" };
        }
        return script;
    }

    static void BombDonut(GameObject level, float x)
    {
        GameObject donut = Make("DonutBomb", level, x, 0.5f);
        BT_DonutBomb bomb = Add<BT_DonutBomb>(donut);
        GameObject body = Make("BombBody", donut);
        // Unlike the patrol donuts, the bomb body's Rigidbody2D is left non-kinematic.
        bomb.mainBody = Add<Rigidbody2D>(body);
        Add<CircleCollider2D>(body);
        BTBombMainBody blast = Add<BTBombMainBody>(body);
        blast.BlastEffect = Prefab("BlastEffect");
        blast.donut = bomb;
        bomb.rotateAbleObject = Add<BTObjectRotate>(Make("BombSprite", body));
        bomb.bounceAngle = 0.5f;
        // The range trigger is a child of the donut root, not of the body as it is for patrol
        // donuts.
        bomb.RangeCollider = Trigger("BombRange", donut);
        Add<BTEnemyRangeCrossEmitter>(bomb.RangeCollider).enemy = bomb;
    }

    static void Rope(GameObject level, float x)
    {
        GameObject rope = Make("Rope", level, x, 6);
        BTRopeCutController controller = Add<BTRopeCutController>(rope);
        GameObject box = Make("Box", level, x, 2);
        Add<Rigidbody2D>(box).isKinematic = true;
        FixedJoint2D boxJoint = Add<FixedJoint2D>(box);
        controller.dest = new Destroy[3];
        for (int i = 0; i < 3; i++)
        {
            // Segment i sits i units below the rope root, so at world y 6, 5 and 4, each kinematic
            // with a hinge.
            GameObject segment = Trigger("RopeSegment" + i, rope, 0, -i);
            Add<Rigidbody2D>(segment).isKinematic = true;
            Add<HingeJoint2D>(segment);
            BTRopeCut cut = Add<BTRopeCut>(segment);
            // Component.tag sets the segment object's tag; RedBall is the tag Ball<RedBall> gives
            // that ball.
            cut.tag = "RedBall";
            cut.BoxJoint = boxJoint;
            cut.ID = i;
            // Destroy components are stored in ID order, so dest[i] sits on the segment with ID i.
            controller.dest[i] = Add<Destroy>(segment);
        }
    }

    static void Cart(GameObject level, float x)
    {
        GameObject cart = Make("Cart", level, x, 0.5f);
        GameObject body = Make("CartBody", cart);
        Add<BoxCollider2D>(body);
        BtRailMover mover = Add<BtRailMover>(body);
        // The end point is parented to the level, not the cart, so it keeps its place 5 to the
        // right of the cart's start if the cart moves.
        mover.endingPoint = Make("CartEnd", level, x + 5, 0.5f).transform;
        mover.rotateOnMove = new[] { Wheel("WheelBack", cart, -0.5f), Wheel("WheelFront", cart, 0.5f) };
    }

    static BTObjectRotate Wheel(string name, GameObject parent, float x)
    {
        // Wheels start disabled, 0.5 below and to either side of the cart root, with rotation (0,
        // 0, -5).
        BTObjectRotate wheel = Add<BTObjectRotate>(Make(name, parent, x, -0.5f));
        wheel.Rotation = new Vector3(0, 0, -5);
        wheel.enabled = false;
        return wheel;
    }

    static void Switches(GameObject level, float x)
    {
        BTTurnOffKinemetics kinematics = Add<BTTurnOffKinemetics>(Trigger("KinematicSwitch", level, x));
        GameObject log = Make("Log", level, x + 2, 4);
        Add<Rigidbody2D>(log).isKinematic = true;
        kinematics.State = false;
        kinematics.tags = DataCentre.Balls;
        // The log starts kinematic. The switch holds its Rigidbody2D with State false and every
        // DataCentre.Balls tag.
        kinematics.toKenemtics = new[] { log.GetComponent<Rigidbody2D>() };

        BTTurnOnComonent switcher = Add<BTTurnOnComonent>(Trigger("ComponentSwitch", level, x + 4));
        switcher.State = true;
        switcher.tags = DataCentre.Balls;
        BTObjectRotate windmill = Add<BTObjectRotate>(Make("Windmill", level, x + 4, 6));
        windmill.Rotation = new Vector3(0, 0, 2);
        // The windmill and fan start disabled, each held by a switch with State true. The
        // all-balls switch is given no tags.
        windmill.enabled = false;
        switcher.component = new MonoBehaviour[] { windmill };

        BTTurnOnComponentAllBalls allBalls = Add<BTTurnOnComponentAllBalls>(Trigger("ComponentSwitchAll", level, x + 6));
        allBalls.State = true;
        BTObjectRotate fan = Add<BTObjectRotate>(Make("Fan", level, x + 6, 6));
        fan.Rotation = new Vector3(0, 0, 4);
        fan.enabled = false;
        allBalls.component = new MonoBehaviour[] { fan };
    }

    static void Props(GameObject level, float x)
    {
        StoneBreakController stone = Add<StoneBreakController>(Trigger("Stone", level, x));
        stone.tags = DataCentre.Balls;
        stone.CompleteOne = Make("StoneWhole", stone.gameObject);
        // The whole stone starts active and the broken one inactive.
        stone.Blastone = Make("StoneBroken", stone.gameObject, active: false);

        GameObject crate = Make("Crate", level, x + 2, 1);
        Add<Rigidbody2D>(crate);
        Add<BoxCollider2D>(crate);
        Add<BTRigidBodyPause>(crate);

        GameObject barrel = Prefab("Barrel");
        Add<Rigidbody2D>(barrel);
        // The barrel prefab, with its Rigidbody2D, is what the spawner at x + 4 references.
        Add<ObjectReSpawner>(Make("BarrelSpawner", level, x + 4, 3)).ObjectToSpawn = barrel;

        GameObject swing = Make("Swing", level, x + 6, 3);
        Add<Rigidbody2D>(swing);
        Add<OnReviveReseter>(swing).AfterTime = 0.5f;

        // Both triggers use ball id 1.
        Add<BTUnlockBall>(Trigger("UnlockFlash", level, x + 8)).UnlockBallID = 1;
        Add<BTBallRequiredBroadCaster>(Trigger("NeedFlash", level, x + 9)).RequiredBallIds = new[] { 1 };
        Add<CaptureScreenShotOnTrigger>(Trigger("Photo", level, x + 10)).Tags = DataCentre.Balls;
    }

    static Level Level2(GameObject levels)
    {
        GameObject levelObject = Make("Level2", levels, active: false);
        BTTimeAttackLevel level = Add<BTTimeAttackLevel>(levelObject);
        level.TotalStarsToCollect = 1;
        level.StartingPoint = Make("StartingPoint", levelObject, 0, 1).transform;
        // One star and no checkpoints, given as an empty array rather than null.
        level.CheckPoints = new Transform[0];
        GameObject star = Trigger("Star", levelObject, 5, 2);
        Add<BTStar>(star).particleEffect = Prefab("TimeStarEffect");
        Emitter(star, EventTye.Player, "CollectedStar", DataCentre.Balls);
        Emitter(Trigger("Finish", levelObject, 10), EventTye.Level, "LevelComplete", DataCentre.Balls);
        return level;
    }

    static Level Level3(GameObject levels, CameraManager cameraManager)
    {
        GameObject levelObject = Make("Level3", levels, active: false);
        BTFinalLevel level = Add<BTFinalLevel>(levelObject);
        level.StartingPoint = Make("StartingPoint", levelObject, 0, 1).transform;
        // No checkpoints, and no star total is set for the final level.
        level.CheckPoints = new Transform[0];

        Add<BTBossEntryTrigger>(Trigger("BossEntry", levelObject, 5));
        BTChangeCameraTarget cameraTarget = Add<BTChangeCameraTarget>(Trigger("BossCamera", levelObject, 6));
        cameraTarget.cam = cameraManager;
        // The camera target is ArenaCenter at (20, 4), just above the king at (20, 3.67).
        cameraTarget.target = Make("ArenaCenter", levelObject, 20, 4);

        GameObject kingObject = Make("DonutKing", levelObject, 20, 3.67f);
        kingObject.tag = "Enemy";
        BTDonutKing king = Add<BTDonutKing>(kingObject);
        king._animator = Add<UnityArmatureComponent>(kingObject);
        king._animator.ClipLengths = new System.Collections.Generic.Dictionary<string, float> { { "Jump", 1.2f }, { "Stand", 1f }, { "Stun", 1f } };
        // The entry Animator is added to the king object and starts disabled.
        king._EntryAnimator = Add<Animator>(kingObject);
        king._EntryAnimator.enabled = false;
        king.Enemycollider = Add<CircleCollider2D>(kingObject);
        // Two circle colliders: Enemycollider on the king itself and HitCollider on its KingBody
        // child.
        king.HitCollider = Add<CircleCollider2D>(Make("KingBody", kingObject));
        king.SplashEffect = Prefab("SplashEffect");
        king.EndKillEffect = Prefab("EndKillEffect");
        king.AngryPoints = new[] { Make("AngryPoint1", kingObject, -1, 1), Make("AngryPoint2", kingObject, 0, 1.5f), Make("AngryPoint3", kingObject, 1, 1) };
        // Spawn points are offsets from the king, so in level space they land at (14, 0.67) and
        // (26, 0.67).
        king.SpawnPoints = new[] { Make("SpawnLeft", kingObject, -6, -3), Make("SpawnRight", kingObject, 6, -3) };
        // The killing-points group and the power bar start inactive; the fill starts at 0 with
        // three powers in total.
        king.KillingPoints = Make("KillingPoints", kingObject, active: false);
        Add<BTDonutKingHitPoint>(Trigger("HitPoint", king.KillingPoints, 0, 1)).king = king;
        king.Power = Make("PowerBar", kingObject, active: false);
        king.fillBar = Add<UISprite>(Make("PowerFill", king.Power));
        king.fillBar.fillAmount = 0;
        king.totalPowers = 3;

        // The minion is built as a helmet patrol donut at x 0 under Level3, then passed to
        // Host.Prefab and given to the king as HalmetDonut.
        GameObject minion = PatrolDonut<BT_DonutHalmet>("HelmetMinion", "Minion", levelObject, 0).gameObject;
        Host.Prefab(minion);
        king.HalmetDonut = minion;

        // The fight trigger sits at x 10, after the boss entry at 5 and the camera switch at 6.
        Add<StartDonutKingFight>(Trigger("StartFight", levelObject, 10)).king = king;
        return level;
    }
    #endregion
}

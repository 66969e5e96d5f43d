using UnityEngine;
using UnityEngine.UI;
using Open = BasePanel.OpenAnimationType;

/// <summary>
/// The game's four scenes by build index, each built from the scripts with just the objects that
/// their fields and lookups need, wired as the Inspector would.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.AddScene("Menu", Menu);
        Engine.AddScene("Garage", Garage);
        Engine.AddScene("LevelSelection", LevelSelection);
        Engine.AddScene("Game", Game);
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    static Text Label(string name, GameObject parent, bool active = true)
    {
        return Add<Text>(name, parent, active);
    }

    static T Panel<T>(string name, GameObject parent, Open open) where T : BasePanel, new()
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent.transform);
        go.SetActive(false);
        var panel = go.AddComponent<T>();
        panel.OpenAniType = open;
        panel.RectTrans = (RectTransform)go.transform;
        panel.RectTrans.sizeDelta = new Vector2(600, 400);
        return panel;
    }

    static GameObject Canvas()
    {
        var scaler = Add<CanvasScaler>("Canvas");
        scaler.referenceResolution = new Vector2(1280, 720);
        return scaler.gameObject;
    }

    static Sprite Art(string name)
    {
        return new Sprite { name = name };
    }

    static void Menu()
    {
        var menu = Add<MenuScript>("MenuScript");
        menu.gameObject.AddComponent<AudioSource>();
        var canvas = Canvas();
        var gift = Panel<GiftUI>("GiftUI", canvas, Open.From_Bottom);
        gift.field = Add<InputField>("field", gift.gameObject);
        gift.tips = Label("tips", gift.gameObject);
        var tips = Panel<GetItemTips>("GetItemTips", canvas, Open.From_Top);
        tips.sprites = new[] { Art("coins"), Art("truck") };
        tips.rewardImg = Add<Image>("rewardImg", tips.gameObject);
        tips.effect = Obj("effect", tips.gameObject);
        tips.menuScript = menu;
    }

    static void Garage()
    {
        var canvas = Canvas();
        var garage = Add<TruckScript>("TruckScript");
        garage.gameObject.AddComponent<AudioSource>();
        garage.trucks = new GameObject[3];
        for (int i = 0; i < garage.trucks.Length; i++)
        {
            garage.trucks[i] = Obj("truck" + i, null, false);
            garage.trucks[i].AddComponent<Rigidbody>();
        }
        garage.cashText = Label("cashText", canvas);
        var stats = Obj("truckPanel", canvas);
        garage.lockImage = Add<Image>("lockImage", stats);
        garage.priceText = Label("priceText", Obj("pricePanel", stats));
        garage.buyText = Label("buyText", stats);
        garage.speedValue = Label("speedValue", stats);
        garage.accelrationValue = Label("accelrationValue", stats);
        garage.brakeValue = Label("brakeValue", stats);
        garage.valueSprite = new[] { Art("base"), Art("upgraded") };
        garage.speedValueImg = Add<Image>("speedValueImg", stats);
        garage.speedImg = Add<Image>("speedImg", stats);
        garage.oilValueImg = Add<Image>("oilValueImg", stats);
        garage.oilImg = Add<Image>("oilImg", stats);
        garage.brakeValueImg = Add<Image>("brakeValueImg", stats);
        garage.brakeImg = Add<Image>("brakeImg", stats);
        garage.preBtn = Add<Button>("preBtn", canvas);
        garage.nextBtn = Add<Button>("nextBtn", canvas);
        garage.watchAdsForCoins = Obj("watchAdsForCoins", canvas);
        garage.watchAdsTryUse = Obj("watchAdsTryUse", canvas);
        garage.QiangHua = Panel<QiangHua>("QiangHua", canvas, Open.None).gameObject;
        garage.qiangHuaTxt = Label("qiangHuaTxt", garage.QiangHua, false);
        garage.qianghuaPrice = Obj("qianghuaPrice", garage.QiangHua, false);
        garage.qiangHuaPriceTxt = Label("qiangHuaPriceTxt", garage.qianghuaPrice);
        garage.noBombTips = Panel<NoBombTips>("NoBombTips", canvas, Open.From_Left).gameObject;
        garage.noCashDialog = Panel<NoCash>("NoCash", canvas, Open.From_Right).gameObject;
        garage.buyCarDialog = Panel<BuyCarDialog>("BuyCarDialog", canvas, Open.From_Top);
        garage.buyCarDialog.info = Label("info", garage.buyCarDialog.gameObject);
        Add<Ads>("Ads").IsShowBannerInThisScene = true;
    }

    static void LevelSelection()
    {
        Add<GameModeScript>("GameModeScript");
    }

    /// <summary>
    /// The hazards come before the controller, so that its Start, which sets the sound from the
    /// prefs, runs after theirs.
    /// </summary>
    static void Game()
    {
        var canvas = Canvas();
        var environment = Obj("environment");
        var levels = new[] { Level(environment, 1, 3), Level(environment, 2, 4) };
        var bomb = Add<BombExplodeScript>("bomb");
        bomb.gameObject.AddComponent<AudioSource>();
        bomb.explosionParticle = Add<ParticleSystem>("explosion", null, false);
        Add<WaterScript>("water").gameObject.AddComponent<AudioSource>();
        Add<Crate>("crate");
        Add<DestinationScript>("destination");
        var barrier = Add<BarrierOpenerScript>("barrier");
        barrier.animBarrier = barrier.gameObject.AddComponent<Animation>();
        Add<AllowScript>("allow");
        Add<Rigidbody>("root");
        Obj("Terrain");

        var game = Add<GameControllerScript>("GameControllerScript");
        game.gameObject.AddComponent<AudioSource>();
        game.environment = environment;
        game.Levels = levels;
        game.bomb = bomb.gameObject;
        game.gameGui = Obj("HUD", canvas);
        game.timePanel = Obj("timePanel", game.gameGui);
        game.timeText = Label("timeText", game.timePanel);
        game.LevelText = Label("LevelText", game.timePanel);
        game.cashText = Label("cashText", game.gameGui);
        game.speedText = Label("speedText", game.gameGui);
        game.speedImage = Add<Image>("speedImage", game.gameGui);
        game.highImage = Art("high");
        game.lowImage = Art("low");
        game.brakeSteer = Obj("brakeSteer", game.gameGui);
        game.brakeAccel = Obj("brakeAccel", game.gameGui);
        game.bTime = Label("bTime", game.brakeAccel);
        game.watchAdsClearBomb = Obj("watchAdsClearBomb", game.gameGui);
        game.levelComp = Panel<GameSuccessUIPanel>("GameSuccessUIPanel", canvas, Open.From_Top).gameObject;
        game.levelFail = Panel<GameOverUI>("LevelFailed", canvas, Open.From_Bottom).gameObject;
        game.gameFiled_2 = Panel<GameOverUI>("GameOver", canvas, Open.From_Bottom).gameObject;
        game.gameOverBtns = Obj("gameOverBtns", game.gameFiled_2);
        game.watchAdsRespawn = Obj("watchAdsRespawn", game.gameOverBtns);
        game.gamePause = Panel<GamePaused>("GamePaused", canvas, Open.From_Left).gameObject;
        game.gameRate = Panel<GameRate>("GameRate", canvas, Open.From_Right).gameObject;
    }

    /// <summary>Child 0 holds the three trucks; then the checkpoints, only the first active.</summary>
    static GameObject Level(GameObject environment, int number, int checkpoints)
    {
        var level = Obj("Level" + number, environment, false);
        var cars = Obj("cars", level);
        for (int i = 1; i <= 3; i++)
        {
            var car = Obj("car" + i, cars, false);
            car.AddComponent<CarController>();
            car.AddComponent<Rigidbody>();
            Add<Collider>("collider", car).gameObject.tag = "bombCollider";
            Obj("camera", car);
            Obj("inWater", car, false);
        }
        var row = Obj("checkpoints", level);
        for (int i = 1; i <= checkpoints; i++)
        {
            var checkpoint = Add<DestinationScription>("cp" + i, row, i == 1);
            checkpoint.audioSource = checkpoint.gameObject.AddComponent<AudioSource>();
        }
        return level;
    }
}

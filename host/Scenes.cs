/*
 * Builds the game's scenes and prefabs in code so the host can run them. Each scene builder adds
 * scripts to a fresh Wiring, which then fills their fields from two tables: Sizes gives the
 * lengths of array fields, and Makers gives the value for a field or, when the key ends in "[]",
 * for each element. Buttons and SliderHandlers list the handlers Host.Press may call; for Buttons
 * they also give the object whose state gates the call. Register must run once per run, after
 * Engine.Reset. It adds the per-mission makers, hooks WirePickUp to scene loads, and registers the
 * truck prefabs and the scene builders.
 */
using System.Collections.Generic;
using System.Linq;
using MoreMountains.HighroadEngine;
using SWS;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The game's scenes in build order (Start, Loading, Main_Screen, Garage, Halloween, Port) and its
/// prefabs, built as their inspectors would. Missing art is blank.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Number of truck prefabs; the TrucksPanel arrays hold one entry fewer.
    /// </summary>
    public const int Trucks = 6;

    /// <summary>Each obstacle and coin group holds a row of this many coins in a side lane.</summary>
    public const int CoinsInARow = 15;

    /// <summary>
    /// Array lengths keyed "Type.field"; SelectMission.missionButtons holds 60, so SelectLevel
    /// arguments 1 to 60 reach elements 0 to 59 through the holder's n - 1.
    /// </summary>
    static readonly Dictionary<string, int> Sizes = new Dictionary<string, int>
    {
        ["MainBaseManager.posterTexture"] = 3,
        ["CoinPanel.coinEarnText"] = 8, ["CoinPanel.goldValueText"] = 8,
        ["GoldPanel.goldText"] = 7, ["GoldPanel.goldPriceText"] = 7,
        ["FuelPanel.fuelTankEarnText"] = 6, ["FuelPanel.goldValueText"] = 6,
        ["TrucksPanel.goldValueText"] = Trucks - 1, ["TrucksPanel.purchased"] = Trucks - 1,
        ["DailyMission.challengeTxt"] = 3, ["DailyMission.priceTxt"] = 3, ["DailyMission.completedTxt"] = 3,
        ["DailyMission.claimButton"] = 3, ["DailyMission.claimImage"] = 3, ["DailyMission.claimTexture"] = 2,
        ["DailyMission.priceGold"] = 3, ["DailyMission.priceFuelTank"] = 3,
        ["SelectMission.missionButtons"] = 60, ["SelectMission.missionImg"] = 60,
        ["SelectMission.missionTexHalloween"] = 5, ["SelectMission.missionTexDockyard"] = 5,
        ["FreeCoins.tickMark"] = 5,
        ["PlayAreaManager.Missions"] = 30,
        ["PlayMenuPanel.powerUpTexture"] = 2,
        ["CompletePanel.star_Line"] = 3, ["CompletePanel.stars"] = 3, ["CompletePanel.star_Line_Anim"] = 3,
        ["ObstaclePooling.Obstacle"] = 51, ["ObstaclePooling.powerUpObjects"] = 12, ["ObstaclePooling.randomNumberLists"] = 12,
        ["CoinPooling.Obstacle"] = 6,
        ["Launchers.rockets"] = 3, ["Launchers.rocketPoints"] = 3,
        ["PlayerCar.meshRenderers"] = 2, ["PlayerCar.emojis"] = 4, ["PlayerCar.particles"] = 3,
        ["Boss.meshObjects"] = 3, ["Boss.wheels"] = 4, ["Boss.pathManagers"] = 5, ["Boss.smallLaser"] = 4, ["Boss.bigLaser"] = 4,
    };

    /// <summary>What a slider calls when it moves.</summary>
    public static readonly Dictionary<string, string> SliderHandlers = new Dictionary<string, string>
    {
        ["SettingPanel.sliderMusic"] = "MusicBar", ["SettingPanel.sliderSound"] = "SoundBar",
    };

    /// <summary>The button a script holds for a handler (a Button it switches, or the object it hides).</summary>
    public delegate Object Holder(Component script, int argument);

    /// <summary>What the scenes' buttons call (their OnClick), and where the script holds the button, that button.</summary>
    public static readonly Dictionary<string, Holder> Buttons = new Dictionary<string, Holder>
    {
        ["HeaderPanel.RemoveAdsClick"] = (c, n) => ((HeaderPanel)c).removeAdsObj,
        ["HeaderPanel.AchievementsClick"] = (c, n) => ((HeaderPanel)c).achievementObj,
        ["HeaderPanel.LeaderboardClick"] = (c, n) => ((HeaderPanel)c).leaderboardObj,
        ["HeaderPanel.SettingClick"] = (c, n) => ((HeaderPanel)c).settingObj,
        ["HeaderPanel.ShopBackClick"] = (c, n) => ((HeaderPanel)c).backShopObj,
        ["HeaderPanel.MissionBackClick"] = (c, n) => ((HeaderPanel)c).backMissionObj,
        ["HeaderPanel.Googlelogin"] = (c, n) => ((HeaderPanel)c).googleSignObj,
        ["SettingPanel.GoogleSignINClick"] = (c, n) => ((SettingPanel)c).googleSignIn,
        ["SettingPanel.GoogleLogoutClick"] = (c, n) => ((SettingPanel)c).googleLogOut,
        ["DailyMission.ClaimChallenge"] = (c, n) => ((DailyMission)c).claimButton[n - 1],
        ["SelectMission.SelectLevel"] = (c, n) => ((SelectMission)c).missionButtons[n - 1],
        ["SelectMission.StartMission"] = (c, n) => ((SelectMission)c).startBt,
    };

    /// <summary>The other buttons' handlers, by script.</summary>
    static readonly string[] OtherButtons =
    {
        "StartPanel: Googlelogin GuestClick TickClick",
        "HeaderPanel: CoinPlusClick GoldPlusClick FuelPlusClick FBFriendsClick",
        "ShopPanel: goldClick coinClick fuelTanksClick trucksClick",
        "GoldPanel: goldPurchaseClick", "CoinPanel: coinPurchaseClick", "FuelPanel: fuelPurchaseClick", "TrucksPanel: truckPurchaseClick",
        "RewardPanel: GoldVideoClick FuelVideoClick CloseReward",
        "DailyMission: CloseChallenge",
        "SettingPanel: SettingBackClick PrivacyPolicyClick CreditsClick AudioClick TermsOFUseClick",
        "FBFriendsPanel: CloseClick FBInviteClick",
        "ExitPanel: YesClick NoClick InstallNowClick",
        "FreeCoins: FacebookLike InstagramFollow TwitterFollow YoutubeSubscribe Google_Follow CloseClick",
        "Marketing: PosterClick ClosePoster",
        "SelectMission: CloseMissionInfo NextMission PreviousMission",
        "RateUS: RateUSNow RateUSLater MoreGameClick",
        "UtilityMessagePanel: CloseClick",
        "PlayMenuPanel: PauseClick",
        "PausePanel: RestartClick ContinueClick HomeClick OptionsClick",
        "SurvivePanel: Survive_Coin Survive_Video",
        "CompletePanel: NextClick HomeClick RetryClick FuelPlusClick CoinPlusClick GoldPlusClick",
        "FailedPanel: Restart NextMission HomeClick FuelPlusClick CoinPlusClick GoldPlusClick",
    };

    /// <summary>
    /// Gives every OtherButtons handler a Buttons entry whose holder returns null, so Press gates
    /// those handlers only on their script's object being active.
    /// </summary>
    static Scenes()
    {
        // Skip(1) drops the "Script:" word, and the part before the colon becomes the key prefix,
        // e.g. "PausePanel.RestartClick".
        foreach (var line in OtherButtons)
            foreach (var method in line.Split(' ').Skip(1))
                Buttons[line.Split(':')[0] + "." + method] = (c, n) => null;
    }

    /// <summary>Power-up slots as the missions index them (5 is the fuel tank).</summary>
    static readonly string[] PowerUps = { "Nitro", "MagnetPower", "Nitro", "Shield", "Pumpkin", "FuelTank", "Diamond", "Diamond", "Diamond", "Heart", "Heart", "Heart" };

    /// <summary>Leaves the field as the script declares it.</summary>
    static object Skip(Wiring w, Component c, int i) { return null; }

    static GameObject Effect(string name)
    {
        // Each effect is built through Engine.MakeAsset and carries a DestroyObject with a timer
        // of 2.
        return Engine.MakeAsset(() =>
        {
            var go = new GameObject(name);
            go.AddComponent<DestroyObject>().timer = 2;
            return go;
        });
    }

    /// <summary>
    /// Element i becomes a child named Object0, Object1 and so on, created with false like the
    /// other hidden children.
    /// </summary>
    static object Inactive(Wiring w, Component c, int i) { return Wiring.Child(c, "Object" + i, false); }

    /// <summary>
    /// Keys name "Type.field" for a whole field or "Type.field[]" for each element, where i is the
    /// element index; Skip leaves a field for the script to fill at run time.
    /// </summary>
    static readonly Dictionary<string, Wiring.Maker> Makers = new Dictionary<string, Wiring.Maker>
    {
        // Set by the scripts themselves at run time.
        ["PlayAreaManager.playerCar"] = Skip, ["ObstaclePooling.Car"] = Skip, ["CoinPooling.Car"] = Skip,
        ["MapPooling.goPlayer"] = Skip, ["Coins.coinObject"] = Skip, ["Coins.target"] = Skip, ["Coins.parent"] = Skip,
        ["Coins.coinSound"] = Skip, ["PlayerCar.rocketParticle"] = Skip, ["Rocket.target"] = Skip, ["PlayerRocket.target"] = Skip,
        ["DemonstratorManager.goPlayer"] = Skip, ["Boss.pathLists"] = Skip,
        ["GoogleMobileAdsDemoScript.applinkURL"] = (w, c, i) => "https://apps.example/marketing-app",
        ["GoogleMobileAdsDemoScript.marketingAppName"] = (w, c, i) => "Marketing App",
        ["GoogleMobileAdsDemoScript.storePageURL"] = (w, c, i) => "https://store.example/apps/this-game",
        ["GoogleMobileAdsDemoScript.developerPageURL"] = (w, c, i) => "https://store.example/developer",
        ["MainBaseManager.moreGamesLink"] = (w, c, i) => new[] { "https://store.example/apps/game-1", "https://store.example/apps/game-2", "https://store.example/apps/game-3" },
        ["SurvivePanel.timerCounter"] = (w, c, i) => 11f,
        ["HeaderPanel.titleTxt"] = (w, c, i) =>
        {
            var title = Wiring.Child<Text>(c.transform, "titleTxt");
            title.text = "Home Base";
            return title;
        },
        ["HeaderPanel.backShopObj"] = (w, c, i) => Wiring.Child(c, "backShopObj", false),
        ["HeaderPanel.backMissionObj"] = (w, c, i) => Wiring.Child(c, "backMissionObj", false),
        ["SettingPanel.creditObj"] = (w, c, i) => Wiring.Child(c, "creditObj", false),
        ["DailyMission.priceGold[]"] = Inactive, ["DailyMission.priceFuelTank[]"] = Inactive,
        ["DailyMission.targetMissionValue"] = (w, c, i) => new int[3],
        ["DailyMission.particleYellow"] = (w, c, i) => Effect("ParticleYellow"),
        ["DailyMission.particleRed"] = (w, c, i) => Effect("ParticleRed"),
        ["FreeCoins.tickMark[]"] = (w, c, i) =>
        {
            var tick = Wiring.Child<RawImage>(c.transform, "tickMark" + i);
            // Every tick mark starts disabled.
            tick.enabled = false;
            return tick;
        },
        ["SelectMission.missionImg[]"] = (w, c, i) =>
        {
            // Element i is the image named Mission(i+1) with a hidden Number text, so element 0 is
            // Mission1, labelled "1".
            var img = Wiring.Child<RawImage>(c.transform, "Mission" + (i + 1));
            var number = Wiring.Child<Text>(img.transform, "Number");
            number.text = (i + 1).ToString();
            number.enabled = false;
            return img;
        },
        ["ShopPanel.goldShop"] = (w, c, i) => Tab(w.Get<GoldPanel>(), c),
        ["ShopPanel.coinShop"] = (w, c, i) => Tab(w.Get<CoinPanel>(), c),
        ["ShopPanel.fuelTankShop"] = (w, c, i) => Tab(w.Get<FuelPanel>(), c),
        ["ShopPanel.trucksShop"] = (w, c, i) => Tab(w.Get<TrucksPanel>(), c),
        ["BTScale.parentsize"] = ScreenCanvas, ["Indicator.canvasRectT"] = ScreenCanvas,
        ["BTScale.realwidth"] = (w, c, i) => 300f, ["BTScale.realheight"] = (w, c, i) => 120f,
        ["PlayAreaManager.launchersObj"] = (w, c, i) => w.Get<Launchers>().gameObject,
        ["PlayAreaManager.Missions[]"] = (w, c, i) =>
        {
            // Port's missions are numbered 31 to 60 and every other scene's 1 to 30; with 30
            // elements, element 0 in Port is Mission31.
            int first = Engine.ActiveScene == "Port" ? 31 : 1;
            var go = Wiring.Child(c, "Mission" + (first + i), false);
            // The script type is found by name (Mission31 and so on) in PlayerCar's assembly and
            // given its missionNo. It is then wired so that its own fields, such as bombObject and
            // boss, come from Makers.
            var mission = go.AddComponent(typeof(PlayerCar).Assembly.GetType("Mission" + (first + i)));
            mission.GetType().GetField("missionNo").SetValue(mission, first + i);
            w.Wire(mission);
            return go;
        },
        ["Mission10.bombObject"] = Bomb, ["Mission20.bombObject"] = Bomb, ["Mission30.bombObject"] = Bomb,
        ["Mission40.bombObject"] = Bomb, ["Mission50.bombObject"] = Bomb, ["Mission60.bombObject"] = Bomb,
        ["Mission10.boss"] = BossPrefab, ["Mission20.boss"] = BossPrefab, ["Mission30.boss"] = BossPrefab,
        ["Mission40.boss"] = BossPrefab, ["Mission50.boss"] = BossPrefab, ["Mission60.boss"] = BossPrefab,
        ["ObstaclePooling.Obstacle[]"] = (w, c, i) => ObstacleGroup(c, i),
        ["ObstaclePooling.powerUpObjects[]"] = (w, c, i) => PowerUp(c, i),
        ["CoinPooling.Obstacle[]"] = (w, c, i) =>
        {
            // Coin groups are Obstacle objects that hold only a coin row, on the side chosen by
            // the group index.
            var group = Wiring.Child(c, "CoinGroup" + i, false);
            group.AddComponent<Obstacle>();
            CoinRow(group.transform, i);
            return group;
        },
        ["CoinPooling.powerUpBomb"] = (w, c, i) =>
        {
            // The rocket pick-up holds a trigger tagged RocketBomb.
            var bomb = Wiring.Child(c, "RocketPickUp", false);
            Trigger(Wiring.Child(bomb.transform, "RocketBomb"), "RocketBomb");
            return bomb;
        },
        ["Launchers.rockets[]"] = (w, c, i) =>
        {
            // Each launcher rocket starts hidden, tagged Rocket, with a collider, breakable pieces
            // and a Smoke particle system.
            var rocket = Wiring.Child(c, "Rocket" + i, false);
            rocket.tag = "Rocket";
            rocket.AddComponent<Rocket>();
            rocket.AddComponent<VisCircle.PowerUpAnimation>();
            rocket.AddComponent<BoxCollider>();
            Breakable(rocket.transform);
            Wiring.Child<ParticleSystem>(rocket.transform, "Smoke");
            return rocket;
        },
        ["Launchers.rocketPoints[]"] = (w, c, i) =>
        {
            var point = Wiring.Child(c, "RocketWarning" + i, false);
            // Each warning point carries an Indicator, wired at once so that its canvasRectT gets
            // a screen-sized canvas.
            w.Wire(point.AddComponent<Indicator>());
            return point;
        },
        ["PlayerCar.blast"] = (w, c, i) => Effect("Blast"),
        ["PlayerCar.emojis[]"] = (w, c, i) => Effect("Emoji" + i),
        ["PlayerCar.particles[]"] = (w, c, i) => Effect("Particle" + i),
        ["PlayerCar.magnet"] = (w, c, i) =>
        {
            var magnet = Wiring.Child(c, "Magnet", false);
            // The magnet's trigger reaches 8 units, and its Magnet targets the car's transform.
            Trigger(magnet, null).contactRadius = 8;
            magnet.AddComponent<Magnet>().target = c.transform;
            return magnet;
        },
        ["PlayerCar.booster"] = (w, c, i) => Wiring.Child(c, "Booster", false),
        ["PlayerCar.rocketAttack"] = (w, c, i) =>
        {
            var rocket = Wiring.Child(c, "PlayerRocket", false);
            // The rocket attack triggers within 3 units, moves at speed 100 and has its own blast
            // effect. The playerRocket maker reads this object back through rocketAttack, so that
            // field must already be set when it runs.
            Trigger(rocket, null).contactRadius = 3;
            var script = rocket.AddComponent<PlayerRocket>();
            script.speed = 100;
            script.blast = Effect("RocketBlast");
            return rocket;
        },
        ["PlayerCar.playerRocket"] = (w, c, i) => ((PlayerCar)c).rocketAttack.GetComponent<PlayerRocket>(),
        ["Destroy.fire"] = (w, c, i) => Effect("Fire"),
        ["Boss.pathManagers[]"] = (w, c, i) =>
        {
            // Five paths, each with two waypoints at z 0 and -80 and x = (i - 2) * 4, so paths 0
            // to 4 run at x -8, -4, 0, 4 and 8.
            var path = Wiring.Child<PathManager>(c.transform, "Path" + i);
            path.waypoints = new[] { 0f, -80f }.Select(z =>
            {
                var point = Wiring.Child(path.transform, "Waypoint").transform;
                point.localPosition = new Vector3((i - 2) * 4, 0, z);
                return point;
            }).ToArray();
            return path;
        },
        ["Boss.splineMoveRocket_1"] = BossRocketObject, ["Boss.splineMoveRocket_2"] = BossRocketObject,
        ["Boss.smallLaser[]"] = (w, c, i) => Laser(c, "SmallLaser", i),
        ["Boss.bigLaser[]"] = (w, c, i) => Laser(c, "BigLaser", i),
    };

    /// <summary>The pick-up a mission watches is the one its Awake chose from the pool.</summary>
    static void WirePickUp(Scene scene, LoadSceneMode mode)
    {
        // Scenes without an ObstaclePooling, such as Start and Main_Screen, are left alone.
        var pool = Object.FindObjectOfType<ObstaclePooling>();
        if (pool == null) return;
        // Only active Mission scripts get the three pick-up fields, all pointing at the one chosen
        // pool item; ?. skips a mission that lacks a field.
        foreach (var mission in Engine.LiveComponents().Where(c => c.gameObject.activeInHierarchy && c.GetType().Name.StartsWith("Mission")))
            foreach (var name in new[] { "shieldObject", "magnetObject", "pumpkinObject" })
                mission.GetType().GetField(name)?.SetValue(mission, pool.powerUpObjects[pool.powerItem].transform);
    }

    static GameObject Tab(Component tab, Component shop)
    {
        // The shop panel moves under the shop with its local layout kept, and since ShopPanel
        // starts inactive, it starts hidden with it.
        tab.transform.SetParent(shop.transform, false);
        return tab.gameObject;
    }

    /// <summary>
    /// Every numbered boss mission gets the CoinPooling rocket pick-up as its bomb, so they all
    /// share that one object in a scene.
    /// </summary>
    static object Bomb(Wiring w, Component c, int i) { return w.Get<CoinPooling>().powerUpBomb.transform; }

    static BoxCollider Trigger(GameObject go, string tag)
    {
        // A null tag leaves the object's tag as it is.
        if (tag != null) go.tag = tag;
        var collider = go.AddComponent<BoxCollider>();
        collider.isTrigger = true;
        return collider;
    }

    static void Breakable(Transform parent)
    {
        var pieces = Wiring.Child(parent, "Pieces");
        pieces.AddComponent<MeshSplit>();
        pieces.AddComponent<MeshRenderer>();
    }

    static object ScreenCanvas(Wiring w, Component c, int i)
    {
        // The canvas child is sized to the current screen, for BTScale and Indicator.
        var rect = (RectTransform)Wiring.Child(c, "Canvas").transform;
        rect.sizeDelta = new Vector2(Screen.width, Screen.height);
        return rect;
    }

    /// <summary>A row of coins along a side lane (group i's side), each its own Coins with a Coin trigger.</summary>
    static void CoinRow(Transform group, int i)
    {
        for (int k = 0; k < CoinsInARow; k++)
        {
            var coins = Wiring.Child(group, "Coins");
            // Even groups put coins at x 4 and odd ones at x -4, spaced 1.4 apart along z, so a
            // row of 15 runs from z 0 to 19.6.
            coins.transform.localPosition = new Vector3(i % 2 == 0 ? 4 : -4, 0, k * 1.4f);
            coins.AddComponent<Coins>();
            var coin = Wiring.Child(coins.transform, "Coin");
            Trigger(coin, "Coin").contactRadius = 0.5f;
            coin.AddComponent<MeshRenderer>();
            coin.AddComponent<VisCircle.PowerUpAnimation>();
        }
    }

    static GameObject ObstacleGroup(Component pool, int i)
    {
        // Each obstacle group holds a Block tagged Obstacle, a coin row, a Wall and a Bomb; the
        // block and the bomb are breakable.
        var group = Wiring.Child(pool, "ObstacleGroup" + i, false);
        group.AddComponent<Obstacle>();
        var block = Wiring.Child(group.transform, "Block");
        block.tag = "Obstacle";
        block.AddComponent<BoxCollider>();
        Breakable(block.transform);
        CoinRow(group.transform, i);
        Wiring.Child(group.transform, "Wall").AddComponent<BoxCollider>().tag = "Wall";
        var bomb = Wiring.Child(group.transform, "Bomb");
        bomb.tag = "Bomb";
        bomb.AddComponent<BoxCollider>();
        Breakable(bomb.transform);
        return group;
    }

    static GameObject PowerUp(Component pool, int i)
    {
        var item = Wiring.Child(pool, "PowerUp" + i, false);
        // Slots follow PowerUps, which also has 12 entries. The pumpkin, slot 4, is itself the
        // trigger and can split, while the other slots put a trigger child named and tagged for
        // the slot, e.g. slot 5 a FuelTank child.
        if (PowerUps[i] == "Pumpkin")
        {
            Trigger(item, "Pumpkin");
            item.AddComponent<MeshSplit>();
            item.AddComponent<MeshRenderer>();
        }
        else
        {
            Trigger(Wiring.Child(item.transform, PowerUps[i]), PowerUps[i]);
        }
        return item;
    }

    static object BossPrefab(Wiring w, Component c, int i)
    {
        // The boss prefab gets a trigger of radius 5, a Rigidbody and its own Wiring, so its
        // paths, lasers and rockets come from Makers.
        return Engine.MakeAsset(() =>
        {
            var go = new GameObject("Boss") { tag = "Boss" };
            Trigger(go, "Boss").contactRadius = 5;
            go.AddComponent<Rigidbody>();
            var boss = go.AddComponent<Boss>();
            new Wiring(Makers, Sizes).Wire(boss);
            return go;
        });
    }

    static object BossRocketObject(Wiring w, Component c, int i)
    {
        var rocket = Wiring.Child(c, "BossRocket", false);
        Trigger(rocket, null);
        rocket.AddComponent<BossRocket>();
        // The field receives the splineMove component rather than the object.
        return rocket.AddComponent<splineMove>();
    }

    static LaserBoss Laser(Component boss, string name, int i)
    {
        var laser = Wiring.Child<LaserBoss>(boss.transform, name + "Emitter" + i);
        // The four emitters sit 6 apart at x = (i - 1.5) * 6, that is -9, -3, 3 and 9.
        laser.transform.localPosition = new Vector3((i - 1.5f) * 6, 0, 0);
        var beam = Wiring.Child(laser.transform, name, false);
        // The beam starts hidden, with a trigger, a transparent unlit material and a Laser script.
        Trigger(beam, null);
        beam.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Unlit/Transparent"));
        beam.AddComponent<Laser>();
        return laser;
    }

    static GameObject PlayerCarPrefab(int truck)
    {
        return Engine.MakeAsset(() =>
        {
            // Each car prefab is tagged Player, and its collider reaches 1 unit.
            var go = new GameObject("PlayerCar" + truck) { tag = "Player" };
            go.AddComponent<Rigidbody>();
            go.AddComponent<BoxCollider>().contactRadius = 1;
            var controller = go.AddComponent<SolidController>();
            // Engine force rises by 20 per truck: truck 0 has 200 and truck 5 has 300.
            controller.EngineForce = 200 + 20 * truck;
            var car = go.AddComponent<PlayerCar>();
            var wiring = new Wiring(Makers, Sizes);
            // The controller and then the car are wired from a shared Wiring; the body and door
            // carry Destroy scripts, whose fire comes from Makers.
            wiring.Wire(controller);
            wiring.Wire(car);
            var body = Wiring.Child(go.transform, "Body");
            body.AddComponent<MeshSplit>();
            body.AddComponent<MeshRenderer>();
            wiring.Wire(body.AddComponent<Destroy>());
            wiring.Wire(Wiring.Child(go.transform, "Door").AddComponent<Destroy>());
            return go;
        });
    }

    /// <summary>Registers the scenes and prefabs; call once per run, after Engine.Reset.</summary>
    public static void Register()
    {
        // Wiring leaves the pick-up fields of all 60 missions unset, because WirePickUp fills them
        // once the scene has loaded.
        foreach (var name in new[] { "shieldObject", "magnetObject", "pumpkinObject" })
            for (int n = 1; n <= 60; n++) Makers["Mission" + n + "." + name] = Skip;
        // Removing the handler before adding it keeps a single handler, even though every Host
        // calls Register again.
        SceneManager.sceneLoaded -= WirePickUp;
        SceneManager.sceneLoaded += WirePickUp;
        // Truck prefabs are reached by path, from PlayerVehicle/PlayerCar0 up to PlayerCar5.
        for (int truck = 0; truck < Trucks; truck++)
            Resources.Add("PlayerVehicle/PlayerCar" + truck, PlayerCarPrefab(truck));

        Engine.AddScene("Start", () => Build(w =>
        {
            w.Add<BGSound>();
            w.Add<ExistingDBScript>();
            w.Add<Leaderboard>();
            w.Add<GoogleMobileAdsDemoScript>();
            w.Add<StartPanel>();
            w.Add<UtilityMessagePanel>(panel: true);
        }));
        Engine.AddScene("Loading", () => Build(w => w.Add<Loading>()));
        Engine.AddScene("Main_Screen", () => Build(w =>
        {
            w.AddCamera();
            w.Add<MainBaseManager>();
            // The header is the only Main_Screen panel that is added open.
            w.Add<HeaderPanel>(panel: true, open: true);
            // ShopPanel is added inactive; the goldShop, coinShop, fuelTankShop and trucksShop
            // makers later move the four shop panels under it.
            w.Add<ShopPanel>().gameObject.SetActive(false);
            w.Add<GoldPanel>();
            w.Add<CoinPanel>();
            w.Add<FuelPanel>();
            w.Add<TrucksPanel>();
            w.Add<RewardPanel>(panel: true);
            w.Add<DailyBonus>(panel: true);
            w.Add<DailyMission>(panel: true);
            w.Add<DailyRewards>();
            w.Add<SettingPanel>(panel: true);
            w.Add<FBFriendsPanel>(panel: true);
            w.Add<ExitPanel>(panel: true);
            w.Add<UtilityMessagePanel>(panel: true);
            w.Add<FreeCoins>(panel: true);
            w.Add<Marketing>();
            w.Add<SelectMission>(panel: true);
            w.Add<RateUS>(panel: true);
            w.Add<BTScale>();
            // Main_Screen also gets plain objects with colliders under these names.
            foreach (var name in new[] { "Garage_Building", "Map", "Shop", "Billboard", "Challenges", "Reward", "Sharing" })
                new GameObject(name).AddComponent<BoxCollider>();
        }));
        Engine.AddScene("Garage", () => { });
        // Halloween and Port share one builder; within it, only the mission numbering in the
        // PlayAreaManager.Missions maker tells them apart.
        Engine.AddScene("Halloween", PlayScene);
        Engine.AddScene("Port", PlayScene);
    }

    static void PlayScene()
    {
        Build(w =>
        {
            w.AddCamera().gameObject.AddComponent<ParallelCamera>();
            w.Add<DemonstratorManager>();
            w.Add<MotionBlur>();
            w.Add<ObstaclePooling>();
            w.Add<CoinPooling>();
            w.Add<Launchers>();
            w.Add<PlayMenuPanel>();
            w.Add<PausePanel>(panel: true);
            w.Add<CompletePanel>(panel: true);
            w.Add<FailedPanel>(panel: true);
            w.Add<SurvivePanel>().gameObject.SetActive(false);
            w.Add<UtilityMessagePanel>(panel: true);
            w.Add<RateUS>(panel: true);
            w.Add<FPSDisplay>();
            w.Add<MapPooling>();
            w.Add<PlayAreaManager>();
        });
    }

    static void Build(System.Action<Wiring> add)
    {
        // Each scene gets its own Wiring. add registers the scripts first and WireAll fills their
        // fields afterwards, so a maker such as ShopPanel's w.Get<GoldPanel>() finds a panel added
        // after ShopPanel.
        var wiring = new Wiring(Makers, Sizes);
        add(wiring);
        wiring.WireAll();
    }
}

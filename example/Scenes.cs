// The nine scenes and the Resources assets: only the objects that the scripts look up, bind or tap.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Benchmark places menu units in this order at x = index, and each entry is parsed into the
    /// unit enum by name, so every entry must be a unit member name or Enum.Parse throws.
    /// </summary>
    static readonly string[] Types = { "sword", "barbarian", "spear", "archer", "mage", "medic" };
    /// <summary>
    /// Each Common call sets this field and AdCam reads it, so a builder must call Common before
    /// AdCam.
    /// </summary>
    static GameObject cam;

    /// <summary>
    /// Nine scene builders are registered by name. Every sfx value gets a clip at
    /// "Sounds/SFX/&lt;value&gt;", each music track gets a clip under "Sounds/Music/", and the
    /// prefab builders are registered last. EndScene is a single full-screen button.
    /// </summary>
    public static void Register()
    {
        Player.RegisterScene("MainMenu", MainMenuScene);
        Player.RegisterScene("Map", MapScene);
        Player.RegisterScene("Game", GameScene);
        Player.RegisterScene("Store", StoreScene);
        Player.RegisterScene("Benchmark", BenchmarkScene);
        Player.RegisterScene("Results", ResultsScene);
        Player.RegisterScene("ShowCase", ShowCaseScene);
        Player.RegisterScene("EndScene", () => Btn("EndScene", Common(), 640, 960));
        Player.RegisterScene("Credits", CreditsScene);
        foreach (sfx s in Enum.GetValues(typeof(sfx))) Resources.Register("Sounds/SFX/" + s, new AudioClip(s.ToString()));
        foreach (string m in new[] { "Battle1", "Battle2", "Battle3", "Map", "BossLevel", "Store" })
            Resources.Register("Sounds/Music/" + m, new AudioClip(m));
        Prefabs();
    }

    /// <summary>
    /// The parent is set before the local position and scale are reset, so a child sits at its
    /// parent's origin at scale 1. Components are added in the order given.
    /// </summary>
    static GameObject Make(string name, GameObject parent, params Type[] types)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        foreach (Type t in types) go.AddComponent(t);
        return go;
    }

    /// <summary>
    /// At sets the local position and returns the same object so calls can be chained; z defaults
    /// to 0.
    /// </summary>
    static GameObject At(this GameObject go, float x, float y, float z = 0)
    {
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// Off deactivates the object. Commands.Find and Show skip inactive objects, so these cannot be
    /// tapped or listed until something activates them.
    /// </summary>
    static GameObject Off(this GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Get reuses an existing component or adds one, so a SpriteRenderer already present in the
    /// types list is not added twice.
    /// </summary>
    static T Get<T>(this GameObject go) where T : Component
    {
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    static GameObject Sprite(string name, GameObject parent, float w = 128, float h = 128, params Type[] types)
    {
        var go = Make(name, parent, types);
        // The sprite takes the object's name and the given width and height, which default to 128.
        go.Get<SpriteRenderer>().sprite = new Sprite(name, w, h);
        return go;
    }

    /// <summary>
    /// The renderer is disabled but the object stays active, so Find still reaches it while Show
    /// prints no sprite= for it.
    /// </summary>
    static SpriteRenderer Hidden(string name, GameObject parent, float w = 128, float h = 128)
    {
        var sr = Sprite(name, parent, w, h).Get<SpriteRenderer>();
        sr.enabled = false;
        return sr;
    }

    /// <summary>
    /// A button is a sprite with a BoxCollider2D and a Button, added in that order.
    /// </summary>
    static GameObject Btn(string name, GameObject parent, float w = 128, float h = 128)
    {
        return Sprite(name, parent, w, h, typeof(BoxCollider2D), typeof(Button));
    }

    static TextMesh Text(string name, GameObject parent, string text = "")
    {
        var tm = Make(name, parent).Get<TextMesh>();
        tm.text = text;
        return tm;
    }

    static Animator Anim(this GameObject go, params object[] events)
    {
        var an = go.Get<Animator>();
        // The events are read as flat triples of string, number and string and passed to AddEvent,
        // so their count must be a multiple of three. Convert.ToSingle accepts ints such as 1 as
        // well as floats. The bomb's list gives ("Boom", 0.3, "Smash") and ("Boom", 1, "Poof").
        for (int i = 0; i < events.Length; i += 3) an.AddEvent((string)events[i], Convert.ToSingle(events[i + 1]), (string)events[i + 2]);
        return an;
    }

    /// <summary>
    /// Every scene gets an orthographic camera at z -10 tagged MainCamera and a SoundManager with
    /// three AudioSources. A music clip is set only when a name is given. The returned "Graphics"
    /// root is handed to the CameraScaler, and builders put their UI under it.
    /// </summary>
    static GameObject Common(string music = null)
    {
        cam = Make("Main Camera", null, typeof(Camera), typeof(CameraScaler)).At(0, 0, -10);
        cam.tag = "MainCamera";
        cam.GetComponent<Camera>().orthographic = true;
        var sm = Make("SoundManager", null, typeof(SoundManager)).GetComponent<SoundManager>();
        sm.music = Make("Music", sm.gameObject, typeof(AudioSource)).GetComponent<AudioSource>();
        sm.SFX = Make("SFX", sm.gameObject, typeof(AudioSource)).GetComponent<AudioSource>();
        sm.overSFX = Make("OverSFX", sm.gameObject, typeof(AudioSource)).GetComponent<AudioSource>();
        if (music != null) sm.music.clip = new AudioClip(music);
        var g = Make("Graphics", null);
        cam.GetComponent<CameraScaler>().graphics = g.transform;
        return g;
    }

    static void AdCam()
    {
        // The ad camera is a child of the scene camera at local z 10, so it sits at world z 0 when
        // the camera is at -10. Its ad button is at y -4.3.
        var ad = Make("AdCamera", cam, typeof(AdCamera)).At(0, 0, 10);
        ad.GetComponent<AdCamera>().theAd = Btn("MyAdd", ad, 640, 100).At(0, -4.3f);
    }

    static void Dimm(GameObject g)
    {
        // The dimmer sits at z -1 and its component is wired to its own renderer and animator.
        var d = Sprite("Dimm", g, 4, 4, typeof(Animator), typeof(Dimm)).At(0, 0, -1).GetComponent<Dimm>();
        d.sprite = d.GetComponent<SpriteRenderer>();
        d.anim = d.GetComponent<Animator>();
    }

    static void SlideMenu(GameObject g, params string[] buttons)
    {
        var menu = Btn("SlideMenu", g, 200, 120);
        float y = -1.2f;
        // The menu buttons stack downward, and y is decremented before use, so the first sits at
        // -2.3, the next at -3.4, then -4.5 and so on.
        foreach (string b in buttons) Btn(b, menu, 180, 100).At(0, y -= 1.1f);
    }

    static void MainMenuScene()
    {
        var g = Common("MenuMusic");
        var loading = Sprite("Loading", g, 640, 960);
        Btn("ButtonPlay", g, 300, 120).At(0, -2.5f);
        // MainMenu is given the Loading sprite's transform.
        Make("MainMenu", null, typeof(MainMenu)).GetComponent<MainMenu>().loading = loading.transform;
        Make("CrystalClock", null, typeof(CrystalCounter));
        var ga = Make("Analytics", null, typeof(GoogleAnalytics)).GetComponent<GoogleAnalytics>();
        ga.propertyID = "UA-00000000-1";
        ga.bundleID = "com.example.gol";
        ga.appName = "Game";
        ga.appVersion = "1.0";
    }

    static void MapScene()
    {
        var g = Common();
        AdCam();
        PopUp(g, false); // LvlPopUp starts before MapManager, the scripts' execution order
        // MapManager's object carries the collider and is the parent of the background, points and
        // door.
        var map = Make("Map", null, typeof(BoxCollider2D), typeof(MapManager));
        var mm = map.GetComponent<MapManager>();
        // The 3200-wide background is centred at x 16, roughly the middle of the point row and the
        // door at 31.
        Sprite("Background", map, 3200, 960).At(16, 0);
        Make("TopLeft", map);
        mm.theLvls = new List<Transform>();
        for (int i = 0; i < 20; i++)
        {
            // The points alternate at y -1 (even i) and y 1, with x = 1.2 + 1.5i. Point1 is at
            // (1.2, -1) and Point20 at (29.7, 1). Each trail is offset 0.75 toward the next point.
            var point = Make("Point" + (i + 1), map).At(1.2f + 1.5f * i, i % 2 == 0 ? -1 : 1);
            Sprite("Trail", point, 150, 20).At(0.75f, 0);
            mm.theLvls.Add(point.transform);
        }
        // The door lies past the last point and starts inactive.
        mm.mapDoor = Btn("MapDoor", map, 256, 256).At(31, 0).Off();
        var downLeft = Make("DownLeft", g);
        mm.coinFrame = Make("CoinFrame", downLeft).transform;
        mm.coins = Text("Coins", mm.coinFrame.gameObject);
        Btn("CoinsIcon", downLeft, 64, 64).At(0.4f, 0.4f);
        var downRight = Make("DownRight", g);
        mm.crystals = Text("Crystals", downRight);
        Btn("CrystalIcon", downRight, 64, 64).At(-0.4f, 0.4f);
        mm.crystalTimer = Make("CrystalTimer", g).transform;
        mm.crystalBar = Sprite("Bar", mm.crystalTimer.gameObject, 200, 20).transform;
        mm.crystalCounter = Text("Time", mm.crystalTimer.gameObject);
        var up = Make("UpRight", g);
        float x = 0;
        // The five buttons sit at x -0.7, -1.4, -2.1, -2.8 and -3.5, all at y -0.5.
        foreach (string cheat in new[] { "Pouch", "Pork", "HeroFire", "Panty", "Burger" }) Btn(cheat, up, 64, 64).At(x -= 0.7f, -0.5f);
        var magnet = Sprite("Magnet", up, 64, 128, typeof(BoxCollider2D), typeof(Animator), typeof(Magnet)).At(-0.5f, -1.5f);
        var bomb = Sprite("Bomb", up, 64, 64, typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(Magnet)).At(-0.5f, -2.2f);
        bomb.GetComponent<Rigidbody2D>().isKinematic = true;
        // The bomb has no Animator among its types, so Anim adds one here.
        bomb.Anim("Boom", 0.3f, "Smash", "Boom", 1f, "Poof");
        // Both Magnet components get the same cross-references, so each reaches the other. Both
        // get the magnet's Animator, not the bomb's.
        foreach (var m in new[] { magnet.GetComponent<Magnet>(), bomb.GetComponent<Magnet>() })
        {
            m.magnet = magnet.GetComponent<Magnet>();
            m.bomb = bomb.GetComponent<Magnet>();
            m.anim = magnet.GetComponent<Animator>();
        }
        var crown = Btn("Crown", up, 96, 64).At(-1.5f, -1.5f);
        crown.AddComponent<Rigidbody2D>().isKinematic = true;
        var cp = Sprite("CrystalPopUp", g, 500, 400, typeof(BoxCollider2D), typeof(CrystalPopUp)).GetComponent<CrystalPopUp>();
        cp.frame = cp.GetComponent<SpriteRenderer>();
        cp.cost = Text("Cost", cp.gameObject);
        // Names such as "6)CrystalCancel" are kept exactly as written because Find matches names
        // literally.
        Btn("6)CrystalCancel", cp.gameObject).At(-1, -1.2f);
        Btn("7)BuyCrystal", cp.gameObject).At(1, -1.2f);
        mm.crystalPopUp = cp;
        SlideMenu(g, "Menu", "Store", "InfoBook", "ShowAchievements", "LeaderBoard", "About", "Benchmark");
        Dimm(g);
    }

    /// <summary>
    /// This builder is shared by the map (game false) and the battle (game true). The unit list
    /// order here is sword, spear, barbarian, archer, mage, medic, which differs from Types.
    /// </summary>
    static void PopUp(GameObject g, bool game)
    {
        var p = Make("PopUp", g, typeof(BoxCollider2D), typeof(LvlPopUp));
        var lp = p.GetComponent<LvlPopUp>();
        lp.col = p.GetComponent<BoxCollider2D>();
        lp.flag = Sprite("Flag", p, 560, 760);
        lp.levelLabel = Text("LevelLabel", p);
        lp.logoSprite = Sprite("Logo", p).GetComponent<SpriteRenderer>();
        lp.logo = lp.logoSprite.gameObject.Anim();
        var army = Make("Army", p);
        lp.Units = new List<SpriteRenderer>();
        foreach (string u in new[] { "sword", "spear", "barbarian", "archer", "mage", "medic" }) lp.Units.Add(Hidden(u, army, 64, 64));
        lp.score = Text("Score", p);
        lp.hiScore = Text("HiScore", p);
        lp.hiScoreShine = Sprite("HiScoreShine", p).Off();
        lp.hiShare = Btn("FbHiShare", p).Off();
        lp.achievements = Make("Achievements", p);
        lp.achievementLabels = new List<TextMesh>();
        lp.achievementResults = new List<TextMesh>();
        lp.badges = new List<Animator>();
        lp.badgeAchievements = new List<Animator>();
        // The three achievement slots stack at y 0, -1 and -2 (1 - i). Each holds a label, a
        // result and a badge button whose icon child has its own Animator.
        for (int i = 1; i <= 3; i++)
        {
            var slot = Make("Achievement" + i, lp.achievements).At(0, 1 - i);
            lp.achievementLabels.Add(Text("Label", slot));
            lp.achievementResults.Add(Text("Result", slot));
            var badge = Btn("Badge" + i, slot, 96, 96).At(-2, 0);
            lp.badges.Add(badge.Anim());
            lp.badgeAchievements.Add(Sprite("Icon", badge, 64, 64).Anim());
        }
        lp.victory = Hidden("Victory", p, 400, 200);
        lp.defeat = Hidden("Defeat", p, 400, 200);
        lp.effect = Sprite("Poof", p, 400, 400, typeof(Poof)).Anim("Victory", 1f, "Badges", "Defeat", 1f, "CrystalExplode");
        var frame = Make("CrystalFrame", p).Off();
        var crystal = Sprite("Crystal", frame, 128, 128, typeof(Cystal));
        // The crystal's Animator is disabled after its three events are registered under an empty
        // state name.
        crystal.Anim("", 0.5f, "Crack1", "", 1f, "Crack2", "", 1.5f, "CreateShards").enabled = false;
        lp.crystal = crystal.GetComponent<Cystal>();
        lp.crystals = Text("Crystals", frame);
        // The retry, back and battle buttons are parented to the scene root g, not the pop-up. The
        // map arrows start off.
        if (game)
        {
            lp.retry = Btn("Retry", g, 200, 120).GetComponent<Button>();
            lp.retry.gameObject.Anim();
            lp.buttonBack = Btn("Back", g, 200, 120).GetComponent<Button>();
            lp.buttonBack.gameObject.Anim();
        }
        else
        {
            lp.battle = Btn("Battle", g, 256, 128).GetComponent<Button>();
            lp.battle.gameObject.Anim();
            lp.nextLevel = Btn("NextLevel", p, 96, 96).At(2.4f, 0).Off();
            lp.previousLevel = Btn("PreviousLevel", p, 96, 96).At(-2.4f, 0).Off();
            Btn("MapPopUp", p, 96, 96).At(2.4f, 3.4f);
        }
    }

    /// <summary>
    /// Enemy and Units are empty top-level roots. LevelBuilder loads its prefabs through
    /// Resources.Load, which reads the builders registered in Prefabs, so Register must run before
    /// this scene is built.
    /// </summary>
    static void GameScene()
    {
        var g = Common();
        AdCam();
        var ui = Make("UI", g, typeof(UIManager)).GetComponent<UIManager>();
        var tab = Sprite("EnemyTab", ui.gameObject, 640, 180, typeof(Animator));
        ui.enemyTab = tab.transform;
        ui.enemyHeart = Sprite("EnemyHeart", tab, 64, 64).At(-2.5f, 0).transform;
        ui.enemyLife = Text("EnemyLife", tab);
        // The Score text is a child of the ScoreTab sprite, built inline.
        ui.score = Text("Score", Sprite("ScoreTab", ui.gameObject, 200, 80));
        var bar = Sprite("Bar", ui.gameObject, 640, 140);
        ui.myBar = bar.transform;
        ui.bar = bar.Anim();
        ui.heart = Text("Heart", bar);
        ui.coin = Sprite("CoinCounter", bar, 64, 64).At(2.5f, 0).transform;
        ui.turns = Text("Turns", bar);
        SlideMenu(g, "Restart", "MenuFromBattle", "ShowAchievements", "LeaderBoard");
        PopUp(g, true);
        Dimm(g);
        Make("Enemy", null);
        Make("Units", null);
        var logic = Make("Logic", null, typeof(AIManager), typeof(BotManager), typeof(Swype), typeof(LevelBuilder));
        var lb = logic.GetComponent<LevelBuilder>();
        lb.unitPrefab = (GameObject)Resources.Load("Prefabs/Unit");
        lb.enemyPrefab = (GameObject)Resources.Load("Prefabs/Enemy");
    }

    static void StoreScene()
    {
        var g = Common();
        AdCam();
        var st = Make("Blacksmith", null, typeof(StoreManager)).GetComponent<StoreManager>();
        st.myCoins = Make("6)MyCoins", g).Get<TextMesh>();
        // The button is a child of a separate "7)BuyCoins" container, so its path is
        // "7)BuyCoins/BuyCoins".
        Btn("BuyCoins", Make("7)BuyCoins", g), 200, 100).At(-1, 0.5f);
        var army = Make("Army", g).At(0, -1);
        st.lines = new List<SpriteRenderer>();
        // Only Line1 to Line7 are animated and kept in st.lines. Line8 and Line9 exist as buttons
        // only. The lines sit at y = 0.45 × i inside an army placed at y -1.
        for (int i = 1; i <= 7; i++) st.lines.Add(Btn("Line" + i, army, 400, 40).At(0, 0.45f * i).Anim().GetComponent<SpriteRenderer>());
        for (int i = 8; i <= 9; i++) Btn("Line" + i, army, 400, 40).At(0, 0.45f * i);
        st.rulers = Sprite("Rulers", g, 40, 400);
        st.lineLock = Btn("LineLock", army, 400, 40).Off();
        st.lineLockLvl = Text("LineLockLvl", g);
        // Text returns a TextMesh, so it is deactivated through its gameObject.
        st.lineLockLvl.gameObject.SetActive(false);
        Btn("Arrows", g).At(-2, 2);
        st.heroButton = Btn("2)Hero", g).At(-1, 2);
        st.heroLock = Sprite("HeroLock", g).At(-1, 2).Off();
        st.heroLockLvl = Text("HeroLockLvl", st.heroLock);
        st.heroChance = Text("HeroChance", g);
        st.lifeButton = Btn("3)Life", g).At(0, 2);
        st.lifeLock = Sprite("LifeLock", g).At(0, 2).Off();
        st.lifeLockLvl = Text("LifeLockLvl", st.lifeLock);
        st.life = Text("Life", g);
        Btn("4)Crystal", g).At(1, 2);
        st.crystalsMax = Text("CrystalsMax", g);
        Text("max", st.crystalsMax.gameObject, "max");
        st.coinButton = Btn("5)Coins", g).At(2, 2);
        st.coinLock = Sprite("CoinLock", g).At(2, 2).Off();
        st.coinLockLvl = Text("CoinLockLvl", st.coinLock);
        st.coins = Text("CoinRate", g);
        Btn("FreeGold", g).At(2, -3.5f);
        Btn("1)Traptics", g, 200, 100).At(-2, -3.5f);
        var pp = Sprite("StorePopUp", g, 560, 760, typeof(StorePopUp)).GetComponent<StorePopUp>();
        var p = pp.gameObject;
        pp.frame = p.GetComponent<SpriteRenderer>();
        pp.label = Text("Label", p);
        pp.description = Text("Description", p);
        pp.amount = Text("Amount", p);
        pp.purchaseInfo = Text("PurchaseInfo", p);
        pp.purchaseResult = Text("PurchaseResult", p);
        pp.spentText = Text("SpentText", p);
        pp.preAmount = Text("PreAmount", p);
        pp.type = Sprite("Type", p).Anim();
        // Upgrade and Accept share one spot, and Accept starts off.
        pp.upgrade = Btn("10)Upgrade", p).At(1, -2.5f);
        pp.accept = Btn("11)Accept", p).At(1, -2.5f).Off();
        Btn("9)Cancel", p).At(-1, -2.5f);
        pp.offers = Make("Offers", p).Off();
        float y = 2;
        // The offers stack at y 1, 0, -1, -2 and -3 because y is decremented before use.
        foreach (string offer in new[] { "Tier1", "Tier2", "Tier3", "Tier4", "AdBlock" }) Btn(offer, pp.offers, 400, 90).At(0, y -= 1);
        pp.theLock = Make("Lock", p).At(0, -2.5f);
        pp.movableLock = Btn("PopUpLock", pp.theLock).transform;
        pp.lockLvl = Text("LockLvl", pp.theLock);
        pp.warning = Sprite("Warning", pp.theLock, 300, 60).Off().transform;
        pp.maxWarning = Sprite("MaxWarning", p, 300, 60).Off();
        // The lock is deactivated only after its children are built, some of which are already
        // off.
        pp.theLock.SetActive(false);
        st.PopUp = pp;
        var fg = Sprite("FreeGoldPopUp", g, 560, 600, typeof(FreeGoldPopUp)).GetComponent<FreeGoldPopUp>();
        var f = fg.gameObject;
        fg.frame = f.GetComponent<SpriteRenderer>();
        fg.likeCol = Btn("FBLike", f, 300, 80).At(0, 1.5f).GetComponent<BoxCollider2D>();
        fg.shareCol = Btn("FBShare", f, 300, 80).At(0, 0.5f).GetComponent<BoxCollider2D>();
        Btn("FBBrag", f, 300, 80).At(0, -0.5f);
        Btn("FBRequest", f, 300, 80).At(0, -1.5f);
        // The like and share checks start visible; the brag check starts hidden, and its status
        // text starts as "Inactive".
        fg.likeCheck = Sprite("LikeCheck", f, 40, 40).GetComponent<SpriteRenderer>();
        fg.shareCheck = Sprite("ShareCheck", f, 40, 40).GetComponent<SpriteRenderer>();
        fg.bragCheck = Hidden("BragCheck", f, 40, 40);
        fg.likeAward = Text("LikeAward", f);
        fg.shareAward = Text("ShareAward", f);
        fg.bragAward = Text("BragAward", f);
        fg.bragActive = Text("BragActive", f, "Inactive");
        st.FreeGold = fg;
        SlideMenu(g, "Menu", "InfoBook", "ShowAchievements", "LeaderBoard", "About");
        Dimm(g);
    }

    static void BenchmarkScene()
    {
        var g = Common();
        var bm = Make("BenchmarkMenu", g, typeof(BenchMarkMenuManager)).GetComponent<BenchMarkMenuManager>();
        // Each spot is an empty marker under the menu. The rows sit at y 4, 3 and 2.
        Func<string, float, float, Transform> spot = (n, x, y) => Make(n, bm.gameObject).At(x, y).transform;
        bm.benchmarkT = spot("BenchmarkOn", -2, 4);
        bm.loopsT = spot("Loops", -1, 4);
        bm.levelT = spot("Level", 0, 4);
        bm.botT = spot("Bot", 1, 4);
        bm.widthT = spot("Width", -2, 3);
        bm.myHeightT = spot("MyHeight", -1, 3);
        bm.enemyHeightT = spot("EnemyHeight", 0, 3);
        bm.enemyWaitT = spot("EnemyWait", 1, 3);
        bm.lifeT = spot("Life", -2, 2);
        bm.enemyLifeT = spot("EnemyLife", -1, 2);
        bm.heroChanceT = spot("HeroChance", 0, 2);
        foreach (bool enemy in new[] { false, true })
        {
            // MyUnits sits at y -1.5 and EnemyUnits at y 0, each offset to x -2.5. The six units
            // at local x 0 to 5 therefore span world x -2.5 to 2.5.
            var army = Make(enemy ? "EnemyUnits" : "MyUnits", g).At(-2.5f, enemy ? 0 : -1.5f);
            for (int i = 0; i < Types.Length; i++)
            {
                var mu = Sprite(Types[i], army, 96, 96, typeof(BoxCollider2D), typeof(Animator), typeof(MenuUnit)).At(i, 0).GetComponent<MenuUnit>();
                mu.type = (unit)Enum.Parse(typeof(unit), Types[i]);
                mu.enemy = enemy;
                mu.Menu = bm;
            }
        }
        // The name "BecnhmarkStart" must be used exactly as written.
        Btn("BecnhmarkStart", g, 300, 120).At(0, -3.5f);
        SlideMenu(g, "Menu");
    }

    static void ResultsScene()
    {
        var g = Common();
        var rm = Make("Results", g, typeof(ResultManager)).GetComponent<ResultManager>();
        var r = rm.gameObject;
        rm.width = Text("Width", r); rm.height = Text("Height", r); rm.enemyHeight = Text("EnemyHeight", r);
        rm.attackEvery = Text("AttackEvery", r); rm.heroChance = Text("HeroChance", r); rm.life = Text("Life", r);
        // The min, average and max texts start as "-".
        rm.enemyLife = Text("EnemyLife", r); rm.minLife = Text("MinLife", r, "-"); rm.avgLife = Text("AvgLife", r, "-");
        rm.maxLife = Text("MaxLife", r, "-"); rm.wins = Text("Wins", r); rm.minMoves = Text("MinMoves", r, "-");
        rm.avgMoves = Text("AvgMoves", r, "-"); rm.maxMoves = Text("MaxMoves", r, "-"); rm.shuffles = Text("Shuffles", r);
        rm.combos = Text("Combos", r); rm.coins = Text("Coins", r);
        // Two top-level roots each hold one hidden sprite per entry in Types.
        foreach (string side in new[] { "Units", "Enemies" })
        {
            var army = Make(side, null);
            foreach (string t in Types) Hidden(t, army, 64, 64);
        }
        SlideMenu(g, "Menu", "Benchmark");
    }

    static void ShowCaseScene()
    {
        var g = Common();
        Make("ShowCase", null, typeof(ShowCase)).GetComponent<ShowCase>().dimen = Text("Dimen", g);
        SlideMenu(g, "Menu");
    }

    static void CreditsScene()
    {
        var g = Common();
        Btn("CreditScene", g, 640, 800);
        Btn("RalvenorLink", g, 300, 80).At(0, -4);
    }

    /// <summary>
    /// A builder function is registered rather than a built object, under "Prefabs/" plus the path.
    /// </summary>
    static void Prefab(string path, Func<GameObject> build)
    {
        Resources.Register("Prefabs/" + path, build);
    }

    static void Prefabs()
    {
        Prefab("Effect", () =>
        {
            var e = Sprite("Effect", null, 128, 128, typeof(Rigidbody2D), typeof(Effect));
            var rb = e.GetComponent<Rigidbody2D>();
            rb.isKinematic = true;
            rb.gravityScale = 0;
            e.Anim("UnFreeze", 0.4f, "UnitUnfreezed", "Hit", 0.3f, "Done", "Tip", 1f, "Done",
                "normal", 0.4f, "AttackFinish", "fatal", 0.4f, "AttackFinish", "magic", 0.4f, "AttackFinish");
            return e;
        });
        foreach (string fx in new[] { "ComboFx", "ComboFxHero", "HealFx", "MageFx", "SpawnFx" })
        {
            // Each lambda captures its own copy of the effect name.
            string name = fx;
            Prefab(name, () => Make(name, null, typeof(ParticleSystem), typeof(CFX_AutoDestructShuriken)));
        }
        Prefab("Unit", () => Sprite("Unit", null, 128, 128, typeof(Animator), typeof(BoxCollider2D), typeof(Unit)));
        Prefab("Enemy", () =>
        {
            var e = Sprite("Enemy", null, 128, 128, typeof(Animator), typeof(BoxCollider2D), typeof(Enemy));
            Make("HitSpot", e).At(0, -0.4f);
            return e;
        });
        Prefab("Lvl", () =>
        {
            var l = Make("Lvl", null, typeof(BoxCollider2D), typeof(Lvl));
            var lvl = l.GetComponent<Lvl>();
            Sprite("Base", l).Anim();
            Hidden("Logo", l, 96, 96).gameObject.Anim();
            lvl.copper = Hidden("Copper", l, 32, 32);
            lvl.silver = Hidden("Silver", l, 32, 32);
            lvl.gold = Hidden("Gold", l, 32, 32);
            return l;
        });
        Prefab("Badge", () =>
        {
            var b = Sprite("Badge", null, 96, 96, typeof(Badge));
            var badge = b.GetComponent<Badge>();
            badge.sprite = b.GetComponent<SpriteRenderer>();
            badge.badgeAnim = b.Anim();
            var a = Sprite("Achievement", b, 64, 64);
            badge.achievementSprite = a.GetComponent<SpriteRenderer>();
            badge.achievementAnim = a.Anim();
            return b;
        });
        Prefab("Scroll", () =>
        {
            var s = Sprite("Scroll", null, 560, 760, typeof(BoxCollider2D), typeof(Scroll));
            var scroll = s.GetComponent<Scroll>();
            scroll.anim = s.Anim("Exit", 1f, "Die");
            scroll.anim.enabled = false;
            scroll.iconAnim = Sprite("Icon", s).Anim();
            return s;
        });
        Prefab("CrystalRefilled", () =>
        {
            var c = Sprite("CrystalRefilled", null, 500, 400, typeof(BoxCollider2D), typeof(CrystalPopUp));
            c.GetComponent<CrystalPopUp>().frame = c.GetComponent<SpriteRenderer>();
            return c;
        });
        Prefab("CrystalShards", () =>
        {
            var c = Make("CrystalShards", null, typeof(Cystal));
            // The four shards sit at (-0.2, 0.2), (0.2, 0.2), (-0.2, -0.2) and (0.2, -0.2) for i =
            // 0 to 3.
            for (int i = 0; i < 4; i++) Sprite("Shard" + (i + 1), c, 32, 32, typeof(Rigidbody2D)).At(i % 2 == 0 ? -0.2f : 0.2f, i < 2 ? 0.2f : -0.2f);
            return c;
        });
        Prefab("Shuffle", () => Sprite("Shuffle", null, 256, 256, typeof(Animator)));
        Prefab("Coin", () => Sprite("Coin", null, 48, 48, typeof(Rigidbody2D), typeof(Coin)));
        Prefab("ScorePop", () => Make("ScorePop", null, typeof(TextMesh), typeof(ScorePop)));
        Prefab("Guide", () =>
        {
            var gd = Make("Guide", null, typeof(BoxCollider2D), typeof(InstructionManager));
            var im = gd.GetComponent<InstructionManager>();
            var frame = Sprite("Frame", gd, 560, 760);
            // The frame and the title are put on layer 8; the per-subject sprites keep the default
            // layer.
            frame.layer = 8;
            im.frame = frame.GetComponent<SpriteRenderer>();
            im.Title = Text("Title", gd);
            im.Title.gameObject.layer = 8;
            // Each value of the first enum gets a child named after it, holding sprites "1" and
            // "2".
            foreach (first subject in Enum.GetValues(typeof(first)))
            {
                var s = Make(subject.ToString(), gd);
                Sprite("1", s, 500, 600);
                Sprite("2", s, 500, 600);
            }
            return gd;
        });
        Prefab("SurrenderPopUp", () =>
        {
            // The pop-up is built at (0, 10, -4).
            var s = Sprite("SurrenderPopUp", null, 500, 400, typeof(SurrenderManager)).At(0, 10, -4);
            s.GetComponent<SurrenderManager>().remaining = Text("Remaining", s);
            Btn("Surrender", s, 200, 100).At(-1, -1);
            Btn("CancelSurrender", s, 200, 100).At(1, -1);
            return s;
        });
        Prefab("InstructionList", () =>
        {
            var l = Sprite("InstructionList", null, 560, 760, typeof(InstructionListPopUp));
            var il = l.GetComponent<InstructionListPopUp>();
            il.frame = l.GetComponent<SpriteRenderer>();
            // Each item is named "GuideList" plus its argument. The Achievements entry uses
            // "GuideListAchievement", in the singular.
            Func<string, GameObject> item = n => Btn("GuideList" + n, l, 400, 60);
            il.Battle = item("Battle");
            il.Champion = item("Champion");
            il.EnemyAttack = item("EnemyAttack");
            il.Wounded = item("Wounded");
            il.Map = item("Map");
            il.Store = item("Store");
            il.Archer = item("Archer");
            il.Mage = item("Mage");
            il.Medic = item("Medic");
            il.Achievements = item("Achievement");
            Btn("ExitInstructionList", l, 96, 96);
            return l;
        });
        Prefab("AchievementProgress", () =>
        {
            var a = Sprite("AchievementProgress", null, 560, 760, typeof(AchievementProgress));
            var ap = a.GetComponent<AchievementProgress>();
            ap.badges = new List<Animator>();
            // Badges are added in enum order, and AchievementProgress.Start indexes this list by
            // (int)type. That works only while the achievement values run 0, 1, 2 and so on, in
            // declaration order.
            foreach (achievement t in Enum.GetValues(typeof(achievement))) ap.badges.Add(Sprite(t.ToString(), a, 96, 96).Anim());
            Btn("AchievementList", a, 560, 760);
            return a;
        });
    }
}

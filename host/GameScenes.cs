// The game's scenes, built in code as the Unity editor's scene files would hold them: the objects that
// the scripts find or are wired to, their public fields set, blank placeholder art. Text and Slider
// objects are named after the field that holds them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public static class GameScenes
{
    public static readonly string[] ColorNames = { "Blue", "Yellow", "Pink", "Purple" };
    static readonly Color[] colors = { new Color(0.2f, 0.8f, 1f), new Color(1f, 0.9f, 0.1f), new Color(1f, 0.1f, 0.5f), new Color(0.55f, 0.2f, 0.9f) };
    public const int SkinCount = 44;
    static AudioMixer mixer;

    /// <summary>Registers the scenes in build order and the skin prefabs under Prefabs/PlayerSkin/.</summary>
    public static void Register()
    {
        mixer = new AudioMixer { name = "MainMixer" };
        Engine.AddScene("PreloadScene", BuildPreload);
        Engine.AddScene("MenuScenes", BuildMenu);
        Engine.AddScene("GameScene", BuildGame);
        Engine.AddScene("GameOverScene", BuildGameOver);
        Engine.AddScene("SettingScene", BuildSettings);
        Engine.AddScene("StoreScene", BuildStore);
        foreach (string key in SkinNames().Select(SkinKey)) Engine.AddResource("Prefabs/PlayerSkin/" + key, Skin(key));
    }

    /// <summary>A store name's prefab key, as StoreManager saves it and PlayerMovement loads it.</summary>
    static string SkinKey(string name) { return name == "Default" ? "DefaultSkin" : "SKIN" + name; }

    /// <summary>The store's names; index 43 is the free default skin.</summary>
    public static IEnumerable<string> SkinNames()
    {
        return Enumerable.Range(1, SkinCount - 1).Select(i => i.ToString("00")).Append("Default");
    }

    static GameObject Obj(string name, float x = 0, float y = 0, Transform parent = null, string tag = "Untagged", bool active = true)
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component, new()
    {
        return Obj(name, parent: parent).AddComponent<T>();
    }

    /// <summary>A coloured placeholder sprite with a circle collider when radius is above 0.</summary>
    static GameObject Shape(string name, float x, float y, Transform parent, string tag, Color color, float radius, bool visible = true)
    {
        GameObject go = Obj(name, x, y, parent, tag);
        if (visible) go.AddComponent<SpriteRenderer>().color = color;
        if (radius > 0) go.AddComponent<Collider2D>().radius = radius;
        return go;
    }

    static ParticleSystem Particle(string name) { return Add<ParticleSystem>(name); }

    static Text Label(string name, Transform parent = null, string text = "") { var t = Add<Text>(name, parent); t.text = text; return t; }

    static Slider Bar(string name, float min, float max, Transform parent = null)
    {
        var s = Add<Slider>(name, parent);
        s.minValue = min;
        s.maxValue = max;
        s.value = min;
        return s;
    }

    static void BuildPreload()
    {
        GameObject services = Obj("GameServices");
        services.AddComponent<Ads>();
        services.AddComponent<FBManager>();
        services.AddComponent<GPlayService>();
        var preload = Add<PreloadGame>("PreloadGame");
        preload.volumeMixer = mixer;
        preload.dontDestroy = services;
        Add<StaticVarible>("StaticVarible");
    }

    static void BuildMenu()
    {
        var menu = Add<MenuManager>("MenuManager");
        menu.playSound = Add<AudioSource>("ClickSound");
        menu.preloadPanel = Obj("preloadPanel", active: false);
        menu.preloadSlider = Bar("preloadSlider", 0, 100, menu.preloadPanel.transform);
        menu.preloadText = Label("preloadText", menu.preloadPanel.transform);
        menu.bestScoreText = Label("bestScoreText");
        menu.bestScoreNameText = Label("bestScoreNameText");
        var sfx = Add<SFXManager>("SFXManager");
        sfx.GameSFX = new[] { menu.playSound };
        sfx.Music = new[] { Add<AudioSource>("Music") };
        Shape("Title", 0, 3, null, "Untagged", colors[0], 0).AddComponent<TitleHolder>();
    }

    static void BuildGame()
    {
        GameObject cam = Obj("Main Camera");
        cam.transform.position = new Vector3(0, 0, -10);
        var follow = cam.AddComponent<FollowCamera>();
        follow.smootSpeed = 5;
        Transform destroyPoint = Obj("DestroyPoint", 0, -6, cam.transform).transform;
        Shape("DeadZone", 0, -6.5f, cam.transform, "DeadZone", colors[0], 1, false);

        var score = Add<ScoreManager>("ScoreManager");
        score.ScoreText = Label("ScoreText", text: "0");
        score.scoreSfx = Add<AudioSource>("ScoreSound");
        score.scoreParticle = Particle("ScoreParticle");

        var game = Add<GameManager>("GameManager");
        game.slowTime = 2;
        game.theScoreManager = score;
        game.PauseUI = Obj("PauseUI", active: false);
        game.PauseUI.AddComponent<PauseManager>().theGameManager = game;

        var level = Add<LevelManager>("LevelManager");
        level.theScoreManager = score;

        var bonus = Add<ColorBonusManager>("ColorBonusManager");
        bonus.scoreDiamond = Pool("DiamondPool", Engine.Prefab(Diamond(0)), 5);
        bonus.switchColor = Pool("SwitcherPool", Engine.Prefab(Shape("Switcher", 0, 0, null, "ColorChanger", new Color(1, 1, 1), 0.3f)), 3);
        bonus.switchColor.poolObject.AddComponent<SwitchColor>();

        var obstacles = Add<ObstacleManager>("ObstacleManager");
        obstacles.theColorBonusManager = bonus;
        obstacles.veryEasyObstacle = new[] { Pool("VeryEasyRing", Ring("Ring", 40, 60)) };
        obstacles.easyObstacle = new[] { Pool("EasyRing", Ring("Ring", 60, 80)) };
        obstacles.MediumObstacle = new[] { Pool("MediumRing", Ring("Ring", 80, 100)), Pool("MediumSquare", Square("Square", 1.5f, 2)) };
        obstacles.HardObstacle = new[] { Pool("HardRing", Ring("Ring", 100, 130)), Pool("HardSquare", Square("Square", 2, 3)) };
        obstacles.veryHardObStacle = new[] { Pool("VeryHardRing", Ring("FastRing", 130, 160)), Pool("VeryHardSquare", Square("FastSquare", 3, 4)) };
        obstacles.testObscles = new ObstaclePooler[0];
        GameObject start = Obj("StartItem", 0, -1);
        var startProps = start.AddComponent<ObjectProperties>();
        startProps.staticSpeed = true;
        startProps.centerPoints = new Transform[0];
        startProps.upperPoints = Obj("Upper", 0, 1.5f, start.transform).transform;
        startProps.bottomPoints = Obj("Bottom", 0, -1, start.transform).transform;
        obstacles.Obstacles = new List<GameObject> { start };

        var player = Add<PlayerMovement>("Player");
        player.fCamera = follow;
        player.playerOriginPos = player.transform;
        player.jumpSfx = Add<AudioSource>("JumpSound");
        player.jumpSound = player.jumpSfx;
        player.changeColorSound = Add<AudioSource>("ChangeColorSound");
        player.explodeSound = Add<AudioSource>("ExplodeSound");
        player.changeColorParticle = Particle("ChangeColorParticle");
        player.explodeParticle = Particle("ExplodeParticle");
        Add<PlayerJump>("TapArea").player = player;

        var hand = Shape("Hand", 0, -2.8f, null, "Hand", new Color(1, 0.8f, 0.6f), 0.3f).AddComponent<StayPosition>();
        hand.desPos = destroyPoint;
        score.startingDiamondSwitcher = new[] { Diamond(0) };
    }

    static ObstaclePooler Pool(string name, GameObject prefab, int amount = 2)
    {
        var pool = Add<ObstaclePooler>(name);
        pool.poolObject = prefab;
        pool.pooledAmmount = amount;
        return pool;
    }

    static GameObject Diamond(float y)
    {
        GameObject diamond = Shape("Diamond", 0, y, null, "Score", new Color(1, 1, 1), 0.3f);
        diamond.AddComponent<ScoreDiamond>();
        return diamond;
    }

    /// <summary>Obstacle root with its stacking points: diamond at the centre, switcher below.</summary>
    static ObjectProperties Obstacle(string name, float minSpeed, float maxSpeed)
    {
        var props = Obj(name).AddComponent<ObjectProperties>();
        props.minSpeed = minSpeed;
        props.maxSpeed = maxSpeed;
        props.centerPoints = new[] { Obj("Center", 0, 0, props.transform).transform };
        props.upperPoints = Obj("Upper", 0, 3.5f, props.transform).transform;
        props.bottomPoints = Obj("Bottom", 0, -3, props.transform).transform;
        return props;
    }

    /// <summary>A wheel of four coloured quarters, three circles each, spun by a Rotator.</summary>
    static GameObject Ring(string name, float minSpeed, float maxSpeed)
    {
        ObjectProperties props = Obstacle(name, minSpeed, maxSpeed);
        props.canFlip = true;
        GameObject wheel = Obj("Wheel", parent: props.transform);
        wheel.AddComponent<Rotator>();
        for (int part = 0; part < 12; part++)
        {
            double angle = (15 + 30 * part) * Math.PI / 180;
            Shape(ColorNames[part / 3], 1.5f * (float)Math.Cos(angle), 1.5f * (float)Math.Sin(angle), wheel.transform,
                ColorNames[part / 3], colors[part / 3], 0.4f, part % 3 == 1);
        }
        return Engine.Prefab(props.gameObject);
    }

    /// <summary>Twelve circles going round a square, a quarter of its edges in each colour.</summary>
    static GameObject Square(string name, float minSpeed, float maxSpeed)
    {
        ObjectProperties props = Obstacle(name, minSpeed, maxSpeed);
        props.staticSpeed = true;
        var motion = props.gameObject.AddComponent<CircleSquareMotion>();
        motion.canFlip = true;
        motion.staticSpeed = false;
        motion.MinSpeed = minSpeed;
        motion.maxSpeed = maxSpeed;
        float[][] path = { new[] { 1.5f, -1f }, new[] { 1.5f, 0f }, new[] { 1.5f, 1f }, new[] { 1f, 1.5f }, new[] { 0f, 1.5f }, new[] { -1f, 1.5f },
            new[] { -1.5f, 1f }, new[] { -1.5f, 0f }, new[] { -1.5f, -1f }, new[] { -1f, -1.5f }, new[] { 0f, -1.5f }, new[] { 1f, -1.5f } };
        for (int part = 0; part < 12; part++)
            Shape(ColorNames[part / 3], path[part][0], path[part][1], props.transform, ColorNames[part / 3], colors[part / 3], 0.45f, part % 3 == 1)
                .AddComponent<LinearSquareMotion>();
        return Engine.Prefab(props.gameObject);
    }

    static GameObject Skin(string name)
    {
        GameObject skin = Shape(name, 0, 0, null, "Player", new Color(1, 1, 1), 0.25f);
        skin.GetComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        skin.AddComponent<Rigidbody2D>();
        var playerSkin = skin.AddComponent<PlayerSkin>();
        playerSkin.colors = colors.ToList();
        playerSkin.colorStr = ColorNames.ToList();
        return Engine.Prefab(skin);
    }

    static void BuildGameOver()
    {
        var over = Add<GameOverManager>("GameOverManager");
        over.scoreText = Label("scoreText");
        over.totalDiamondTxt = Label("totalDiamondTxt");
        over.BestScore = Label("BestScore");
        over.reward = Obj("reward");
        over.rewardPanel = Obj("rewardPanel", active: false);
        over.panelScene = Obj("panelScene", active: false);
        over.syncSlider = Bar("syncSlider", 0, 100, over.panelScene.transform);
    }

    static void BuildSettings()
    {
        var settings = Add<SettingsManager>("SettingsManager");
        settings.musiclbl = Label("musiclbl");
        settings.sfxlbl = Label("sfxlbl");
        settings.gplaylbl = Label("gplaylbl");
        settings.gplayNametxt = Label("gplayNametxt");
        settings.fbLabel = Label("fbLabel");
        settings.fbName = Label("fbName");
        settings.volumeMixer = mixer;
    }

    static void BuildStore()
    {
        var store = Add<StoreManager>("StoreManager");
        store.diamondText = Label("diamondText");
        store.jumpforceText = Label("jumpforceText");
        store.BuyBtn = Obj("BuyBtn", active: false);
        store.SelectBtn = Obj("SelectBtn", active: false);
        store.lockSliderGameObject = Obj("lockSlider");
        store.preloadObject = Obj("preloadObject", active: false);
        store.jumpforceSlider = Bar("jumpforceSlider", 5.5f, 10);
        store.listSkinName = SkinNames().ToArray();
        store.priceList = Enumerable.Range(0, SkinCount).Select(i => i == SkinCount - 1 ? 0 : 20 + 5 * i).ToArray();
        store.playerStore = Add<PlayerStore>("PlayerStore");
        Shape("Hand", 0, -1.5f, null, "Hand", new Color(1, 0.8f, 0.6f), 0.3f);

        var skins = Add<SkinManager>("SkinManager");
        skins.skinList = SkinNames().Select(n => (GameObject)Resources.LoadAsync("Prefabs/PlayerSkin/" + SkinKey(n), typeof(GameObject)).asset).ToArray();
        skins.unlockSound = Add<AudioSource>("UnlockSound");
        skins.ChangeSkindSound = Add<AudioSource>("ChangeSkinSound");

        var particles = Add<ParticleManager>("ParticleManager");
        particles.ScoreParticle = EffectPrefab("ScoreEffect");
        particles.DeathParticle = EffectPrefab("DeathEffect");
        particles.ChangeColorParticle = EffectPrefab("ChangeColorEffect");
        particles.EffectParticl = EffectPrefab("Effect");
        particles.UnlockSkinParticle = Particle("UnlockSkinParticle");
        particles.ChangeSkinParticle = Particle("ChangeSkinParticle");
        particles.effecPosition = Obj("EffectPosition", 0, 1).transform;
        particles.gameObj = particles.gameObject;
    }

    static ParticleSystem EffectPrefab(string name)
    {
        ParticleSystem effect = Particle(name);
        effect.gameObject.AddComponent<CheckingParticle>();
        Engine.Prefab(effect.gameObject);
        return effect;
    }
}

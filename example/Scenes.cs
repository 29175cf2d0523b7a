/*
 * Each scene name is mapped to a builder method, and prefabs are registered last through
 * Engine.Build. A builder creates GameObjects with the Obj and Add helpers, attaches components
 * and fills in the fields that the scripts read. StartScene builds the Global object: its data,
 * its managers, sound, music, balls and missions, and a StartSceneCore that holds a reference to
 * it. Scenes with UI start from Canvas, which returns the canvas transform and, through its out
 * parameter, the MenuManager that their buttons and panels use.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene and prefab as its scene file would hold it: only the objects and the field
/// values that the scripts use. Buttons call the scripts' button methods as the scene wires them.
/// </summary>
public static partial class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("StartScene", StartScene);
        Engine.RegisterScene("LoadingScene", LoadingScene);
        Engine.RegisterScene("MenuScene", MenuScene);
        // Stages S1 to S5 share the Court builder; five also matches the length of each fee and
        // time array filled in StartScene.
        for (int i = 1; i <= 5; i++)
            Engine.RegisterScene("S" + i, Court);
        // RegisterPrefabs is passed to Engine.Build rather than called here.
        Engine.Build(RegisterPrefabs);
    }

    // ---- building blocks -----------------------------------------------------------------

    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        // With worldPositionStays false, the new child keeps its local transform values instead of
        // being moved to keep its world position.
        if (parent != null)
            go.transform.SetParent(parent, false);
        // Objects are created active and hidden afterwards, so a hidden panel stays off until a
        // PanelManager opens it.
        if (!active)
            go.SetActive(false);
        return go;
    }

    static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    static Text Label(string name, Transform parent, string text = "", bool active = true)
    {
        Text t = Add<Text>(name, parent, active);
        t.text = text;
        return t;
    }

    static Image Img(string name, Transform parent, bool active = true)
    {
        return Add<Image>(name, parent, active);
    }

    /// <summary>A panel that a PanelManager opens: hidden until then.</summary>
    static Animator Panel(string name, Transform parent)
    {
        // Panels start inactive because PanelManager.OpenPanel activates them and sets their Open
        // flag itself.
        return Add<Animator>(name, parent, false);
    }

    static Button Btn(string name, Transform parent, UnityEngine.Object target, string method, object argument = null)
    {
        Button b = Add<Button>(name, parent);
        // The listener stores the argument, so a click calls the named method on the target with
        // it; the shop's Close button, for example, calls menuManager.CloseSubPanel(shop).
        b.onClick.AddPersistentListener(target, method, argument);
        return b;
    }

    static Sprite[] Sprites(string name, int count)
    {
        Sprite[] sprites = new Sprite[count];
        // The index is appended to each name, so Sprites("X", 3) gives X0, X1 and X2.
        for (int i = 0; i < count; i++)
            sprites[i] = new Sprite(name + i);
        return sprites;
    }

    static AudioClip[] Clips(string name, int count)
    {
        AudioClip[] clips = new AudioClip[count];
        for (int i = 0; i < count; i++)
            clips[i] = new AudioClip(name + i);
        return clips;
    }

    static Color[] Colors(int count)
    {
        Color[] colors = new Color[count];
        for (int i = 0; i < count; i++)
            colors[i] = new Color(1, i / (float)count, 0, 1);
        return colors;
    }

    /// <summary>The Canvas every scene with UI has: MenuManager and the Shop with its panels.</summary>
    static Transform Canvas(out PanelManager menuManager)
    {
        GameObject canvas = Obj("Canvas");
        // MainMenuManager finds this object by the Canvas tag and then looks up the children
        // MenuManager and the menu panels by name, so these names must stay as they are.
        canvas.tag = "Canvas";
        menuManager = Add<PanelManager>("MenuManager", canvas.transform);
        Animator shop = Panel("Shop", canvas.transform);
        Add<PanelManager>("ShopPanelManager", shop.transform);
        Panel("Panel_Gold", shop.transform);
        Panel("Panel_Cash", shop.transform);
        // Because the shop is closed as a sub panel, the panel the MenuManager has open stays
        // open.
        Btn("Close", shop.transform, menuManager, "CloseSubPanel", shop);
        return canvas.transform;
    }

    // ---- StartScene ----------------------------------------------------------------------

    static void StartScene()
    {
        GameObject global = Obj("Global");
        GlobalData data = global.AddComponent<GlobalData>();
        // Each array holds one value per stage, indexed from 0; prizes are looked up with
        // GameSceneID - 1.
        data._classicEntryFee = new[] { 50, 100, 200, 400, 800 };
        data._classicGameTime = new[] { 30, 40, 45, 50, 60 };
        data._touramentEntryFee = new[] { 100, 200, 300, 500, 1000 };
        data._touramentGameTime = new[] { 30, 40, 45, 50, 60 };
        global.AddComponent<GameSceneManager>();
        global.AddComponent<MainMenuManager>();
        global.AddComponent<TaskManager>();
        global.AddComponent<GameSDKManager>();

        // Sound and Music each get their own AudioSource, so effects and background music play on
        // separate sources.
        GameObject sound = Obj("Sound", global.transform);
        sound.AddComponent<AudioSource>();
        GameSoundController sc = sound.AddComponent<GameSoundController>();
        sc.ballImpactFloor = Clips("ImpactFloor", 2);
        sc.ballImpactNet = Clips("ImpactNet", 2);
        sc.ballImpactRing = Clips("ImpactRing", 2);
        sc.ballImpactHoop = Clips("ImpactHoop", 2);
        sc.cheers = Clips("Cheers", 4);
        sc.finding = Clips("Finding", 3);
        sc.jump = Clips("Jump", 2);
        sc.button = new AudioClip("Button");
        sc.countDown = new AudioClip("CountDown");
        sc.victory = new AudioClip("Victory");
        sc.defeat = new AudioClip("Defeat");
        sc.fightBegin = new AudioClip("FightBegin");
        sc.timeOut = new AudioClip("TimeOut");
        sc.hoopBonus = new AudioClip("HoopBonus");
        sc.shootBall = new AudioClip("ShootBall");
        sc.comboFire = new AudioClip("ComboFire");
        sc.getCoin = new AudioClip("GetCoin");
        sc.rest = new AudioClip("Rest");
        sc.slide = new AudioClip("Slide");
        sc.timeAlert = new AudioClip("TimeAlert");

        GameObject music = Obj("Music", global.transform);
        music.AddComponent<AudioSource>();
        music.AddComponent<GameBMGController>().bmgClips = new[] { new AudioClip("OutGame"), new AudioClip("Searching") };

        Transform balls = Obj("Balls", global.transform).transform;
        string[] ballNames = { "Classic", "Fire", "Gold" };
        for (int i = 0; i < ballNames.Length; i++)
        {
            Ball ball = Add<Ball>(ballNames[i], balls);
            // Ball IDs count from ball_1, and the price is 500 times the index: Classic costs 0,
            // Fire 500 and Gold 1000 coins.
            ball.profile = new BallProfile { ballID = "ball_" + (i + 1), name = ballNames[i], imageSprite = new Sprite(ballNames[i]),
                mat = new Material(ballNames[i]), speed = 1, grip = 1, costType = MoneyType.Coin, price = 500 * i };
        }

        Transform missions = Obj("Missions", global.transform).transform;
        // One Task object, named Mission, is made for each profile, in MissionList order.
        foreach (TaskProfile profile in MissionList())
            Add<Task>("Mission", missions).profile = profile;

        // StartSceneCore sits at the root, outside Global, and reaches Global only through this
        // field.
        Add<StartSceneCore>("StartSceneCore")._globalData = global;
    }

    /// <summary>A dozen missions over the target types and modes, with coin and cash bonuses.</summary>
    static TaskProfile[] MissionList()
    {
        // Arguments run target type, target, mode, bonus type, bonus count, skip cost; the first
        // mission asks for a score of at least 10 in ARCADE, pays 50 coins, and costs 20 to skip.
        return new[]
        {
            Mission(TaskTargetType.ScoreAtLeast, 10, SingleType.ARCADE, TaskBonusType.Coin, 50, 20),
            Mission(TaskTargetType.GoalsAtLeast, 3, SingleType.TIME_ATTACK, TaskBonusType.Cash, 2, 20),
            Mission(TaskTargetType.ScoreExactly, 5, SingleType.NOT_MISS, TaskBonusType.Coin, 60, 30),
            Mission(TaskTargetType.ClearGoalsAtLeast, 2, SingleType.FREE_THROW, TaskBonusType.Coin, 60, 30),
            Mission(TaskTargetType.HoopGoals, 2, SingleType.THREE_POINT, TaskBonusType.Cash, 3, 30),
            Mission(TaskTargetType.MaxCombos, 3, SingleType.CHALLENGE, TaskBonusType.Coin, 80, 40),
            Mission(TaskTargetType.FailedShots, 2, SingleType.ARCADE, TaskBonusType.Coin, 80, 40),
            Mission(TaskTargetType.ClearCombos, 2, SingleType.TIME_ATTACK, TaskBonusType.Cash, 4, 40),
            Mission(TaskTargetType.Bonus, 1, SingleType.NOT_MISS, TaskBonusType.Coin, 100, 50),
            Mission(TaskTargetType.Bonus_2P, 1, SingleType.CHALLENGE, TaskBonusType.Coin, 100, 50),
            Mission(TaskTargetType.Bonus_Ball, 1, SingleType.ARCADE, TaskBonusType.Cash, 5, 60),
            Mission(TaskTargetType.Bonus_Time, 1, SingleType.TIME_ATTACK, TaskBonusType.Coin, 120, 60),
        };
    }

    static TaskProfile Mission(TaskTargetType type, int target, SingleType mode, TaskBonusType bonus, int count, int skipCost)
    {
        return new TaskProfile { targetType = type, target = target, singleType = mode, bonusType = bonus, bonusCount = count, skipCost = skipCost };
    }

    // ---- LoadingScene --------------------------------------------------------------------

    static void LoadingScene()
    {
        PanelManager menu;
        // The loading screen gets the same canvas, with its MenuManager and shop, as every other
        // UI scene.
        Transform canvas = Canvas(out menu);
        LoadingScene loading = Add<LoadingScene>("Loading", canvas);
        // The progress label is a child of Loading and shows 0% until the LoadingScene script
        // updates processText.
        loading.processText = Label("Progress", loading.transform, "0%");
    }
}

/*
 * Builds the basketball court scene and the game's runtime prefabs. Court places a camera, a hoop
 * with tagged child colliders, a canvas, and nine mode controllers, then hands the controllers to
 * a ModelSelectController. The controllers are built in layers: Controller adds the bonus tips
 * every mode has, and on top of it Single builds the single-player HUD, pause, extra and mission
 * panels, while Match builds the two-player HUD. Result fills a shared set of same-named fields on
 * several UI manager types through dynamic. RegisterPrefabs creates the Player, Competitor and
 * Ball prefabs and registers them under "Prefabs/" paths.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // ---- the court: S1 to S5 -------------------------------------------------------------

    static void Court()
    {
        // Tagging the camera "MainCamera" is what lets Camera.main find it; it sits 8 units behind
        // the origin and 2 up, looking toward the hoop.
        GameObject camera = Obj("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 2, -8);
        camera.AddComponent<Camera>();
        camera.AddComponent<MainCameraCore>();

        // Ring, Board and Goal are children of the hoop, so their local positions move with it;
        // each tag is what GameObject.FindGameObjectWithTag looks up.
        HoopCore hoop = Add<HoopCore>("Hoop");
        Collider ring = Add<Collider>("Ring", hoop.transform);
        ring.tag = "Ring";
        ring.transform.localPosition = new Vector3(0, 3.05f, 0);
        Collider board = Add<Collider>("Board", hoop.transform);
        board.tag = "Board";
        board.transform.localPosition = new Vector3(0, 3.4f, 0.4f);
        // Goal is the only trigger on the hoop, so a ball reaching it gets OnTriggerEnter; Ring,
        // Board and Floor deliver OnCollisionEnter instead.
        Collider goal = Add<Collider>("Goal", hoop.transform);
        goal.tag = "Goal";
        goal.isTrigger = true;
        // At 2.9 the goal trigger sits 0.15 below the ring at 3.05, so it is crossed after the
        // ball passes the rim.
        goal.transform.localPosition = new Vector3(0, 2.9f, 0);
        hoop._playerTargetPos = Obj("PlayerTarget", hoop.transform).transform;
        // The player target is 5 units along negative z from the hoop, on the camera's side.
        hoop._playerTargetPos.localPosition = new Vector3(0, 0, -5);
        hoop._hoopEdge = Img("Edge", hoop.transform);
        hoop._edgeColors = Colors(3);
        hoop._bonusImage = Img("Bonus", hoop.transform);
        hoop._bonusSprites = Sprites("Bonus", 5);
        hoop._goalEffects = new ParticleSystem[3];
        for (int i = 0; i < 3; i++)
            hoop._goalEffects[i] = Add<ParticleSystem>("GoalEffect" + i, hoop.transform);
        hoop._hitEffect = Add<ParticleSystem>("HitEffect", hoop.transform);
        Add<Collider>("Floor").tag = "Floor";

        PanelManager menu;
        // Canvas returns the canvas transform and hands back, through the out parameter, the
        // PanelManager that every mode below is given.
        Transform canvas = Canvas(out menu);

        // The order of this array is the contract with the assignments below: index 0 is Challenge
        // through index 8 Championships, and reordering it would wire the wrong controller to each
        // select field.
        GameObject[] modes =
        {
            Challenge(canvas, menu).gameObject, Arcade(canvas, menu).gameObject, TimeAttack(canvas, menu).gameObject,
            NotMiss(canvas, menu).gameObject, FreeThrow(canvas, menu).gameObject, ThreePoint(canvas, menu).gameObject,
            NewGuide(canvas, menu).gameObject, Classic(canvas, menu).gameObject, Championships(canvas, menu).gameObject,
        };
        ModelSelectController select = Add<ModelSelectController>("ModelSelect");
        select._challengeController = modes[0];
        select._arcadeController = modes[1];
        select._timeattackController = modes[2];
        select._notmissController = modes[3];
        select._freethrowController = modes[4];
        select._3PointController = modes[5];
        select._newGuideController = modes[6];
        select._classicController = modes[7];
        select._championshipsController = modes[8];
    }

    /// <summary>
    /// GamePlayer is created with new rather than added as a component; it only groups the score
    /// label and energy bar built under the given HUD. The name prefixes child names, so "Player"
    /// and "Competitor" give distinct objects such as "PlayerScore" and "CompetitorScore".
    /// </summary>
    static GamePlayer Player(Transform hud, string name)
    {
        GamePlayer player = new GamePlayer();
        player._scoreText = Label(name + "Score", hud, "0");
        EnergyBar bar = Add<EnergyBar>(name + "Energy", hud);
        bar._bar = Img("Bar", bar.transform);
        bar._barBg = Img("Bg", bar.transform);
        // The factor label starts at "x1"; the bar gets two sprites for its fill, two for its
        // background and two text colours.
        bar._text = Label("Factor", bar.transform, "x1");
        bar._barSprites = Sprites("EnergyBar", 2);
        bar._bgSprites = Sprites("EnergyBg", 2);
        bar._textColors = Colors(2);
        player._energyBar = bar;
        return player;
    }

    static PlusScoreText PlusScore(string name, Transform parent)
    {
        PlusScoreText plus = Add<PlusScoreText>(name, parent, false);
        plus._descText = Label("Desc", plus.transform);
        plus._scoreText = Label("Score", plus.transform);
        return plus;
    }

    /// <summary>What every mode controller has: the bonus tips and the countdown.</summary>
    static T Controller<T>(string name, Transform canvas) where T : GameController
    {
        // Every controller, whatever its mode, gets BonusGet and BonusActive children that hold
        // the bonus tips.
        T c = Add<T>(name, canvas, false);
        c._bonusGetTip = Obj("BonusGet", c.transform, false);
        c._bonusActiveTip = Obj("BonusActive", c.transform, false);
        return c;
    }

    // ---- single modes --------------------------------------------------------------------

    static T Single<T>(string name, Transform canvas, PanelManager menu, int gameTime, int balls) where T : SingleModelController
    {
        // Each caller passes a non-zero gameTime or a non-zero balls count, with the other zero:
        // for example Challenge uses 30 and 0, Arcade 0 and 5.
        T c = Controller<T>(name, canvas);
        Transform t = c.transform;
        c._gameTime = gameTime;
        c._ballCount = balls;
        c._menuManager = menu;
        c._countDownText = Label("CountDown", t, "", false);
        c._plusScoreText = PlusScore("PlusScore", t);

        c._mainMenu = Panel("Main", t);
        Transform hud = c._mainMenu.transform;
        // SingleMainMenu lives on the Main panel and owns its time, ball and target panels; the
        // Time and Balls labels go inside those panels, but they are stored on the controller.
        SingleMainMenu main = hud.gameObject.AddComponent<SingleMainMenu>();
        main._timePanel = Obj("TimePanel", hud, false);
        c._timeText = Label("Time", main._timePanel.transform);
        main._ballPanel = Obj("BallPanel", hud, false);
        c._ballText = Label("Balls", main._ballPanel.transform);
        // The name "TargetPanel" must stay as it is, because Challenge later finds this panel by
        // that exact name.
        main._targetPanel = Obj("TargetPanel", hud, false);
        main._playerName = Label("Name", hud);
        c._player = Player(hud, "Player");

        Animator pause = Panel("Pause", t);
        // The Pause button sits on the HUD but opens the Pause panel through the shared
        // PanelManager's OpenSubPanel.
        Btn("Pause", hud, menu, "OpenSubPanel", pause);
        SinglePauseUIManager pm = pause.gameObject.AddComponent<SinglePauseUIManager>();
        pm._infoTexts = Infos(pause.transform);
        // Each of the three buttons carries two listeners. Btn first adds CloseSubPanel on the
        // menu, and AddPersistentListener then adds the SinglePauseUIManager method named like the
        // button. Pressing Continue therefore both closes the pause panel and calls Continue.
        foreach (string b in new[] { "Home", "Replay", "Continue" })
            Btn(b, pause.transform, menu, "CloseSubPanel", pause).onClick.AddPersistentListener(pm, b);

        c._extraMenu = Panel("Extra", t);
        SingleExtraUIManager extra = c._extraMenu.gameObject.AddComponent<SingleExtraUIManager>();
        Transform e = extra.transform;
        extra._titleText = Label("Title", e);
        extra._extraText = Label("Extra", e);
        extra._costText = Label("Cost", e);
        extra._extraImage = Img("ExtraImage", e);
        extra._progressImage = Img("Progress", e);
        extra._videoImage = Img("Video", e);
        extra._useImage = Img("UseImage", e);
        extra._costBg = Img("CostBg", e);
        extra._sprites = Sprites("Extra", 2);
        // The extra offer is set to fixed values: 10 for time, 3 for balls, 5 for stay time and 2
        // for the cost.
        extra._extraTime = 10;
        extra._extraBall = 3;
        extra._stayTime = 5;
        extra._extraCost = 2;
        Btn("Use", e, extra, "Use");
        Btn("No", e, extra, "NoUse");

        // Three mission panels follow: one to show the mission, one for success and one for
        // failure. Each has its own component and buttons wired to that component.
        c._missionDisplay = Panel("MissionDisplay", t);
        MissionDisplay md = c._missionDisplay.gameObject.AddComponent<MissionDisplay>();
        md._descText = Label("Desc", md.transform);
        md._rewardText = Label("Reward", md.transform);
        md._rewardImage = Img("RewardImage", md.transform);
        md._rewardSprite = Sprites("Reward", 2);
        Btn("Play", md.transform, md, "Play");

        c._missionSucceed = Panel("MissionSucceed", t);
        MissionSucceed ms = c._missionSucceed.gameObject.AddComponent<MissionSucceed>();
        ms._rewardText = Label("Reward", ms.transform);
        ms._rewardImage = Img("RewardImage", ms.transform);
        ms._rewardSprite = Sprites("Reward", 2);
        Btn("GoTask", ms.transform, ms, "GoTask");

        c._missionFailed = Panel("MissionFailed", t);
        MissionFailed mf = c._missionFailed.gameObject.AddComponent<MissionFailed>();
        mf._descText = Label("Desc", mf.transform);
        mf._rewardText = Label("Reward", mf.transform);
        mf._skipCostText = Label("SkipCost", mf.transform);
        mf._rewardImage = Img("RewardImage", mf.transform);
        mf._rewardSprite = Sprites("Reward", 2);
        Btn("Retry", mf.transform, mf, "Retry");
        Btn("Home", mf.transform, mf, "Home");
        Btn("Skip", mf.transform, mf, "Skip");
        return c;
    }

    /// <summary>The eight figures of the pause and game-over screens.</summary>
    static Text[] Infos(Transform parent)
    {
        // The order of these eight names fixes the index of each figure in the returned array, for
        // example Score is 0 and MaxCombos is 7, and the pause and game-over managers receive the
        // array in this order.
        string[] names = { "Score", "Best", "Shots", "Goals", "ClearGoals", "Rate", "Total", "MaxCombos" };
        Text[] texts = new Text[names.Length];
        for (int i = 0; i < names.Length; i++)
            texts[i] = Label(names[i], parent);
        return texts;
    }

    static ChallengeController Challenge(Transform canvas, PanelManager menu)
    {
        ChallengeController c = Single<ChallengeController>("Challenge", canvas, menu, 30, 0);
        // Challenge has five levels, each with its own score, rising from 6 to 25.
        c._challengeLevelScores = new[] { 6, 10, 15, 20, 25 };
        // Transform.Find searches for the child by name, so this depends on Single having named
        // the target panel "TargetPanel" under Main.
        c._targetText = Label("Target", c._mainMenu.transform.Find("TargetPanel"));
        c._challengeMenu = Panel("Result", c.transform);
        ChallengeUIManger ui = c._challengeMenu.gameObject.AddComponent<ChallengeUIManger>();
        Transform r = ui.transform;
        ui._controller = c;
        // The result screen's four button menus all hang under one PanelManager named "Buttons",
        // and each menu offers a different set of actions.
        ui._buttonManager = Add<PanelManager>("Buttons", r);
        // Two card prefabs are built here, one for the target and one for the player's own score;
        // ChallengeUIManger receives them together with the Cards parent object.
        ui._targetPrefab = ScorePagePrefab("TargetCard");
        ui._selfPrefab = ScorePagePrefab("SelfCard");
        ui._pageParent = Obj("Cards", r).transform;
        ui._titleImage = Img("Title", r);
        ui._newSprite = new Sprite("New");
        ui._successSprite = new Sprite("Success");
        ui._failSprite = new Sprite("Failed");
        ui._levelText = Label("Level", r);
        ui._newCheckTag = Img("CheckTag", r, false);
        ui._returnLevelText = Label("ReturnLevel", r);
        ui._rewardText = Label("Reward", r);
        ui._reliveImage = Img("Relive", r);
        ui._reliveSprite = Sprites("Relive", 2);
        ui._costImage = Img("CostImage", r);
        ui._costText = Label("Cost", r);
        ui._menu1 = Panel("Menu1", ui._buttonManager.transform);
        Btn("Play", ui._menu1.transform, ui, "Play");
        ui._menu2 = Panel("Menu2", ui._buttonManager.transform);
        Btn("Play", ui._menu2.transform, ui, "Play");
        Btn("Reset", ui._menu2.transform, ui, "ResetGame");
        ui._menu3 = Panel("Menu3", ui._buttonManager.transform);
        Btn("Retry", ui._menu3.transform, ui, "RetryLevel");
        Btn("Return", ui._menu3.transform, ui, "ReturnLevel");
        Btn("Home", ui._menu3.transform, ui, "GoStartMenu");
        ui._menu4 = Panel("Menu4", ui._buttonManager.transform);
        Btn("Play", ui._menu4.transform, ui, "Play");
        Btn("Home", ui._menu4.transform, ui, "GoStartMenu");
        return c;
    }

    static GameObject ScorePagePrefab(string name)
    {
        // Each card prefab holds a score label and three marks for success, failure and a new
        // record; the marks start inactive.
        GameObject prefab = Engine.NewPrefab(name);
        ChallengeScorePage page = prefab.AddComponent<ChallengeScorePage>();
        page._scoreText = Label("Score", prefab.transform);
        page._successMark = Obj("Success", prefab.transform, false);
        page._failedMark = Obj("Failed", prefab.transform, false);
        page._newMark = Obj("New", prefab.transform, false);
        return prefab;
    }

    /// <summary>A result screen with its own button menu: Home and Restart.</summary>
    static T Result<T>(SingleModelController c) where T : MonoBehaviour
    {
        // This replaces the controller's _gameOverMenu with the new Result panel, so each caller
        // builds no other game-over screen.
        c._gameOverMenu = Panel("Result", c.transform);
        T ui = c._gameOverMenu.gameObject.AddComponent<T>();
        PanelManager buttons = Add<PanelManager>("Buttons", ui.transform);
        Animator m = Panel("Menu", buttons.transform);
        Btn("Home", m.transform, ui, "Home");
        Btn("Restart", m.transform, ui, "Restart");
        // The UI manager types share these field names but no shared type is shown, so the fields
        // are set through dynamic. A manager that lacks one of them fails at runtime with a binder
        // exception, not at compile time.
        dynamic d = ui;
        // Casting c to dynamic makes the binder use its runtime type. A field typed as the
        // concrete controller, such as TimeAttackController, then accepts a value whose static
        // type is only SingleModelController.
        d._controller = (dynamic)c;
        d._buttonManager = buttons;
        d._menu = m;
        // These are seven labels, not the eight from Infos, because there is no "Total"; index 5,
        // "Rate", goes into _successText.
        string[] names = { "Score", "Best", "Shots", "Goals", "ClearGoals", "Rate", "MaxCombos" };
        Text[] texts = new Text[names.Length];
        for (int i = 0; i < names.Length; i++)
            texts[i] = Label(names[i], ui.transform);
        d._scoreText = texts[0];
        d._highScoreText = texts[1];
        d._shotsText = texts[2];
        d._goalsText = texts[3];
        d._clearGoalsText = texts[4];
        d._successText = texts[5];
        d._maxCombsText = texts[6];
        return ui;
    }

    static ArcadeController Arcade(Transform canvas, PanelManager menu)
    {
        // Arcade builds its own GameOver screen with the eight Infos figures, a high-score tag and
        // a reward label instead of using Result.
        ArcadeController c = Single<ArcadeController>("Arcade", canvas, menu, 0, 5);
        c._gameOverMenu = Panel("GameOver", c.transform);
        SingleGameOverUIManager ui = c._gameOverMenu.gameObject.AddComponent<SingleGameOverUIManager>();
        ui._infoTexts = Infos(ui.transform);
        ui._highScoreTag = Img("HighScore", ui.transform, false);
        ui._rewardText = Label("Reward", ui.transform);
        Btn("Home", ui.transform, ui, "Home");
        Btn("Replay", ui.transform, ui, "Replay");
        return c;
    }

    static TimeAttackController TimeAttack(Transform canvas, PanelManager menu)
    {
        TimeAttackController c = Single<TimeAttackController>("TimeAttack", canvas, menu, 30, 0);
        Result<TimeAttackUIManager>(c);
        return c;
    }

    static NotMissController NotMiss(Transform canvas, PanelManager menu)
    {
        NotMissController c = Single<NotMissController>("NotMiss", canvas, menu, 0, 3);
        Result<NotMissUIManager>(c);
        return c;
    }

    static FreeThrowController FreeThrow(Transform canvas, PanelManager menu)
    {
        FreeThrowController c = Single<FreeThrowController>("FreeThrow", canvas, menu, 0, 5);
        // Free throw always shoots from one fixed point, straight on at 4.2 along z.
        c._fixPoint = new ShootPoint { angle = 0, z = 4.2f };
        Result<FreeThrowUIManager>(c);
        return c;
    }

    static ThreePointController ThreePoint(Transform canvas, PanelManager menu)
    {
        ThreePointController c = Single<ThreePointController>("ThreePoint", canvas, menu, 60, 0);
        c._shootPoints = new ShootPoint[5];
        // This gives five points on an arc at distance 6.7, each 30 degrees apart: i = 0 gives
        // -60, i = 2 gives 0 and i = 4 gives 60.
        for (int i = 0; i < 5; i++)
            c._shootPoints[i] = new ShootPoint { angle = -60 + 30 * i, z = 6.7f };
        Result<ThreePointUIManager>(c);
        return c;
    }

    // ---- the tutorial --------------------------------------------------------------------

    static NewGuideController NewGuide(Transform canvas, PanelManager menu)
    {
        // The tutorial uses only Controller and not Single, so it has no time, ball, pause or
        // mission setup. Its Main is a plain Animator, not a Panel.
        NewGuideController c = Controller<NewGuideController>("NewGuide", canvas);
        Transform t = c.transform;
        c._panelManager = menu;
        c._fixPoint = new ShootPoint { angle = 0, z = 4 };
        c._plusScoreText = PlusScore("PlusScore", t);
        c._mainMenu = Add<Animator>("Main", t);
        c._player = Player(c._mainMenu.transform, "Player");
        c._tipPanel = Panel("Tip", t);
        Transform tip = c._tipPanel.transform;
        // The Layer button forwards taps on the tip panel to GuideLayerClick.
        Btn("Layer", tip, c, "GuideLayerClick");
        c._guideText = Label("Guide", tip);
        c._tipText = Label("Tap", tip, "Tap to continue", false);
        c._finger = Img("Finger", tip, false);
        c._ballPanel = Obj("BallPanel", tip, false);
        c._ballImages = new Image[3];
        // All three ball icons start grey.
        for (int i = 0; i < 3; i++)
        {
            c._ballImages[i] = Img("Ball" + i, c._ballPanel.transform);
            c._ballImages[i].color = Color.gray;
        }
        Btn("Skip", tip, c, "SkipButtonCallback");
        c._rewardDialog = Panel("Reward", t);
        c._coinText = Label("Coin", c._rewardDialog.transform);
        c._cashText = Label("Cash", c._rewardDialog.transform);
        Btn("Home", c._rewardDialog.transform, c, "HomeButtonCallback");
        // The confirm dialog prefab comes from the menu scene's builder, so both scenes build it
        // the same way.
        c._confirmDialog = ConfirmDialogPrefab();
        c._coinBonus = 100;
        c._cashBonus = 5;
        return c;
    }

    // ---- two-player modes ----------------------------------------------------------------

    static T Match<T>(string name, Transform canvas, PanelManager menu) where T : MultiModelController
    {
        T c = Controller<T>(name, canvas);
        Transform t = c.transform;
        c._menuManager = menu;
        c._countDownText = Label("CountDown", t, "", false);
        // Every two-player mode gets the same three shoot points: straight on at 4, 30 degrees at
        // 5 and -30 degrees at 5.5.
        c._shootPoints = new[] { new ShootPoint { angle = 0, z = 4 }, new ShootPoint { angle = 30, z = 5 }, new ShootPoint { angle = -30, z = 5.5f } };
        c._mainMenu = Panel("Main", t);
        Transform hud = c._mainMenu.transform;
        c._timeText = Label("Time", hud);
        c._timeImage = Img("TimeBar", hud);
        c._player = Player(hud, "Player");
        // Player and competitor each get their own HUD figures and their own plus-score popup, all
        // built from the same helpers.
        c._competitor = Player(hud, "Competitor");
        c._playerPlusScore = PlusScore("PlayerPlusScore", t);
        c._competitorPlusScore = PlusScore("CompetitorPlusScore", t);
        c._waitingPanel = Panel("Waiting", t);
        c._scorePanel = Panel("Score", t);
        return c;
    }

    static ClassicModelController Classic(Transform canvas, PanelManager menu)
    {
        ClassicModelController c = Match<ClassicModelController>("Classic", canvas, menu);
        c._overPanel = Panel("Over", c.transform);
        ClassicOverPanel over = c._overPanel.gameObject.AddComponent<ClassicOverPanel>();
        Transform o = over.transform;
        over._titleImage = Img("Title", o);
        over._victorySprite = new Sprite("Victory");
        over._defeatSprite = new Sprite("Defeat");
        over._winCupSprite = new Sprite("WinCup");
        over._defeatCupSprite = new Sprite("DefeatCup");
        over._prizeText = Label("Prize", o);
        over._player = OverSide("Player", o);
        over._competitor = OverSide("Competitor", o);
        // The win colour is full red, 0.8 green and no blue.
        over._winColor = new Color(1, 0.8f, 0);
        over._prizeEffect = Add<ParticleSystem>("PrizeEffect", o);
        Btn("Home", o, over, "BackToMainMenu");
        Btn("Replay", o, over, "Replay");
        return c;
    }

    static OverInfo OverSide(string name, Transform parent)
    {
        Transform t = Obj(name, parent).transform;
        // OverInfo is built with an object initializer rather than AddComponent, so it groups the
        // widgets of one side of the over panel. It is called once for the player and once for the
        // competitor.
        return new OverInfo
        {
            _winTag = Img("WinTag", t, false), _winRect = Img("WinRect", t, false),
            _particle = Add<ParticleSystem>("Particle", t), _goldEffect = Add<ParticleSystem>("GoldEffect", t),
            _headImage = Img("Head", t), _cupImage = Img("Cup", t),
            _nameText = Label("Name", t), _feeText = Label("Fee", t), _scoreText = Label("Score", t),
        };
    }

    static ChampionshipsController Championships(Transform canvas, PanelManager menu)
    {
        ChampionshipsController c = Match<ChampionshipsController>("Championships", canvas, menu);
        c._roundPanel = Panel("Round", c.transform);
        // CSRoundPanel gets a reference back to the controller, alongside the round label.
        CSRoundPanel round = c._roundPanel.gameObject.AddComponent<CSRoundPanel>();
        round._controller = c;
        round._roundText = Label("Round", round.transform);
        return c;
    }

    // ---- Resources prefabs ---------------------------------------------------------------

    static void RegisterPrefabs()
    {
        // The camera look point sits 2.5 up and 4 ahead of the player; the delta position is set
        // separately as a Vector3 offset.
        GameObject player = Engine.NewPrefab("Player");
        ShootTest shoot = player.AddComponent<ShootTest>();
        shoot._cameraDefaultLook = Obj("CameraLook", player.transform).transform;
        shoot._cameraDefaultLook.localPosition = new Vector3(0, 2.5f, 4);
        shoot._cameraDeltaPos = new Vector3(0, 1.6f, -1.5f);
        // The prefabs are registered under these path strings, so lookups must use the same
        // "Prefabs/" names.
        Engine.RegisterPrefab("Prefabs/Player", player);

        GameObject competitor = Engine.NewPrefab("Competitor");
        competitor.AddComponent<CompetitorShootor>();
        Engine.RegisterPrefab("Prefabs/Competitor", competitor);

        GameObject ball = Engine.NewPrefab("Ball");
        BallCore core = ball.AddComponent<BallCore>();
        // The ball starts with a kinematic Rigidbody, and its "fire" child object is created
        // inactive.
        ball.AddComponent<Rigidbody>().isKinematic = true;
        ball.AddComponent<AudioSource>();
        ball.AddComponent<Collider>();
        core.fire = Obj("fire", ball.transform, false);
        Engine.RegisterPrefab("Prefabs/Ball", ball);
    }
}

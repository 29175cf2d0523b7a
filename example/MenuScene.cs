/*
 * Builds the menu scene: a canvas with a shared PanelManager, seven panels and three dialog
 * objects. The Main panel's buttons switch to the other panels through that manager, and each
 * panel gets its page component and a Back or Return button. The small builders at the end make
 * the dialog, task, page and rank prefabs; ConfirmDialogPrefab is also used by the court scene's
 * tutorial.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // ---- MenuScene -----------------------------------------------------------------------

    static void MenuScene()
    {
        PanelManager menu;
        // Every panel button below switches panels through this one PanelManager, so they all
        // share its notion of which panel is open.
        Transform canvas = Canvas(out menu);
        GameObject mainMenu = Obj("MainMenu");
        mainMenu.AddComponent<MainMenuCore>();

        Animator main = Panel("Main", canvas);
        Animator single = Panel("Single_Player", canvas);
        Animator missions = Panel("Missions", canvas);
        Animator classicSelect = Panel("Classic_Select", canvas);
        Animator classicMatch = Panel("Classic_Match", canvas);
        Animator csSelect = Panel("CS_Select", canvas);
        Animator csMatch = Panel("CS_Match", canvas);
        // The Facebook and Google buttons on Main activate these objects directly by calling
        // SetActive(true), not through the PanelManager.
        GameObject facebook = Obj("Facebook", canvas, false);
        GameObject facebookRank = Obj("Facebook_Rank", canvas, false);
        GameObject google = Obj("Google", canvas, false);

        Button[] mainButtons =
        {
            Btn("Single", main.transform, menu, "OpenPanel", single),
            Btn("Missions", main.transform, menu, "OpenPanel", missions),
            Btn("Classic", main.transform, menu, "OpenPanel", classicSelect),
            Btn("Tournament", main.transform, menu, "OpenPanel", csSelect),
            Btn("Facebook", main.transform, facebook, "SetActive", true),
            Btn("Google", main.transform, google, "SetActive", true),
        };
        // The scene keeps the Main panel's buttons off; its SceneLoadingCore turns them on.
        SceneLoadingCore loading = mainMenu.AddComponent<SceneLoadingCore>();
        // These are the six Main buttons from the array above, in the same order.
        loading.Objects = System.Array.ConvertAll(mainButtons, b => b.gameObject);
        foreach (GameObject go in loading.Objects)
            go.SetActive(false);

        SinglePlayerPage page = single.gameObject.AddComponent<SinglePlayerPage>();
        // There are six record labels, each starting at "0". Loop index i also feeds GotoScene, so
        // Play_0 calls GotoScene(0), and so on up to 5.
        page.records = new Text[6];
        for (int i = 0; i < 6; i++)
        {
            page.records[i] = Label("Record_" + i, single.transform, "0");
            Btn("Play_" + i, single.transform, page, "GotoScene", i);
        }
        Btn("Back", single.transform, menu, "OpenPanel", main);

        TaskPanel tasks = missions.gameObject.AddComponent<TaskPanel>();
        tasks._confirmDialog = ConfirmDialogPrefab();
        tasks._textDialog = TextDialogPrefab();
        tasks._taskItemPrefab = TaskItemPrefab();
        tasks._scroll = Add<ScrollRect>("Scroll", missions.transform);
        // The cast requires Obj's transform to be a RectTransform; any other kind throws
        // InvalidCastException here.
        tasks._scroll.content = (RectTransform)Obj("Content", tasks._scroll.transform).transform;
        Btn("Back", missions.transform, menu, "OpenPanel", main);

        ClassicScenePageManager classicPages = classicSelect.gameObject.AddComponent<ClassicScenePageManager>();
        // The classic and tournament select screens are built the same way: a PageView plus a page
        // prefab from ScenePagePrefab, each with its own prefab instance.
        classicPages.pageView = PageView(classicSelect.transform);
        classicPages.defPage = ScenePagePrefab();
        Btn("Back", classicSelect.transform, menu, "OpenPanel", main);

        ClassicMatchPanel match = classicMatch.gameObject.AddComponent<ClassicMatchPanel>();
        match._titleImage = Img("Title", classicMatch.transform);
        match._titleSprites = Sprites("StageTitle", 5);
        match._particle = Add<ParticleSystem>("Particle", classicMatch.transform);
        match._goldImage = Obj("Gold", classicMatch.transform);
        match._competitorMatcher = Matcher(classicMatch.transform);
        match._playerFeeText = Label("PlayerFee", classicMatch.transform);
        match._competitorFeeText = Label("CompetitorFee", classicMatch.transform);
        match._prizeCountText = Label("Prize", classicMatch.transform);
        // Return goes back to Classic_Select rather than to Main, and the panel keeps the button's
        // GameObject so it can show or hide it.
        match._returnButton = Btn("Return", classicMatch.transform, menu, "OpenPanel", classicSelect).gameObject;

        CSScenePageManager csPages = csSelect.gameObject.AddComponent<CSScenePageManager>();
        csPages.pageView = PageView(csSelect.transform);
        csPages.defPage = ScenePagePrefab();
        Btn("Back", csSelect.transform, menu, "OpenPanel", main);

        CSPanelManager cs = csMatch.gameObject.AddComponent<CSPanelManager>();
        // The tournament match screen has its own nested PanelManager that owns its Search and
        // Bracket panels, separate from the scene's menu.
        cs._panelManager = Add<PanelManager>("PanelManager", csMatch.transform);
        cs._searchPanel = Panel("Search", csMatch.transform);
        cs._matcher = Matcher(cs._searchPanel.transform);
        cs._matchPanel = Panel("Bracket", csMatch.transform);
        cs._mathPanels = new CSMathPanel[4];
        // The bracket holds four match panels, Match_0 to Match_3, stored in the field
        // _mathPanels.
        for (int i = 0; i < 4; i++)
            cs._mathPanels[i] = MathPanel("Match_" + i, cs._matchPanel.transform);
        cs._playButton = Btn("Play", cs._matchPanel.transform, cs, "Play").gameObject;
        cs._endButton = Btn("End", cs._matchPanel.transform, cs, "End").gameObject;

        FacebookDialog fb = facebook.AddComponent<FacebookDialog>();
        fb.facebookRankingLayer = facebookRank;
        Btn("Like", facebook.transform, fb, "LikeBtnCallback");
        Btn("Share", facebook.transform, fb, "ShareBtnCallback");
        Btn("Rank", facebook.transform, fb, "RankBtnCallback");
        Btn("Close", facebook.transform, fb, "CloseBtnCallback");
        // The Rank button is wired to FacebookDialog, which is given this rank layer object
        // through facebookRankingLayer.
        FacebookRankLayer rank = facebookRank.AddComponent<FacebookRankLayer>();
        rank.content = Obj("Content", facebookRank.transform);
        rank.itemPrefab = RankItemPrefab();
        Btn("Close", facebookRank.transform, rank, "CloseBtnCallback");

        GoogleDialog gd = google.AddComponent<GoogleDialog>();
        Btn("Like", google.transform, gd, "LikeBtnCallback");
        Btn("Share", google.transform, gd, "ShareBtnCallback");
        Btn("Rank", google.transform, gd, "RankBtnCallback");
        Btn("Close", google.transform, gd, "CloseBtnCallback");
    }

    static PageView PageView(Transform parent)
    {
        PageView view = Add<PageView>("PageView", parent);
        view.content = (RectTransform)Obj("Content", view.transform).transform;
        return view;
    }

    static CircularRolling Matcher(Transform parent)
    {
        // The matcher rolls player heads in a ScrollRect; defaultHead is created inactive and the
        // damp value is set to 2.
        CircularRolling rolling = Add<CircularRolling>("Matcher", parent);
        rolling.scrollView = Add<ScrollRect>("Heads", rolling.transform);
        rolling.defaultHead = Img("Head", rolling.transform, false);
        rolling.damp = 2;
        rolling.matchEffect = Add<ParticleSystem>("Effect", rolling.transform);
        return rolling;
    }

    static CSMathPanel MathPanel(string name, Transform parent)
    {
        CSMathPanel panel = Add<CSMathPanel>(name, parent);
        // Each match panel has two sides; both names start as "???", and the medal images start
        // inactive.
        panel._names = new[] { Label("Name1", panel.transform, "???"), Label("Name2", panel.transform, "???") };
        panel._heads = new[] { Img("Head1", panel.transform), Img("Head2", panel.transform) };
        panel._medals = new[] { Img("Medal1", panel.transform, false), Img("Medal2", panel.transform, false) };
        panel._grayColor = Color.gray;
        return panel;
    }

    // ---- the menu's prefabs --------------------------------------------------------------

    static GameObject ConfirmDialogPrefab()
    {
        GameObject prefab = Engine.NewPrefab("ConfirmDialog");
        ConfirmDialog dialog = prefab.AddComponent<ConfirmDialog>();
        dialog._content = Label("Content", prefab.transform);
        Btn("Confirm", prefab.transform, dialog, "ConfirmCallback");
        Btn("Cancel", prefab.transform, dialog, "CancelCallBack");
        return prefab;
    }

    static GameObject TextDialogPrefab()
    {
        GameObject prefab = Engine.NewPrefab("TextDialog");
        TextDialogPanel dialog = prefab.AddComponent<TextDialogPanel>();
        dialog._tipsText = Label("Tips", prefab.transform);
        Btn("Close", prefab.transform, dialog, "CloseDialog");
        return prefab;
    }

    static GameObject TaskItemPrefab()
    {
        GameObject prefab = Engine.NewPrefab("TaskItem");
        TaskItem item = prefab.AddComponent<TaskItem>();
        item._title = Label("Title", prefab.transform);
        item._desc = Label("Desc", prefab.transform);
        // The order Coin, Cash, Xp is the order of this sprite array; TaskItem receives it in that
        // order.
        item._bonusSprites = new[] { new Sprite("Coin"), new Sprite("Cash"), new Sprite("Xp") };
        item._bonusImage = Img("Bonus", prefab.transform);
        item._bonusText = Label("BonusCount", prefab.transform);
        item._panel1 = Obj("Unfinished", prefab.transform);
        Btn("Go", item._panel1.transform, item, "GoTask");
        Btn("Skip", item._panel1.transform, item, "Skip");
        item._panel2 = Obj("Finished", prefab.transform);
        Btn("Get", item._panel2.transform, item, "GetReward");
        return prefab;
    }

    static GameObject ScenePagePrefab()
    {
        GameObject prefab = Engine.NewPrefab("Page");
        ClassicScenePage page = prefab.AddComponent<ClassicScenePage>();
        // The page has a front and a back side; Info calls TurnToBack, and the back starts
        // inactive.
        page._frontSide = Obj("Front", prefab.transform);
        page._backSide = Obj("Back", prefab.transform, false);
        page._titleImage = Img("Title", page._frontSide.transform);
        page._frontImage = Img("Image", page._frontSide.transform);
        page._moneyImage1 = Img("FeeIcon", page._frontSide.transform);
        page._moneyImage2 = Img("PrizeIcon", page._frontSide.transform);
        page._payText = Label("Fee", page._frontSide.transform);
        page._moneyCountText = Label("Prize", page._frontSide.transform);
        page._onlineText = Label("Online", page._frontSide.transform);
        Btn("Info", page._frontSide.transform, page, "TurnToBack");
        page._descText = Label("Desc", page._backSide.transform);
        page._backImage = Img("Image", page._backSide.transform);
        // Each page prefab gets five sprites for its title, five for its front and five for its
        // back.
        page._titleSprites = Sprites("StageTitle", 5);
        page._frontSprites = Sprites("StageFront", 5);
        page._backSprites = Sprites("StageBack", 5);
        return prefab;
    }

    static GameObject RankItemPrefab()
    {
        GameObject prefab = Engine.NewPrefab("RankItem");
        FacebookRankItem item = prefab.AddComponent<FacebookRankItem>();
        item._rankText = Label("Rank", prefab.transform);
        item._nameText = Label("Name", prefab.transform);
        item._scoreText = Label("Score", prefab.transform);
        item._headImage = Img("Head", prefab.transform);
        return prefab;
    }
}

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using static Kit;

public static partial class Scenes
{
    /// <summary>RiddleMainScene: the canvas front-end, with GamePlayMainScript on its gameplay screen.</summary>
    static void BuildMain()
    {
        Shared s = AlwaysOn();
        Localization loc = s.localization;
        AlwaysActiveScript always = Go("AlwaysActiveScript").AddComponent<AlwaysActiveScript>();
        always.enabled = false;
        VideoAdsController videoAds = Go("VideoAdsController").AddComponent<VideoAdsController>();
        DialogController dialogs = Go("DialogController").AddComponent<DialogController>();
        Canvas canvas = new Canvas("Canvas");

        GameObject main = Ui("MainScreen", canvas.root);
        GameObject progress = Ui("ProgressScreen", canvas.root, 0, 0, false);
        GameObject gamePlay = Go("GamePlayScreen", canvas.root, active: false);
        GameObject settings = Ui("SettingsScreen", canvas.root, 0, 0, false);
        GameObject shop = Ui("ShopScreen", canvas.root, 0, 0, false);
        s.screens.MainScreen = main; s.screens.ProgressScreen = progress; s.screens.GamePlayScreen = gamePlay;
        s.screens.SettingsScreen = settings; s.screens.ShopScreen = shop;

        MainScreenController menu = main.AddComponent<MainScreenController>();
        menu.googlePlayController = s.googlePlay;
        menu.PlayButton = MenuButton("MainPlay", main.transform, loc, 0, 0, 200);
        menu.SettingsButton = MenuButton("MainSettings", main.transform, loc, 1, 0, 0);
        menu.ShopButton = MenuButton("MainShop", main.transform, loc, 2, 0, -200);
        menu.AchievementsButton = MenuButton("MainAchievements", main.transform, loc, 3, -300, -400);
        menu.LeaderboardsButton = MenuButton("MainLeaderboard", main.transform, loc, 4, 0, -400);
        menu.MoreAppsButton = MenuButton("MainMoreApps", main.transform, loc, 5, 300, -400);
        AnimationsController animals = main.AddComponent<AnimationsController>();
        animals.StagEyes = Img("StagEyes", main.transform, -300, 600).gameObject;
        animals.StagEyes.AddComponent<Animator>();
        animals.BearEyes = Img("BearEyes", main.transform, 300, 600).gameObject;
        animals.BearEyes.AddComponent<Animator>().enabled = false;

        GameObject nextGame = NextGameScreen(canvas.root, loc);
        GamePlayMainScript game = GamePlay(gamePlay, s, progress.transform, shop.transform, nextGame);
        always.riddleTitle = game.riddleTitle;
        always.letterParent = game.letterParent;
        TutorialDialogsPositions tutorial = Go("TutorialDialogs", gamePlay.transform).AddComponent<TutorialDialogsPositions>();
        tutorial.Dialog1 = Go("TutorialDialog1", tutorial.transform); tutorial.Dialog2 = Go("TutorialDialog2", tutorial.transform);
        tutorial.Dialog3 = Go("TutorialDialog3", tutorial.transform); tutorial.Dialog4 = Go("TutorialDialog4", tutorial.transform);
        tutorial.Dialog5 = Go("TutorialDialog5", tutorial.transform); tutorial.Dialog6 = Go("TutorialDialog6", tutorial.transform);

        ProgressScreenController levels = ProgressScreen(progress, gamePlay, s, loc);
        levels.BannerHolder = Banner(canvas.root, s.camera, progress, gamePlay);
        dialogs.progressScreenController = levels;

        SettingsController settingsScreen = Settings(settings, loc);
        ShopController shopScreen = Shop(shop, loc);
        videoAds.shopController = shopScreen;

        GameObject dialogHolder = Ui("Dialogs", canvas.root);
        LanguageDialogController language = Ui("LanguageDialog", dialogHolder.transform, 0, 0, false).AddComponent<LanguageDialogController>();
        language.settingsController = settingsScreen;
        settingsScreen.languageDialogController = language;
        language.localization = loc;
        language.alwaysActiveScrept = always;
        language.progressScreenController = levels;
        language.LanguageDialogHolder = Ui("LanguageDialogHolder", language.transform);
        language.FlahContainer = Ui("FlagContainer", language.LanguageDialogHolder.transform).transform;
        language.FlagsImages = settingsScreen.FlagsImages;
        language.closeLanguageDialogButton = Button("LanguageClose", language.LanguageDialogHolder.transform, 400, 700);
        GameObject flag = Engine.MakePrefab(Ui("Flag"));
        Img("FlagSelected", Img("FlagImage", flag.transform).transform, 0, 0, false);
        Label("FlagName", flag.transform, "", 0, -50);
        language.FlagPrefab = flag;

        GameObject reset = Ui("ResetDialog", dialogHolder.transform, 0, 0, false);
        Localize(loc, Label("ResetQuestion", reset.transform, "", 0, 100), 16);
        dialogs.resetYesButton = MenuButton("ResetYes", reset.transform, loc, 17, -200, -100);
        dialogs.resetNoButton = MenuButton("ResetNo", reset.transform, loc, 18, 200, -100);
        GameObject exit = Ui("ExitDialog", dialogHolder.transform, 0, 0, false);
        Localize(loc, Label("ExitQuestion", exit.transform, "", 0, 100), 19);
        dialogs.exitYesButton = MenuButton("ExitYes", exit.transform, loc, 17, -200, -100);
        dialogs.exitNoButton = MenuButton("ExitNo", exit.transform, loc, 18, 200, -100);
        dialogs.dialogs = new GameObject[] { null, null, language.gameObject, reset, exit };
    }

    static Button MenuButton(string name, Transform parent, Localization loc, int text, float x, float y)
    {
        Button button = Button(name, parent, x, y);
        Localize(loc, Label(name + "Label", button.transform), text, text == 0);
        return button;
    }

    static ProgressScreenController ProgressScreen(GameObject progress, GameObject gamePlay, Shared s, Localization loc)
    {
        ProgressScreenController p = progress.AddComponent<ProgressScreenController>();
        Transform t = progress.transform;
        p.RootScreen = progress;
        p.GamePlayScreen = gamePlay;
        p.BackButton = Button("ProgressBack", t, -450, 850);
        p.ShopButton = Button("ProgressShop", t, 450, 850);
        p.dimondsCount = Label("ProgressDiamonds", t, "", 300, 850);
        Localize(loc, Label("ProgressTitle", t, "", 0, 850), 6);
        p.currentImageButton = Sprite("CurrentLevel");
        p.finishedImageButton = Sprite("FinishedLevel");
        p.inactiveImageButton = Sprite("LockedLevel");

        GameObject scroll = Ui("LevelsScrollView", t);
        p.LevelsScrollView = scroll.AddComponent<ScrollRect>();
        p.LevelHolder = Ui("LevelHolder", scroll.transform);
        p.LevelHolder.AddComponent<HorizontalLayoutGroup>();
        p.LevelHolder.AddComponent<ContentSizeFitter>();
        p.levelHolderRect = (RectTransform)p.LevelHolder.transform;
        p.LevelsScrollView.content = p.levelHolderRect;
        p.infiniteScroll = scroll.AddComponent<UI_InfiniteScroll>();
        EventTrigger drag = scroll.AddComponent<EventTrigger>();
        EventTrigger.Entry begin = new EventTrigger.Entry { eventID = EventTriggerType.BeginDrag };
        begin.callback.AddListener(data => p.OnDragStarted());
        EventTrigger.Entry end = new EventTrigger.Entry { eventID = EventTriggerType.EndDrag };
        end.callback.AddListener(data => p.OnDragEnded());
        drag.triggers.Add(begin);
        drag.triggers.Add(end);

        GameObject container = Engine.MakePrefab(Ui("LevelsContainer"));
        ((RectTransform)container.transform).sizeDelta = new Vector2(1270, 1400);
        p.LevelsContainerPrefab = container;
        GameObject level = Engine.MakePrefab(Ui("LevelButton"));
        level.AddComponent<Image>().sprite = p.inactiveImageButton;
        level.AddComponent<Animation>();
        level.AddComponent<Button>();
        Label("LevelNumberShadow", Label("LevelNumber", level.transform).transform);
        p.LevelButtonPrefab = level;

        p.navigationDotsHolder = Ui("NavigationDots", t, 0, -700);
        GameObject dot = Engine.MakePrefab(Img("NavigationDot", null).gameObject);
        Img("NavigationDotSelected", dot.transform, 0, 0, false);
        p.navigationDotPrefab = dot;
        p.navigationAnim = p.navigationDotsHolder.AddComponent<Animator>();

        NavigationAnimationController nav = Ui("NavigationAnimation", t, 0, -800).AddComponent<NavigationAnimationController>();
        p.navigationAnimationController = nav;
        nav.DotsHolder = Ui("AnimatedDots", nav.transform);
        nav.hidenButtonImage = Sprite("HiddenDot");
        nav.regularButtonImage = Sprite("RegularDot");
        GameObject[] dots = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            dots[i] = Img("AnimatedDot" + i, nav.DotsHolder.transform, -200 + i * 100, 0).gameObject;
            Img("AnimatedDot" + i + "Selected", dots[i].transform, 0, 0, i == 2);
        }
        nav.hidenLeftObject = dots[0]; nav.firstLeftObject = dots[1]; nav.middleObject = dots[2];
        nav.firstRightObject = dots[3]; nav.hidenRightObject = dots[4];
        nav.hidenLeftPrefab = nav.hidenRightPrefab = dot;
        nav.LeftArrow = Button("LeftArrow", t, -450, -800);
        nav.RightArrow = Button("RightArrow", t, 450, -800);
        nav.LeftArrow.onClick.AddListener(p.MoveLeft);
        nav.LeftArrow.onClick.AddListener(nav.MoveLeft);
        nav.RightArrow.onClick.AddListener(p.MoveRight);
        return p;
    }

    /// <summary>The native banner, under a canvas scaled to world units so its raycasts hit.</summary>
    static GameObject Banner(Transform canvas, Camera camera, GameObject progress, GameObject gamePlay)
    {
        SetUpBoxField box = Ui("BannerHolder", canvas).AddComponent<SetUpBoxField>();
        box.transform.localScale = new Vector3(0.01f, 0.01f, 1);
        box.ProgressScreen = progress;
        box.GamePlayScreen = gamePlay;
        Transform banner = Ui("Banner", box.transform, 0, 0, false).transform;
        banner.gameObject.AddComponent<BannerClickController>().HudCamera = camera;
        box.nativeAdIcon = Clickable(Img("BannerIcon", banner, -220, -430));
        box.headline = Clickable(Label("BannerHeadline", banner, "", -90, -430));
        box.descriptionLine = Clickable(Label("BannerDescription", banner, "", 30, -430));
        box.calltoActionLine = Label("BannerCallToActionLine", banner, "", 0, -480);
        box.calltoAction = Clickable(Img("BannerCallToAction", banner, 190, -430)).gameObject;
        ((RectTransform)box.calltoAction.transform).sizeDelta = new Vector2(160, 100);
        box.calltoAction.AddComponent<BoxColiderSizeFitter>();
        Label("BannerCallToActionShadow", Label("BannerCallToActionText", box.calltoAction.transform).transform);
        box.adChoissesGameObject = Img("BannerAdChoices", banner, 260, -380).gameObject;
        box.adLogo = Img("BannerAdLogo", banner, -260, -380, false).gameObject;
        return box.gameObject;
    }

    static Button Toggle(string name, Transform parent, float y)
    {
        Button button = Button(name, parent, 0, y);
        Img(name + "Off", Img(name + "Icon", button.transform, -150, 0).transform, 0, 0, false);
        Label(name + "LabelShadow", Label(name + "Label", button.transform, "", 50, 0).transform);
        return button;
    }

    static SettingsController Settings(GameObject settings, Localization loc)
    {
        SettingsController c = settings.AddComponent<SettingsController>();
        Transform t = settings.transform;
        c.localization = loc;
        c.activeButton = Sprite("ActiveButton"); c.inactiveButton = Sprite("InactiveButton");
        c.musicOn = Sprite("MusicOn"); c.musicOff = Sprite("MusicOff");
        c.soundOn = Sprite("SoundOn"); c.soundOff = Sprite("SoundOff");
        c.notificationsOn = Sprite("NotificationsOn"); c.notificationsOff = Sprite("NotificationsOff");
        c.FlagsImages = Sprites("Flag", 14);
        c.BackButton = Button("SettingsBack", t, -450, 850);
        c.ShopButton = Button("SettingsShop", t, 450, 850);
        c.dimondsCount = Label("SettingsDiamonds", t, "", 300, 850);
        c.AddMoreDiamondsButton = MenuButton("SettingsAddDiamonds", t, loc, 2, 0, 600);
        c.MusicButton = Toggle("SettingsMusic", t, 400);
        c.SoundButton = Toggle("SettingsSound", t, 250);
        c.NotificationsButton = Toggle("SettingsNotifications", t, 100);
        c.LanguagesButton = MenuButton("SettingsLanguage", t, loc, 9, 0, -50);
        c.LanguageImage = Img("SettingsFlag", c.LanguagesButton.transform, 200, 0);
        c.ResetButton = MenuButton("SettingsReset", t, loc, 10, 0, -200);
        c.RateButton = MenuButton("SettingsRate", t, loc, 11, 0, -350);
        c.PrivacyPolicyButton = MenuButton("SettingsPrivacy", t, loc, 12, 0, -500);
        return c;
    }

    static ShopController Shop(GameObject shop, Localization loc)
    {
        ShopController c = shop.AddComponent<ShopController>();
        Transform t = shop.transform;
        c.localization = loc;
        c.BackButton = Button("ShopBack", t, -450, 850);
        c.dimondsCount = Label("ShopDiamonds", t, "", 300, 850);
        string[] names = { "ShopWatchVideo", "ShopFollowOnTwitter", "ShopTweet", "ShopFollowOnVK", "ShopFollowOnViber", "ShopShareApp", "ShopLikeOnFacebook", "ShopShareOnFacebook" };
        int[] texts = { 13, 24, 25, 26, 27, 28, 29, 30 };
        Button[] buttons = new Button[names.Length];
        c.SettingsButtonHolder = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            c.SettingsButtonHolder[i] = Ui(names[i] + "Row", t, 0, 600 - i * 200);
            buttons[i] = Labelled(names[i], c.SettingsButtonHolder[i].transform, out Text inner);
            Localize(loc, inner, texts[i]);
        }
        c.watchVideoButton = buttons[0]; c.FollowOnTwitterButton = buttons[1]; c.TweetButton = buttons[2]; c.FollowOnVKButton = buttons[3];
        c.FollowUsOnViberButton = buttons[4]; c.ShareAppButton = buttons[5]; c.LikeOnFacebookButton = buttons[6]; c.ShareOnFacebookButton = buttons[7];
        c.RewardDialog = Ui("RewardDialog", t, 0, 0, false);
        c.RewardDialogText = Label("RewardDialogText", c.RewardDialog.transform);
        Button ok = Button("RewardDialogOk", c.RewardDialog.transform, 0, -200);
        ok.onClick.AddListener(() => c.RewardDialog.SetActive(false));
        return c;
    }
}

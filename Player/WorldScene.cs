/*
 * Builds the world-space front end in code: one shared state object, an always-active root, five
 * screen roots of which only the main screen starts active, and the buttons, headers, dialogs and
 * scripts of each screen. Every builder writes the objects it makes straight into fields of the
 * screen scripts and of AlwaysActiveScript, so those scripts only find their references once
 * BuildWorld has run to its end. BuildWorld calls the per-screen builders in an order where each
 * one receives what earlier ones created or returned.
 */
using UnityEngine;
using UnityEngine.UI;
using static Kit;

public static partial class Scenes
{
    /// <summary>RiddleWorldScene: the world-space front-end (text meshes, sprites, colliders and raycasts).</summary>
    static void BuildWorld()
    {
        // The shared state from AlwaysOn supplies the localization, sounds, Google Play object and
        // screens holder used throughout the builders below.
        Shared s = AlwaysOn();
        Localization loc = s.localization;
        AlwaysActiveScript always = Go("AlwaysActiveScript").AddComponent<AlwaysActiveScript>();
        Canvas canvas = new Canvas("Canvas");

        // Only the main screen starts active; the other four roots are created inactive.
        GameObject main = Go("MainScreen");
        GameObject progress = Go("ProgressScreen", active: false);
        GameObject gamePlay = Go("GamePlayScreen", active: false);
        GameObject settings = Go("SettingsScreen", active: false);
        GameObject shop = Go("ShopScreen", active: false);
        // Each screen root is registered twice, in the shared screens holder and as a transform on
        // AlwaysActiveScript, so a new screen needs both assignments.
        s.screens.MainScreen = main; s.screens.ProgressScreen = progress; s.screens.GamePlayScreen = gamePlay;
        s.screens.SettingsScreen = settings; s.screens.ShopScreen = shop;
        always.mainScreen = main.transform; always.progressScreen = progress.transform; always.gamePLayScreen = gamePlay.transform;
        always.settingsScreen = settings.transform; always.shopScreen = shop.transform;

        MainScreenScript menu = main.AddComponent<MainScreenScript>();
        menu.mainScreen = main.transform; menu.progressScreen = progress.transform; menu.settingsScreen = settings.transform; menu.shopScreen = shop.transform;
        menu.pS = s.sounds;
        menu.gPS = s.googlePlay;
        // The fourth argument is the localization text index and the last two are x and y: play
        // sits alone above at (0, 1.5), settings and shop at (−1.3, 0) and (1.3, 0), and three
        // more buttons form a row at y −1.5.
        menu.playButton = WorldButton("PlayButton", main.transform, loc, 0, 0, 1.5f);
        menu.settingsButton = WorldButton("SettingsButton", main.transform, loc, 1, -1.3f, 0);
        menu.shopButton = WorldButton("ShopButton", main.transform, loc, 2, 1.3f, 0);
        menu.achievementsButton = WorldButton("AchievementsButton", main.transform, loc, 3, -1.6f, -1.5f);
        menu.leaderboardsButton = WorldButton("LeaderboardsButton", main.transform, loc, 4, 0, -1.5f);
        menu.moreGamesButton = WorldButton("MoreGamesButton", main.transform, loc, 5, 1.6f, -1.5f);
        // The rate dialog starts inactive and is also handed to AlwaysActiveScript as its like
        // dialog further down.
        menu.rateDialog = Go("RateDialog", main.transform, active: false).transform;
        // The banner divider, bear and reindeer sprites are built and then switched off, so the
        // menu first shows without them.
        menu.bannerDevider = SpriteR("BannerDivider", main.transform, 0, -4.5f).transform;
        menu.bannerDevider.gameObject.SetActive(false);
        menu.mecka = SpriteR("Bear", main.transform, 1.5f, 3.5f).transform;
        menu.irvas = SpriteR("Reindeer", main.transform, -1.5f, 3.5f).transform;
        menu.mecka.gameObject.SetActive(false);
        menu.irvas.gameObject.SetActive(false);
        always.ExitDialog = Go("ExitDialog", active: false).transform;
        always.doYouLikeDialoig = menu.rateDialog;

        // The next-game screen goes under the canvas root and is built before gameplay, since
        // GamePlay takes it as an argument.
        GameObject nextGame = NextGameScreen(canvas.root, loc);
        GamePlayMainScript game = GamePlay(gamePlay, s, progress.transform, shop.transform, nextGame);
        // These two are read back from the gameplay script, so GamePlay must have filled them
        // before this point.
        always.riddleTitle = game.riddleTitle;
        always.letterParent = game.letterParent;

        // Order matters: WorldShop reads the share fields of the game script, and WorldLanguage
        // needs the SettingsScript that WorldSettings returns.
        WorldProgress(progress, main, gamePlay, shop, s, always, loc);
        ShopScript shopScript = WorldShop(shop, main, progress, gamePlay, settings, s, always, game, loc);
        always.ss = shopScript;
        SettingsScript settingsScript = WorldSettings(settings, main, shop, s, always, loc);
        WorldLanguage(settings, settingsScript, s, always);
    }

    /// <summary>
    /// Builds a 1.2 by 0.6 tap area at (x, y) under parent plus a label named after it, localized
    /// with text index text; only index 0, the play button, passes true as Localize's last
    /// argument.
    /// </summary>
    static Transform WorldButton(string name, Transform parent, Localization loc, int text, float x, float y)
    {
        Transform button = Tap(name, parent, x, y, 1.2f, 0.6f);
        Localize(loc, Label(name + "Label", button), text, text == 0);
        return button;
    }

    /// <summary>A dialog above a screen, with a collider behind its buttons that keeps taps off the screen below.</summary>
    static Transform WorldDialog(string name, Transform parent)
    {
        Transform dialog = Go(name, parent, 0, 0, -1, false).transform;
        // The background tap spans 6 by 10 under the dialog, the same size as the screen blockers
        // elsewhere in this builder.
        Tap(name + "Background", dialog, 0, 0, 6, 10, 0.5f);
        return dialog;
    }

    /// <summary>
    /// Builds the header shared by progress, shop and settings: the back tap at (−2.5, 4.5) sits
    /// under an arrow holder, while the shop tap at (2.4, 4.5) and the diamond count text at (1.7,
    /// 4.5) sit under a diamond holder. The out parameters let callers write straight into their
    /// script fields, and prefix keeps object names distinct per screen.
    /// </summary>
    static void Header(Transform screen, string prefix, out Transform arrow, out Transform back, out Transform diamondHolder, out Transform shop, out TextMesh diamonds)
    {
        arrow = Go(prefix + "Arrow", screen).transform;
        back = Tap(prefix + "Back", arrow, -2.5f, 4.5f);
        diamondHolder = Go(prefix + "DiamondHolder", screen).transform;
        shop = Tap(prefix + "ShopFromHeader", diamondHolder, 2.4f, 4.5f);
        diamonds = Mesh(prefix + "Diamonds", diamondHolder, "", 1.7f, 4.5f);
    }

    static void WorldProgress(GameObject progress, GameObject main, GameObject gamePlay, GameObject shop, Shared s, AlwaysActiveScript always, Localization loc)
    {
        Transform t = progress.transform;
        // A 6 by 10 collider on the progress root itself, centered at z −2 rather than on the
        // screen plane.
        BoxCollider blocker = progress.AddComponent<BoxCollider>();
        blocker.size = new Vector3(6, 10, 0.2f);
        blocker.center = new Vector3(0, 0, -2);
        PlaceLevelsScript place = progress.AddComponent<PlaceLevelsScript>();
        ProgressScript p = progress.AddComponent<ProgressScript>();
        Localize(loc, Label("LevelsTitle", t, "", 0, 4.5f), 6);
        Tap("ProgressBackground", t, 0, 0, 6, 8, 1);

        // One level template: a 1 by 1 collider, an Animation, four art sprites and a number text
        // with its shadow; PlaceLevelsScript gets it as levelPrefab together with a holder for its
        // copies.
        GameObject level = Engine.MakePrefab(Go("Level"));
        level.AddComponent<BoxCollider>().size = new Vector3(1, 1, 0.2f);
        level.AddComponent<Animation>();
        for (int i = 0; i < 4; i++) SpriteR("LevelArt" + i, level.transform);
        Mesh("LevelNumber", level.transform);
        Mesh("LevelNumberShadow", level.transform);
        place.levelPrefab = level;
        place.levelParentHolder = Go("LevelParentHolder", t);
        // The page dot template is built the same way, with one sprite child, and placed copies go
        // under PageParent.
        GameObject page = Engine.MakePrefab(Go("PageDot"));
        SpriteR("PageDotArt", page.transform);
        place.emptyPage = page;
        place.pageParent = Go("PageParent", t);
        place.activeLevel = Sprite("ActiveLevel"); place.inactiveLevel = Sprite("InactiveLevel"); place.finishedLevel = Sprite("FinishedLevel");
        // The chained assignments give PlaceLevelsScript and ProgressScript the same page sprites,
        // and below the same level holder transform lands in both of ProgressScript's holder
        // fields.
        place.currentPage = p.currentPage = Sprite("CurrentPage");
        place.notCurrentPage = p.notCurrentPage = Sprite("NotCurrentPage");

        p.mainScreen = main.transform; p.progressScreen = t; p.gamePlayScreen = gamePlay.transform; p.shopScreen = shop.transform;
        p.levelHolder = p.levelParentHolder = place.levelParentHolder.transform;
        p.pageParent = place.pageParent.transform;
        p.pS = s.sounds;
        p.swipe = Go("Swipe", t).transform;
        // The page arrows sit at the bottom corners, x ±2.4 at y −4.4.
        p.goLeft = Tap("GoLeft", t, -2.4f, -4.4f);
        p.goRight = Tap("GoRight", t, 2.4f, -4.4f);
        Header(t, "Progress", out p.arrow, out p.backButton, out p.diamondHolder, out p.shopFromHeader, out p.diamonds);
        always.levelParentHolder = p.levelParentHolder;
        always.pageParent = p.pageParent;
    }

    static ShopScript WorldShop(GameObject shop, GameObject main, GameObject progress, GameObject gamePlay, GameObject settings, Shared s, AlwaysActiveScript always, GamePlayMainScript game, Localization loc)
    {
        Transform t = shop.transform;
        ShopScript c = shop.AddComponent<ShopScript>();
        c.shopScreen = t; c.mainScreen = main.transform; c.progressScreen = progress.transform; c.gamePlayScreen = gamePlay.transform; c.settingsScreen = settings.transform;
        c.pS = s.sounds;
        // The shop gets the same header as other screens, but its own shop link is switched off at
        // once, leaving back and diamond count.
        Header(t, "Shop", out c.arrow, out c.backButton, out c.diamondHolder, out Transform unused, out c.dimondsCount);
        unused.gameObject.SetActive(false);
        Transform background = Tap("ShopBackground", t, 0, 0, 6, 10, 1);

        c.buttonsHolder = Go("ShopButtons", t).transform;
        // This slider moves the buttons holder and takes its taps from the full-screen background,
        // unlike the settings slider, which uses its holder for all three fields.
        c.sC1 = c.buttonsHolder.gameObject.AddComponent<SliderClicker1>();
        c.sC1.objekat_koji_se_pomera = c.sC1.parent_od_dugmica = c.buttonsHolder;
        c.sC1.pozadina_za_kliktanje = background;
        // names and texts are paired by index, so both arrays need the same length and order; rows
        // then feeds fields by position, so row 0 is WatchVideo and row 8 FollowViber.
        string[] names = { "WatchVideo", "LikeOnFacebook", "FollowOnTwitter", "Tweet", "FollowOnVK", "DefaultShare", "InviteFriends", "ShareFacebook", "FollowViber" };
        int[] texts = { 13, 29, 24, 25, 26, 28, 32, 30, 27 };
        Transform[] rows = new Transform[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            // Rows are 5 by 1 and step down by 1.15: row 0 at y 3.35, row 8 at 3.35 − 8 × 1.15 =
            // −5.85.
            rows[i] = Tap(names[i], c.buttonsHolder, 0, 3.35f - i * 1.15f, 5, 1);
            SpriteR(names[i] + "Icon", rows[i]);
            Localize(loc, Label(names[i] + "Label", rows[i]), texts[i]);
        }
        c.watchVideo = rows[0]; c.likeOnFacebook = rows[1]; c.followOnTwitter = rows[2]; c.tweet = rows[3]; c.followOnVK = rows[4];
        c.defShare = rows[5]; c.inviteFriends = rows[6]; c.shareFacebook = rows[7]; c.followViber = rows[8];
        always.shop1 = rows[0]; always.shop2 = rows[1]; always.shop3 = rows[2]; always.shop4 = rows[3]; always.shop5 = rows[4];
        always.shop6 = rows[5]; always.shop7 = rows[6]; always.shop8 = rows[7]; always.shop9 = rows[8];
        // AlwaysActiveScript also gets the four share taps from the game script's end screen.
        always.endScreen1 = game.shareInstagram; always.endScreen2 = game.shareVK; always.endScreen3 = game.shareTwitter; always.endScreen4 = game.shareFacebook;

        c.moreDiamondsDialog = WorldDialog("MoreDiamondsDialog", t);
        c.moreDiaText = Mesh("MoreDiamondsText", c.moreDiamondsDialog, "", 0, 1);
        // The shadow is offset by 0.01 on both axes from the text at (0, 1).
        c.moreDiaTextShadow = Mesh("MoreDiamondsTextShadow", c.moreDiamondsDialog, "", 0.01f, 0.99f);
        c.moreDiaOk = Tap("MoreDiamondsOk", c.moreDiamondsDialog, 0, -1);
        c.moreDiaExit = Tap("MoreDiamondsExit", c.moreDiamondsDialog, 2, 2);
        always.moreDiamondsDialog = c.moreDiamondsDialog;
        return c;
    }

    /// <summary>A settings toggle: SettingsScript reads children 0 to 10 (8 and 9 are its on and off labels).</summary>
    static Transform WorldToggle(string name, Transform parent, float y, Localization loc, int onText)
    {
        // The build order below fixes the child indices SettingsScript reads: on icon 0, sides 1
        // and 2, fill 3, on and off marks 4 and 5, parts 6 and 7, on label 8, off label 9, off
        // icon 10; inserting or reordering a child shifts them.
        Transform toggle = Tap(name, parent, 0, y, 5, 0.9f);
        Go(name + "OnIcon", toggle);
        SpriteR(name + "Side1", toggle);
        SpriteR(name + "Side2", toggle);
        SpriteR(name + "Fill", toggle);
        Go(name + "OnMark", toggle);
        Go(name + "OffMark", toggle, active: false);
        Go(name + "Part6", toggle);
        Go(name + "Part7", toggle);
        // The off label uses the next text index, so music's 42 gives 43, sound's 44 gives 45 and
        // notifications' 40 gives 41; it, the off mark and the off icon start hidden, so each
        // toggle is first built showing its on parts.
        Localize(loc, Label(name + "OnLabel", toggle), onText);
        Text off = Label(name + "OffLabel", toggle);
        Localize(loc, off, onText + 1);
        off.gameObject.SetActive(false);
        Go(name + "OffIcon", toggle, active: false);
        return toggle;
    }

    static SettingsScript WorldSettings(GameObject settings, GameObject main, GameObject shop, Shared s, AlwaysActiveScript always, Localization loc)
    {
        Transform t = settings.transform;
        SettingsScript c = settings.AddComponent<SettingsScript>();
        c.settingsScreen = t; c.mainScreen = main.transform; c.shopScreen = shop.transform;
        c.pS = s.sounds;
        Header(t, "Settings", out c.arrow, out c.settingsBack, out c.diamondHolder, out c.shopFromHeader, out c.dimondsMesh);
        // Fourteen flag sprites, as many as the flag taps WorldLanguage builds.
        c.flags = Sprites("Flag", 14);
        c.greySide = Sprite("GreySide"); c.greyFill = Sprite("GreyFill"); c.blueSide = Sprite("BlueSide"); c.blueFIll = Sprite("BlueFill");

        c.buttons = Go("SettingsButtons", t).transform;
        // A 6 by 10 collider on the buttons holder, centered at z 1.
        BoxCollider group = c.buttons.gameObject.AddComponent<BoxCollider>();
        group.size = new Vector3(6, 10, 0.2f);
        group.center = new Vector3(0, 0, 1);
        SliderClicker2 slider = c.buttons.gameObject.AddComponent<SliderClicker2>();
        // The settings slider moves its holder and takes taps on the holder itself; granica_ is
        // set to 1.1, the same step as between the toggles at y 3.2, 2.1 and 1.0.
        slider.objekat_koji_se_pomera = slider.parent_od_dugmica = slider.pozadina_za_kliktanje = c.buttons;
        slider.granica_ = 1.1f;
        c.musicButton = WorldToggle("MusicButton", c.buttons, 3.2f, loc, 42);
        c.soundButton = WorldToggle("SoundButton", c.buttons, 2.1f, loc, 44);
        c.notificationButton = WorldToggle("NotificationButton", c.buttons, 1.0f, loc, 40);
        // The language button carries the flag holder 1.8 to its right; the remaining buttons
        // follow at y −1.2, −2.3, −3.55 and −4.65, and the settings shop button reuses the main
        // menu shop text index 2.
        c.languageButton = WorldButton("LanguageButton", c.buttons, loc, 9, 0, -0.1f);
        c.flagHolder = SpriteR("FlagHolder", c.languageButton, 1.8f, 0);
        c.shopButton = WorldButton("SettingsShopButton", c.buttons, loc, 2, 0, -1.2f);
        c.reseteButton = WorldButton("ResetButton", c.buttons, loc, 10, 0, -2.3f);
        c.rateButton = WorldButton("RateButton", c.buttons, loc, 11, 0, -3.55f);
        c.privacyButton = WorldButton("PrivacyButton", c.buttons, loc, 12, 0, -4.65f);

        // The reset confirmation is the dialog AlwaysActiveScript knows as GameProgressDialog; its
        // yes and no buttons sit at x −1 and 1.
        c.areYouSureDialog = WorldDialog("AreYouSureDialog", t);
        Localize(loc, Label("AreYouSureText", c.areYouSureDialog, "", 0, 1), 16);
        c.yesButton = WorldButton("YesButton", c.areYouSureDialog, loc, 17, -1, -1);
        c.noButton = WorldButton("NoButton", c.areYouSureDialog, loc, 18, 1, -1);
        always.GameProgressDialog = c.areYouSureDialog;
        return c;
    }

    static void WorldLanguage(GameObject settings, SettingsScript settingsScript, Shared s, AlwaysActiveScript always)
    {
        // The language screen is a root of its own rather than a child of settings, built with the
        // same position and flag arguments as a dialog root, and is linked both ways: it knows the
        // settings screen and script, and SettingsScript and AlwaysActiveScript get its transform.
        LanguageScript c = Go("LanguageScreen", null, 0, 0, -1, false).AddComponent<LanguageScript>();
        c.languageScreen = c.transform;
        c.settingsSreen = settings.transform;
        c.sS = settingsScript;
        c.pS = s.sounds;
        c.loc = s.localization;
        c.alwaysActiveScript = always;
        settingsScript.languageScreen = c.transform;
        always.languageDialog = c.transform;
        Tap("LanguageBackground", c.transform, 0, 0, 6, 10, 0.5f);
        c.backButton = Tap("LanguageBack", c.transform, -2.3f, 4.5f);
        // The first name, Engleski, is the same string DialogController falls back to when no
        // language is stored.
        string[] names = { "Engleski", "French", "Spanish", "Russian", "Bulgarian", "Croatian", "Malay", "Italian", "Dutch", "Polish", "Portugese", "Serbian", "Turkish", "Romanian" };
        c.flags = new Transform[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            // Flags fill a grid of four columns at x −1.8, −0.6, 0.6 and 1.8, with rows stepping
            // down 1.3 from y 3; for index 13, 13 % 4 = 1 and 13 / 4 = 3, giving (−0.6, −0.9).
            // Each flag gets a hidden Selected child.
            c.flags[i] = Tap("Flag" + names[i], c.transform, -1.8f + i % 4 * 1.2f, 3 - i / 4 * 1.3f, 1, 0.8f);
            Go("Flag" + names[i] + "Selected", c.flags[i], active: false);
        }
    }
}

using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.UI.Extensions.Examples;
using static Kit;

/// <summary>
/// The scenes the host builds in code, as the Unity editor would have saved them: the objects,
/// children, references and inspector listeners that the scripts use. Art is blank.
/// </summary>
public static partial class Scenes
{
    public const string Loading = "RiddleLoadingScene", Main = "RiddleMainScene", World = "RiddleWorldScene", Examples = "ExamplesScene";

    public static void Register()
    {
        Engine.RegisterScene(Loading, BuildLoading);
        Engine.RegisterScene(Main, BuildMain);
        Engine.RegisterScene(World, BuildWorld);
        Engine.RegisterScene(Examples, BuildExamples);
    }

    /// <summary>The always-on objects of a scene, created before the rest.</summary>
    class Shared
    {
        public Camera camera;
        public ScreenController screens;
        public CommunicationController communication;
        public PlaySounds sounds;
        public GPlaySkripta googlePlay;
        public Localization localization;
    }

    static readonly string[] soundNames = { "Music", "Click", "Back", "Locked", "Swipe", "Hint", "Solve", "Letter", "Solved", "Sound9", "Reward", "Key" };

    static Camera MainCamera()
    {
        GameObject go = Go("Main Camera", null, 0, 0, -10);
        go.tag = "MainCamera";
        return go.AddComponent<Camera>();
    }

    static CommunicationController Communication()
    {
        CommunicationController c = Go("CommunicationController").AddComponent<CommunicationController>();
        c.startBalance = 200;
        return c;
    }

    static Localization NewLocalization()
    {
        Localization loc = Go("Localization").AddComponent<Localization>();
        loc.StandardFont = BlankFont;
        loc.StandardFontMat = new Material { name = "BlankFontMaterial" };
        return loc;
    }

    static Shared AlwaysOn()
    {
        Shared s = new Shared { camera = MainCamera() };
        s.screens = Go("ScreenController").AddComponent<ScreenController>();
        s.communication = Communication();
        s.sounds = Go("PlaySounds").AddComponent<PlaySounds>();
        s.sounds.sounds = new AudioSource[soundNames.Length];
        for (int i = 0; i < soundNames.Length; i++)
        {
            s.sounds.sounds[i] = Go(soundNames[i], s.sounds.transform).AddComponent<AudioSource>();
            s.sounds.sounds[i].clip = new AudioClip { name = soundNames[i] };
        }
        s.sounds.sounds[0].loop = s.sounds.sounds[0].playOnAwake = true;
        s.screens.soundsController = s.sounds;
        s.googlePlay = Go("GPlaySkripta").AddComponent<GPlaySkripta>();
        s.localization = NewLocalization();
        return s;
    }

    static void BuildLoading()
    {
        Camera camera = MainCamera();
        Communication();
        Localization loc = NewLocalization();
        Go("ScreenShot").AddComponent<ScreenShot>();

        LoaderScript loader = Go("Loader").AddComponent<LoaderScript>();
        loader.LocalizationController = loc;
        loader.time = 3;
        loader.backgroundSprite = Sprites("LoadingBackground", 5);
        loader.Background = SpriteR("LoadingBackground", loader.transform, 0, 0);
        loader.LoaderHolder = Go("LoaderHolder", loader.transform, -2.3f, -3).transform;
        loader.loader = SpriteR("LoaderBar", loader.LoaderHolder).transform;
        loader.loader.localScale = new Vector3(0, 1, 1);
        Localize(loc, Label("LoadingLabel", loader.LoaderHolder, "", 2.3f, 0.5f), 14);
        Canvas canvas = new Canvas("LoadingCanvas");
        loader.ContinueButton = Button("ContinueButton", canvas.root, 0, -300, false);
        Localize(loc, Label("ContinueLabel", loader.ContinueButton.transform), 15);

        NativeAdFullScreenController ad = Ui("NativeAdFullScreen").AddComponent<NativeAdFullScreenController>();
        ad.transform.localScale = new Vector3(0.01f, 0.01f, 1);
        ad.HudCamera = camera;
        Transform panel = Ui("NativeAdPanel", ad.transform, 0, 0, false).transform;
        ad.TapToContinueButton = Button("TapToContinue", panel, 0, -420);
        Localize(loc, Label("TapToContinueLabel", ad.TapToContinueButton.transform), 15);
        ad.headline = Clickable(Label("AdHeadline", panel, "", 0, 300));
        ad.descriptionLine = Clickable(Label("AdDescription", panel, "", 0, 180));
        ad.nativeAdIcon = Clickable(Img("AdIcon", panel, -200, 300));
        ad.nativeAdImage = Clickable(Img("AdImage", panel, 0, -20));
        ad.CalltoActionGameObject = Clickable(Img("AdCallToAction", panel, 0, -250)).gameObject;
        Text callToAction = Label("AdCallToActionText", ad.CalltoActionGameObject.transform);
        Label("AdCallToActionShadow", callToAction.transform);
        ad.InfoImageGameObject = Img("AdInfo", panel, 250, 400).gameObject;
    }

    /// <summary>Gives a canvas element a collider of its rect's size, for the ad's raycasts.</summary>
    static T Clickable<T>(T element) where T : Component
    {
        RectTransform rect = (RectTransform)element.transform;
        element.gameObject.AddComponent<BoxCollider>().size = new Vector3(rect.sizeDelta.x, rect.sizeDelta.y, 20);
        return element;
    }

    /// <summary>A uGUI canvas root: canvas units are pixels at scale 1.</summary>
    class Canvas
    {
        public readonly Transform root;
        public Canvas(string name) { root = Ui(name).transform; }
    }

    static void BuildExamples()
    {
        MainCamera();
        Canvas canvas = new Canvas("ExamplesCanvas");

        Example01ScrollView view1 = ScrollView<Example01ScrollView>("Example01", canvas.root, out GameObject cell1);
        Set(cell1.AddComponent<Example01ScrollViewCell>(), "message", Label("Message", cell1.transform));
        Set(Go("Example01Scene", canvas.root).AddComponent<Example01Scene>(), "scrollView", view1);

        Example02ScrollView view2 = ScrollView<Example02ScrollView>("Example02", canvas.root, out GameObject cell2);
        SelectableCell<Example02ScrollViewCell>(cell2);
        Set(Go("Example02Scene", canvas.root).AddComponent<Example02Scene>(), "scrollView", view2);

        Example03ScrollView view3 = ScrollView<Example03ScrollView>("Example03", canvas.root, out GameObject cell3);
        SelectableCell<Example03ScrollViewCell>(cell3);
        Set(Go("Example03Scene", canvas.root).AddComponent<Example03Scene>(), "scrollView", view3);

        HorizontalScrollSnap snap = Ui("ScrollSnap", canvas.root).AddComponent<HorizontalScrollSnap>();
        snap._screensContainer = (RectTransform)Ui("ScrollSnapPages", snap.transform).transform;
        for (int i = 0; i < 3; i++) ((RectTransform)Ui("Page" + i, snap._screensContainer, i * 800).transform).sizeDelta = new Vector2(800, 600);
        for (int i = 0; i < 3; i++)
        {
            PaginationScript dot = Img("PageDot" + i, canvas.root, -100 + i * 100, -500).gameObject.AddComponent<PaginationScript>();
            dot.hss = snap;
            dot.Page = i;
        }
        Img("PageDotUnassigned", canvas.root, 200, -500).gameObject.AddComponent<PaginationScript>().Page = 1;

        CooldownButton cooldown = Button("CooldownButton", canvas.root, 0, -700).gameObject.AddComponent<CooldownButton>();
        Img("CooldownEffect", cooldown.transform).gameObject.AddComponent<CooldownEffect_SAUIM>().cooldown = cooldown;
    }

    static T ScrollView<T>(string name, Transform parent, out GameObject cell) where T : MonoBehaviour
    {
        GameObject viewObject = Ui(name + "ScrollView", parent);
        ScrollPositionController controller = viewObject.AddComponent<ScrollPositionController>();
        T view = viewObject.AddComponent<T>();
        Set(view, "scrollPositionController", controller);
        Set(view, "cellContainer", Ui(name + "Cells", viewObject.transform).transform);
        cell = Engine.MakePrefab(Ui(name + "Cell"));
        Set(view, "cellBase", cell);
        return view;
    }

    static void SelectableCell<T>(GameObject cell) where T : Component
    {
        T script = cell.AddComponent<T>();
        Set(script, "message", Label("Message", cell.transform));
        Set(script, "image", cell.AddComponent<Image>());
        Set(script, "button", cell.AddComponent<Button>());
    }

    /// <summary>The gameplay screen both front-ends share: world-space text meshes and colliders.</summary>
    static GamePlayMainScript GamePlay(GameObject screen, Shared s, Transform progressScreen, Transform shopScreen, GameObject nextGameScreen)
    {
        GamePlayMainScript g = screen.AddComponent<GamePlayMainScript>();
        Transform t = screen.transform;
        g.gamePlayScreen = t;
        g.progressScreen = progressScreen;
        g.shopScreen = shopScreen;
        g.nextRiddleGameScreen = nextGameScreen;
        g.pS = s.sounds;
        g.gPS = s.googlePlay;
        g.font = BlankFont;
        g.font2 = new Font { name = "BlankFont2" };
        g.mat = new Material { name = "FontMaterial" };
        g.mat1 = new Material { name = "FontMaterial2" };

        g.arrow = Go("GameArrow", t).transform;
        g.backButton = Tap("GameBack", g.arrow, -2.5f, 4.5f);
        g.diamondHolder = Go("GameDiamondHolder", t).transform;
        g.shopFromHEader = Tap("GameShop", g.diamondHolder, 2.4f, 4.5f);
        g.diamonds = Mesh("GameDiamonds", g.diamondHolder, "", 1.7f, 4.5f);
        g.riddleTitle = Mesh("RiddleTitle", t, "Riddle", 0, 4.5f);
        g.riddleTitleShadow = Mesh("RiddleTitleShadow", t, "Riddle", 0, 4.48f);
        g.textMesh = Mesh("RiddleText", t);
        g.textTransform = g.textMesh.transform;
        g.textShadow = Mesh("RiddleTextShadow", t);
        g.textShadowTransform = g.textShadow.transform;
        g.startPosition = 3;

        GameObject letter = Engine.MakePrefab(Go("LetterSlot"));
        letter.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.2f);
        letter.AddComponent<Animator>();
        SpriteR("SlotBox", letter.transform);
        SpriteR("SlotShadow", letter.transform);
        Mesh("SlotLetter", letter.transform);
        Mesh("SlotKey", letter.transform);
        g.letterPrefab = letter;
        g.letterParent = Go("Letters", t);
        g.solution = g.letterParent.transform;

        g.gameInProgress = Go("GameInProgress", t).transform;
        g.hintButton = Tap("HintButton", g.gameInProgress, -1.6f, -1.2f, 1.2f);
        g.randomCharacterButton = Tap("LetterButton", g.gameInProgress, 0, -1.2f, 1.2f);
        g.solveButton = Tap("SolveButton", g.gameInProgress, 1.6f, -1.2f, 1.2f);
        g.keyboard = Go("Keyboard", g.gameInProgress).transform;
        List<Transform> keys = new List<Transform>();
        Transform[] rows = new Transform[3];
        for (int r = 0; r < 3; r++)
        {
            rows[r] = Go("Row" + (r + 1), g.keyboard).transform;
            for (int i = 0; i < 7; i++)
            {
                Transform key = Tap("Key" + (r * 7 + i), rows[r], -2.1f + i * 0.7f, -2.2f - r * 0.8f, 0.6f, 0.6f);
                key.gameObject.AddComponent<Animation>().enabled = false;
                for (int c = 0; c < 4; c++) SpriteR("KeyArt" + c, key);
                Mesh("KeyLetter", key);
                Mesh("KeyLetterShadow", key);
                keys.Add(key);
            }
        }
        g.row1 = rows[0]; g.row2 = rows[1]; g.row3 = rows[2];
        g.keyboardButtons = keys.ToArray();

        g.gameFinished = Go("GameFinished", t, active: false).transform;
        g.continueButton = Tap("ContinueButton", g.gameFinished, 0, -3, 2);
        g.diamondsWon = Mesh("DiamondsWon", g.gameFinished, "", 0, -1.8f);
        g.shareInstagram = Tap("ShareInstagram", g.gameFinished, -1.8f, -4.2f, active: false);
        g.shareVK = Tap("ShareVK", g.gameFinished, -0.6f, -4.2f, active: false);
        g.shareTwitter = Tap("ShareTwitter", g.gameFinished, 0.6f, -4.2f, active: false);
        g.shareFacebook = Tap("ShareFacebook", g.gameFinished, 1.8f, -4.2f, active: false);
        Go("SaveTexture", g.gameFinished).AddComponent<SaveTexture>().rt = new RenderTexture(1000, 800, 24);

        g.hintDialog = Go("HintDialog", t, active: false).transform;
        g.hintText = Label("HintText", g.hintDialog, "", 0, -2.5f);
        g.backHintDialog = Tap("HintBack", g.hintDialog, 0, -3.5f);
        g.notEnoughDiamonds = NoDiamonds("NoDiamondsHint", t, out g.backNotEnoughDialog, out g.goToShop);
        g.notEnoughDiamonds1 = NoDiamonds("NoDiamondsLetter", t, out g.backNotEnoughDialog1, out g.goToShop1);
        g.notEnoughDiamonds2 = NoDiamonds("NoDiamondsSolve", t, out g.backNotEnoughDialog2, out g.goToShop2);

        g.diamondFadeout = Fadeout("DiamondFadeoutHint", t);
        g.diamondFadeout1 = Fadeout("DiamondFadeoutSolve", t);
        g.diamondFadeout2 = Fadeout("DiamondFadeoutLetter", t);

        Transform[] tutorial = new Transform[5], tutorialButtons = new Transform[5];
        for (int i = 0; i < 5; i++)
        {
            tutorial[i] = Go("Tutorial" + (i + 1), t, active: false).transform;
            Mesh("Tutorial" + (i + 1) + "Text", tutorial[i], "Tutorial step " + (i + 1), 0, 2.4f);
            tutorialButtons[i] = Tap("Tutorial" + (i + 1) + "Button", tutorial[i], 0, 1.8f);
        }
        g.tuta1 = tutorial[0]; g.tuta2 = tutorial[1]; g.tuta3 = tutorial[2]; g.tuta4 = tutorial[3]; g.tuta5 = tutorial[4];
        g.tuta1Button = tutorialButtons[0]; g.tuta2Button = tutorialButtons[1]; g.tuta3Button = tutorialButtons[2];
        g.tuta4Button = tutorialButtons[3]; g.tuta5Button = tutorialButtons[4];
        return g;
    }

    static Transform NoDiamonds(string name, Transform parent, out Transform back, out Transform shop)
    {
        Transform dialog = Go(name, parent, active: false).transform;
        Mesh(name + "Text", dialog, "Not enough diamonds", 0, -2.2f);
        back = Tap(name + "Back", dialog, -1, -3.2f);
        shop = Tap(name + "Shop", dialog, 1, -3.2f);
        return dialog;
    }

    static Transform Fadeout(string name, Transform parent)
    {
        Transform fadeout = Go(name, parent, 0, 0.571f, active: false).transform;
        SpriteR(name + "Diamond", fadeout);
        Mesh(name + "Text", fadeout, "-");
        return fadeout;
    }

    /// <summary>The promotion of the next game, a uGUI screen in both front-ends.</summary>
    static GameObject NextGameScreen(Transform canvas, Localization loc)
    {
        NextRiddleGameController next = Ui("NextGameScreen", canvas, 0, 0, false).AddComponent<NextRiddleGameController>();
        next.localization = loc;
        next.promoTextForRiddle2 = Label("NextGamePromo", next.transform, "", 0, 200);
        next.InstallButton = Button("NextGameInstall", next.transform, 0, -200);
        Localize(loc, Label("NextGameInstallLabel", next.InstallButton.transform), 31);
        next.BackButton = Button("NextGameBack", next.transform, -450, 850);
        return next.gameObject;
    }
}

/*
 * Drives this app's back navigation, loads the question database for the chosen language, measures
 * the camera's horizontal extent and shows or hides shop and end-screen items from a list of share
 * targets. Awake runs first: it resets the screen flags, turns the saved language name into the
 * FLAG index and only then calls LoadDatabase, which reads FLAG. Update reads and rewrites the
 * static showedScreenOrDialog flags on every Escape press, and other scripts share the static
 * shop-origin flags, bounds and xmlHolder. SetShareOptions combines the saved OFFERS string with
 * the incoming list before ShopScript rebuilds its buttons.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;
using UnityEngine.UI;
using System.Xml;
using System.Timers;
using UnityEngine.SceneManagement;

public class AlwaysActiveScript : MonoBehaviour
{

    //TEXTURE & UI
    public static bool shopFromProgress, shopFromMainMenu, shopFromGamePlay, shopFromShopFromSettings, calledFromShop;
    /// <summary>
    /// Half the visible width of the main camera in world units, set once in Awake from
    /// OrthographicBounds.
    /// </summary>
    public static float bounds;

    public Transform shop1, shop2, shop3, shop4, shop5, shop6, shop7, shop8, shop9, endScreen1, endScreen2, endScreen3, endScreen4;
    public ShopScript ss;
    private string offers;
    private Transform tempTransform;

    /// <summary>
    /// arg is a '#'-separated list of package names, e.g. "a#b" splits to ["a","b"], and an empty
    /// part stays in the list as an empty string. For each recognised name, a shop item is shown
    /// when its character in OFFERS is '0' and hidden for any other character. Items whose package
    /// is not in the list keep whatever active state they already had. Index 8 is read, so OFFERS
    /// must be at least nine characters long; the default and the Awake reset both give nine.
    /// </summary>
    public void SetShareOptions(string arg)
    {
        Debug.Log("UNITY------>SHARE");
        Debug.Log(arg);
        offers = PlayerPrefs.GetString("OFFERS", "000000000");
        string[] arr = arg.Split(new string[] { "#" }, StringSplitOptions.None);
        for (int i = 0; i < arr.Length; i++)
        {
            if (arr[i] == "com.facebook.katana")
            {
                if (offers[1] == '0')
                {
                    shop2.gameObject.SetActive(true);
                }
                else
                {
                    shop2.gameObject.SetActive(false);
                }
                
                if (offers[7] == '0')
                {
                    shop8.gameObject.SetActive(true);
                }
                else
                {
                    shop8.gameObject.SetActive(false);
                }

                endScreen4.gameObject.SetActive(true);
            }
            if (arr[i] == "com.twitter.android")
            {
                if (offers[2] == '0')
                {
                    shop3.gameObject.SetActive(true);
                }
                else
                {
                    shop3.gameObject.SetActive(false);
                }
                
                if (offers[3] == '0')
                {
                    shop4.gameObject.SetActive(true);
                }
                else
                {
                    shop4.gameObject.SetActive(false);
                }
                endScreen3.gameObject.SetActive(true);
            }
            if (arr[i] == "com.instagram.android")
            {
                endScreen1.gameObject.SetActive(true);
            }
            if (arr[i] == "com.vkontakte.android")
            {
                if (offers[4] == '0')
                {
                    shop5.gameObject.SetActive(true);
                }
                else
                {
                    shop5.gameObject.SetActive(false);
                }
                endScreen2.gameObject.SetActive(true);
            }
            if (arr[i] == "com.viber.voip")
            {
                if (offers[8] == '0')
                {
                    shop9.gameObject.SetActive(true);
                }
                else
                {
                    shop9.gameObject.SetActive(false);
                }
            }
        }
        // Runs after all the toggles so ShopScript builds its buttons from the final active
        // states.
        ss.SetUpButtons();
    }

    public void SetShareOptions1(string arg)
    {
        Debug.Log("UNITY------>SHARE1");
        Debug.Log(arg);
    }

    //MENU ITEMS
    public Transform mainScreen;
    public Transform progressScreen;
    public Transform gamePLayScreen;
    public Transform settingsScreen;
    public Transform shopScreen;
    public Transform languageDialog;
    public Transform ExitDialog;
    public Transform doYouLikeDialoig;
    public Transform GameProgressDialog;
    public Transform moreDiamondsDialog;
    public TextMesh riddleTitle;

    /// <summary>
    /// Exactly one entry is meant to be true, the screen or dialog now in front. Update tests the
    /// entries from index 0 upward, so if two were true the lowest index would win.
    /// </summary>
    public static bool[] showedScreenOrDialog;
    //0 - MainScreen
    //1 - ProgressScreen
    //2 - GamePLayScreen
    //3 - SettingsScreen
    //4 - ShopScreen
    //5 - LanguageDialog
    //6 - ExitDialog
    //7 - DoYouLikeDialoig
    //8 - GameProgressDialog
    //9 - MoreDiamondsDialog

    //GAME
    public GameObject letterParent;
    public Transform levelParentHolder;
    public Transform pageParent;

    private TextAsset asset;
    public static XmlNode xmlHolder;
    private int randomNumber;
    void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        showedScreenOrDialog = new bool[10];
        for (int i = 0; i < showedScreenOrDialog.Length; i++)
        {
            showedScreenOrDialog[i] = false;
        }
        // The app starts on the main screen, so index 0 is the only flag set.
        showedScreenOrDialog[0] = true;
        // Must run before LoadDatabase, which reads the FLAG value this call writes.
        ReturnLanguageIndex(PlayerPrefs.GetString("language"));
        LoadDatabase(PlayerPrefs.GetInt("FLAG", 0));
        bounds = OrthographicBounds(Camera.main).extents.x;
        // One-time step: when UPDATE has never been set, OFFERS is reset to nine '0' characters,
        // and UPDATE=1 stops the reset on later launches.
        if (PlayerPrefs.GetInt("UPDATE", 0) == 0)
        {
            PlayerPrefs.SetString("OFFERS", "000000000");
            PlayerPrefs.SetInt("UPDATE", 1);
        }
    }

    /// <summary>
    /// Maps a saved language name to the FLAG index that LoadDatabase uses to pick a database file,
    /// e.g. "Russian" gives 3 and loads Database/russian. Any name not in the list, including a
    /// missing preference, falls to the default of 0.
    /// </summary>
    private void ReturnLanguageIndex(string language)
    {
        switch (language)
        {
            case "Engleski":
                PlayerPrefs.SetInt("FLAG", 0);
                break;
            case "Bulgarian":
                PlayerPrefs.SetInt("FLAG", 4);
                break;
            case "Croatian":
                PlayerPrefs.SetInt("FLAG", 5);
                break;
            case "Dutch":
                PlayerPrefs.SetInt("FLAG", 8);
                break;
            case "French":
                PlayerPrefs.SetInt("FLAG", 1);
                break;
            case "Italian":
                PlayerPrefs.SetInt("FLAG", 7);
                break;
            case "Malay":
                PlayerPrefs.SetInt("FLAG", 6);
                break;
            case "Polish":
                PlayerPrefs.SetInt("FLAG", 9);
                break;
            case "Portugese":
                PlayerPrefs.SetInt("FLAG", 10);
                break;
            case "Romanian":
                PlayerPrefs.SetInt("FLAG", 13);
                break;
            case "Russian":
                PlayerPrefs.SetInt("FLAG", 3);
                break;
            case "Serbian":
                PlayerPrefs.SetInt("FLAG", 11);
                break;
            case "Spanish":
                PlayerPrefs.SetInt("FLAG", 2);
                break;
            case "Turkish":
                PlayerPrefs.SetInt("FLAG", 12);
                break;
            default:
                PlayerPrefs.SetInt("FLAG", 0);
                break;
        }
    }

    /// <summary>
    /// Escape acts as a back button, and each press moves one level back according to the current
    /// true flag. Only the first true flag in the chain is handled, and after a move the flag for
    /// the new front screen is set and the old one cleared.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (showedScreenOrDialog[0])
            {
                ExitDialog.gameObject.SetActive(true);
                showedScreenOrDialog[0] = false;
                showedScreenOrDialog[6] = true;
            }
            else
            if (showedScreenOrDialog[1] && !progressScreen.GetComponent<BoxCollider>().enabled)
            {
                showedScreenOrDialog[0] = true;
                showedScreenOrDialog[1] = false;
                if (levelParentHolder.transform.childCount > 0)
                {
                    // Destroying children while enumerating the transform works because Unity
                    // defers Destroy until the end of the frame.
                    foreach (Transform child in levelParentHolder.transform)
                        Destroy(child.gameObject);
                }
                if (pageParent.transform.childCount > 0)
                {
                    foreach (Transform child in pageParent.transform)
                        Destroy(child.gameObject);
                }
                mainScreen.gameObject.SetActive(true);
                progressScreen.gameObject.SetActive(false);
            }
            else
            if (showedScreenOrDialog[2])
            {
                showedScreenOrDialog[1] = true;
                showedScreenOrDialog[2] = false;
                // Restores the title text from GamePlayMainScript.tempString when going back to
                // the progress screen.
                riddleTitle.text = GamePlayMainScript.tempString;
                if (letterParent.transform.childCount > 0)
                {
                    foreach (Transform child in letterParent.transform)
                        Destroy(child.gameObject);
                }
                progressScreen.gameObject.SetActive(true);
                gamePLayScreen.gameObject.SetActive(false);
            }
            else
            if (showedScreenOrDialog[3])
            {
                // The Android activity call is made only outside the editor, because
                // AndroidJavaClass needs the Android runtime; it invokes the activity's
                // PrikaziBaner method with an empty string.
                if(!Application.isEditor)
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        jo.Call("PrikaziBaner", string.Empty);
                    }
                }
                showedScreenOrDialog[0] = true;
                showedScreenOrDialog[3] = false;
                mainScreen.gameObject.SetActive(true);
                settingsScreen.gameObject.SetActive(false);
            }
            else
            if (showedScreenOrDialog[4])
            {
                // Origins are tested in this order, and the first one set decides where Escape
                // returns. If none is set, Escape leaves the shop open and the flags unchanged.
                if (shopFromShopFromSettings)
                {
                    showedScreenOrDialog[3] = true;
                    showedScreenOrDialog[4] = false;
                    shopFromShopFromSettings = false;
                    settingsScreen.gameObject.SetActive(true);
                    shopScreen.gameObject.SetActive(false);
                }
                else
                if (shopFromMainMenu)
                {
                    showedScreenOrDialog[0] = true;
                    showedScreenOrDialog[4] = false;
                    shopFromMainMenu = false;
                    mainScreen.gameObject.SetActive(true);
                    shopScreen.gameObject.SetActive(false);
                }
                else
                if (shopFromProgress)
                {
                    showedScreenOrDialog[1] = true;
                    showedScreenOrDialog[4] = false;
                    shopFromProgress = false;
                    progressScreen.gameObject.SetActive(true);
                    shopScreen.gameObject.SetActive(false);
                }
                else
                if (shopFromGamePlay)
                {
                    showedScreenOrDialog[2] = true;
                    showedScreenOrDialog[4] = false;
                    gamePLayScreen.gameObject.SetActive(true);
                    shopScreen.gameObject.SetActive(false);
                }
            }
            else
            if (showedScreenOrDialog[5])
            {
                // Dialogs only hide themselves and give the focus flag back to the screen they sit
                // over: settings for the language and game-progress dialogs, main for the exit and
                // like dialogs, and the shop for the diamonds dialog.
                showedScreenOrDialog[3] = true;
                showedScreenOrDialog[5] = false;
                languageDialog.gameObject.SetActive(false);
            }
            else
            if (showedScreenOrDialog[6])
            {
                showedScreenOrDialog[0] = true;
                showedScreenOrDialog[6] = false;
                ExitDialog.gameObject.SetActive(false);
            }
            else
            if (showedScreenOrDialog[7])
            {
                showedScreenOrDialog[0] = true;
                showedScreenOrDialog[7] = false;
                doYouLikeDialoig.gameObject.SetActive(false);
            }
            else
            if (showedScreenOrDialog[8])
            {
                showedScreenOrDialog[3] = true;
                showedScreenOrDialog[8] = false;
                GameProgressDialog.gameObject.SetActive(false);
            }
            else
            if (showedScreenOrDialog[9])
            {
                showedScreenOrDialog[4] = true;
                showedScreenOrDialog[9] = false;
                moreDiamondsDialog.gameObject.SetActive(false);
            }
        }
    }
    
    /// <summary>
    /// x uses the same numbering as ReturnLanguageIndex. Each branch tries a second load when the
    /// first returns null, and any x outside 0–13 loads the English file. If the asset is still
    /// null, reading asset.text throws a NullReferenceException.
    /// </summary>
    public void LoadDatabase(int x)
    {
        if (x == 0)
        {
            asset = (TextAsset)Resources.Load("Database/english");
            if (asset == null)
            {
                asset = (TextAsset)Resources.Load("Database/english");
            }
        }
        else if (x == 1)
        {
            asset = (TextAsset)Resources.Load("Database/french");
            if (asset == null)
            {
                asset = (TextAsset)Resources.Load("Database/french");
            }
        }
        else if (x == 2)
        {
            asset = (TextAsset)Resources.Load("Database/spanish");
            if (asset == null)
            {
                asset = (TextAsset)Resources.Load("Database/spanish");
            }
        }
        else if (x == 3)
        {
            asset = (TextAsset)Resources.Load("Database/russian");
            if (asset == null)
            {
                asset = (TextAsset)Resources.Load("Database/russian");
            }
        }
        else if (x == 4)
        {
            asset = (TextAsset)Resources.Load("Database/bulgarian");
            if (asset == null)
            {
                asset = (TextAsset)Resources.Load("Database/bulgarian");
            }
        }
        else if (x == 5)
        {
            asset = (TextAsset)Resources.Load("Database/croatian");
            if (asset == null)
            {
                asset = (TextAsset)Resources.Load("Database/croatian");
            }
        }
        else if (x == 6)
        {
            asset = (TextAsset)Resources.Load("Database/malay");
            if (asset == null)
            {
                asset = (TextAsset)Resources.Load("Database/nmalay");
            }
        }
        else if (x == 7)
        {
            asset = (TextAsset)Resources.Load("Database/italian");
            if (asset == null)
            {
                asset = (TextAsset)Resources.Load("Database/italian");
            }
        }
        else if (x == 8)
        {
            asset = (TextAsset)Resources.Load("Database/dutch");
            if (asset == null)
            {
                asset = (TextAsset)Resources.Load("Database/dutch");
            }
        }
        else if (x == 9)
        {
            asset = (TextAsset)Resources.Load("Database/polish");
            if (asset == null)
            {
                asset = (TextAsset)Resources.Load("Database/polish");
            }
        }
        else if (x == 10)
        {
            asset = (TextAsset)Resources.Load("Database/portuguese");
            if (asset == null)
            {
                asset = (TextAsset)Resources.Load("Database/portuguese");
            }
        }
        else if (x == 11)
        {
            asset = (TextAsset)Resources.Load("Database/serbian");
            if (asset == null)
            {
                asset = (TextAsset)Resources.Load("Database/serbian");
            }
        }
        else if (x == 12)
        {
            asset = (TextAsset)Resources.Load("Database/turkish");
            if (asset == null)
            {
                asset = (TextAsset)Resources.Load("Database/turkish");
            }
        }
        else if (x == 13)
        {
            asset = (TextAsset)Resources.Load("Database/romanian");
            if (asset == null)
            {
                asset = (TextAsset)Resources.Load("Database/romanian");
            }
        }
        else
        {
            asset = (TextAsset)Resources.Load("Database/english");
            if (asset == null)
            {
                asset = (TextAsset)Resources.Load("Database/english");
            }
        }

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(asset.text);
        // The question list is taken from the document's first node, so each database file must
        // begin with that list element. Each child node is counted as one question.
        xmlHolder = xmlDoc.FirstChild;
        ScreenController.instance.numberOfQuestions = xmlHolder.ChildNodes.Count;
    }

    /// <summary>
    /// Builds a box centred on the camera whose height is twice orthographicSize and whose width is
    /// the height times the screen aspect. Example: size 5 on a 1920×1080 screen gives height 10,
    /// aspect about 1.778 and width about 17.78, so extents.x is about 8.89. Depth is zero.
    /// </summary>
    public Bounds OrthographicBounds(Camera camera)
    {
        float screenAspect = (float)Screen.width / (float)Screen.height;
        float cameraHeight = camera.orthographicSize * 2;
        Bounds bounds = new Bounds(
            camera.transform.position,
            new Vector3(cameraHeight * screenAspect, cameraHeight, 0));
        return bounds;
    }


}

/*
 * Drives the shop screen, where one-time social offers and a rewarded video earn diamonds.
 * OnEnable hides the rows of offers already recorded in preferences, shows the diamond count, asks
 * CommunicationController to check for video ads and resizes every row in SettingsButtonHolder to
 * suit the screen's aspect ratio. Each offer handler records the offer under its own preference
 * key through SetOfferStatus, starts the external action and then runs the AddRweard coroutine,
 * which a second later pays diamonds and hides the offer's row. Back and Escape return to
 * whichever screen the shared goto flags name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopController : MonoBehaviour
{
    public Localization localization;

    /// <summary>
    /// Buttons
    /// </summary>
    public Button BackButton;
    public Button watchVideoButton;
    public Button FollowOnTwitterButton;
    public Button TweetButton;
    public Button FollowOnVKButton;
    public Button FollowUsOnViberButton;
    public Button ShareAppButton;
    public Button LikeOnFacebookButton;
    public Button ShareOnFacebookButton;

    /// <summary>
    /// Every entry is resized in OnEnable to buttonWidhtSize by buttonHeightSize, so each entry
    /// needs a RectTransform.
    /// </summary>
    public GameObject[] SettingsButtonHolder;
    public GameObject RewardDialog;
    public Text RewardDialogText;

    /// <summary>
    /// The width carries over between activations. OnEnable only overwrites it for ratios of 0.46
    /// and above, so a narrower screen keeps 450 or whatever an earlier activation chose.
    /// </summary>
    float buttonWidhtSize = 450;
    float buttonHeightSize = 195;

    /// <summary>
    /// Other
    /// </summary>
    public Text dimondsCount;

    void OnEnable()
    {
        GetOfferStatus();
        dimondsCount.text = ScreenController.instance.GetDiamondsNumber().ToString();
        SetShadowText();

        CommunicationController.instance.CheckVideoAds();

        // Width over height, so portrait screens give values below 1. For example, 1080 by 1920
        // gives 0.5625 and sets 480, 1080 by 2160 gives 0.5 and sets 450, and 1536 by 2048 gives
        // 0.75 and sets 550, as any landscape screen does.
        float aspectScreenRatio = (float)Screen.width / (float)Screen.height;

        if (aspectScreenRatio >= 0.46f && aspectScreenRatio < 0.56f)
        {
            buttonWidhtSize = 450;
        }
        else if (aspectScreenRatio >= 0.56f && aspectScreenRatio < 0.75f)
        {
            buttonWidhtSize = 480;
        }
        else if (aspectScreenRatio >= 0.75f)
        {
            buttonWidhtSize = 550;
        }
        
        for (int i = 0; i < SettingsButtonHolder.Length; i++)
        {
            SettingsButtonHolder[i].transform.GetComponent<RectTransform>().sizeDelta = new Vector2(buttonWidhtSize, buttonHeightSize);
        }
    }

    void Start()
    {
        BackButton.onClick.AddListener(Back);
        watchVideoButton.onClick.AddListener(WatchVideo);
        FollowOnTwitterButton.onClick.AddListener(FollowOnTwitter);
        TweetButton.onClick.AddListener(Tweet);
        FollowOnVKButton.onClick.AddListener(FollowOnVK);
        FollowUsOnViberButton.onClick.AddListener(FollowOnViber);
        ShareAppButton.onClick.AddListener(ShareApp);
        ShareOnFacebookButton.onClick.AddListener(ShareOnFacebook);
        LikeOnFacebookButton.onClick.AddListener(LikeOnFacebook);
    }

    /// <summary>
    /// For each offer button, child 0 is a Text whose own child 0 is another Text. The inner text
    /// is copied onto the outer one so that both show the same string, including on rows
    /// GetOfferStatus has just hidden.
    /// </summary>
    void SetShadowText()
    {
        watchVideoButton.transform.GetChild(0).GetComponent<Text>().text = watchVideoButton.transform.GetChild(0).GetChild(0).GetComponent<Text>().text;
        FollowOnTwitterButton.transform.GetChild(0).GetComponent<Text>().text = FollowOnTwitterButton.transform.GetChild(0).GetChild(0).GetComponent<Text>().text;
        TweetButton.transform.GetChild(0).GetComponent<Text>().text = TweetButton.transform.GetChild(0).GetChild(0).GetComponent<Text>().text;
        FollowOnVKButton.transform.GetChild(0).GetComponent<Text>().text = FollowOnVKButton.transform.GetChild(0).GetChild(0).GetComponent<Text>().text;
        FollowUsOnViberButton.transform.GetChild(0).GetComponent<Text>().text = FollowUsOnViberButton.transform.GetChild(0).GetChild(0).GetComponent<Text>().text;
        ShareAppButton.transform.GetChild(0).GetComponent<Text>().text = ShareAppButton.transform.GetChild(0).GetChild(0).GetComponent<Text>().text;
        LikeOnFacebookButton.transform.GetChild(0).GetComponent<Text>().text = LikeOnFacebookButton.transform.GetChild(0).GetChild(0).GetComponent<Text>().text;
        ShareOnFacebookButton.transform.GetChild(0).GetComponent<Text>().text = ShareOnFacebookButton.transform.GetChild(0).GetChild(0).GetComponent<Text>().text;
    }

    /// <summary>
    /// Checks the origin flags in a fixed order (settings, then progress, then gameplay) and falls
    /// back to the main screen when none is set.
    /// </summary>
    void Back()
    {
        ScreenController.instance.PlaySound(2);

        // As in ShopScript, the flag followed is cleared, so the gameplay's own shop button (which
        // sets only its flag) is not sent back to an earlier origin.
        if (ScreenController.instance.gotoSettings)
        {
            ScreenController.instance.gotoSettings = false;
            ScreenController.instance.ShowSettingsScreen();
        }
        else if (ScreenController.instance.gotoProgressScreen)
        {
            ScreenController.instance.gotoProgressScreen = false;
            ScreenController.instance.ShowProgressScreen();
        }
        else if (ScreenController.instance.gotoGamePlayScreen)
        {
            ScreenController.instance.ShowGamePlayScreen();
        }
        else
        {
            ScreenController.instance.ShowMainScreen();
        }
    }

    /// <summary>
    /// Two toasts cover the failure cases: no connection, and no video ready. On success it tags
    /// the request as coming from the shop, calls soundsController.ZustaviZvuk(0) and hands off to
    /// the native ShowVideoAds call. No diamonds are added here.
    /// </summary>
    void WatchVideo()
    {
        if (CommunicationController.instance.IsOnline())
        {
            if (CommunicationController.instance.videoAvailable)
            {
                VideoAdsController.instance.SetVideoLocationType(VideoAdsController.VideoLocationType.VIDEO_SHOP);
                ScreenController.instance.PlaySound(10);
                ScreenController.instance.soundsController.ZustaviZvuk(0);
                CommunicationController.instance.CallAndroidStudioFunction("ShowVideoAds");
            }
            else
            {
                CommunicationController.instance.ToastMessage(localization.GetText2(71));
            }
        }
        else
        {
            CommunicationController.instance.ToastMessage(localization.GetText2(52));
        }
    }

    void InviteFriends()
    {

    }

    /// <summary>
    /// The offer handlers share one order. The preference key is written first, then the external
    /// action starts, then AddRweard pays 80 diamonds after a second. Writing the key first means
    /// GetOfferStatus hides the row on the next OnEnable even if the reward step does not finish.
    /// </summary>
    void FollowOnTwitter()
    {
        if (CommunicationController.instance.IsOnline())
        {
            SetOfferStatus("FollowTwitter");
            Application.OpenURL(CommunicationController.TweeterLink);
            StartCoroutine(AddRweard(80, FollowOnTwitterButton));
        }
    }

    /// <summary>
    /// Needs both a connection and hasTweeter. Without the app, a fixed English toast is shown
    /// instead of a localized one.
    /// </summary>
    void Tweet()
    {
        if (CommunicationController.instance.IsOnline())
        {
            if (CommunicationController.instance.hasTweeter)
            {
                SetOfferStatus("Tweet");
                CommunicationController.instance.ShareAppOnTweeter(localization.GetText2(70));
                StartCoroutine(AddRweard(80, TweetButton));
            }
            else
            {
                CommunicationController.instance.ToastMessage("Twitter not found");
            }
        }
        else
        {
            CommunicationController.instance.ToastMessage(localization.GetText2(52));
        }
    }

    void FollowOnVK()
    {
        if (CommunicationController.instance.IsOnline())
        {
            SetOfferStatus("FollowVk");
            CommunicationController.instance.CallAndroidStudioFunction("FollowVk");
            StartCoroutine(AddRweard(80, FollowOnVKButton));
        }
        else
        {
            CommunicationController.instance.ToastMessage(localization.GetText2(52));
        }
    }

    void FollowOnViber()
    {
        if (CommunicationController.instance.IsOnline())
        {
            SetOfferStatus("FollowViber");
            CommunicationController.instance.CallAndroidStudioFunction("FollowViber");
            StartCoroutine(AddRweard(80, FollowUsOnViberButton));
        }
        else
        {
            CommunicationController.instance.ToastMessage(localization.GetText2(52));
        }
    }

    /// <summary>
    /// Goes straight to DefaultShare with no IsOnline check, so this offer is recorded and rewarded
    /// offline too.
    /// </summary>
    void ShareApp()
    {
        SetOfferStatus("ShareApp");
        CommunicationController.instance.DefaultShare(localization.GetText2(70));
        StartCoroutine(AddRweard(80, ShareAppButton));
    }

    /// <summary>
    /// Recorded and hidden like the other offers, but AddRweard pays nothing for this button or for
    /// ShareOnFacebookButton. These two rows vanish without diamonds and without the reward dialog.
    /// </summary>
    void LikeOnFacebook()
    {
        if (CommunicationController.instance.IsOnline())
        {
            SetOfferStatus("LikeOnFacebook");
            Application.OpenURL("https://www.facebook.com/Taldevo/?fref=ts");
            StartCoroutine(AddRweard(80, LikeOnFacebookButton));
        }
        else
        {
            CommunicationController.instance.ToastMessage(localization.GetText2(52));
        }
    }

    void ShareOnFacebook()
    {
        if (CommunicationController.instance.IsOnline())
        {
            if (CommunicationController.instance.hasFacebook)
            {
                SetOfferStatus("ShareOnFacebook");
                CommunicationController.instance.ShareAppOnFacebook(localization.GetText2(70));
                StartCoroutine(AddRweard(80, ShareOnFacebookButton));
            }
            else
            {
                CommunicationController.instance.ToastMessage("Facebook not found");
            }
        }
        else
        {
            CommunicationController.instance.ToastMessage(localization.GetText2(52));
        }
    }

    /// <summary>
    /// Plays the reward sound and stores the offer name as true. GetOfferStatus tests only
    /// PlayerPrefs.HasKey with the same names, so it depends on SetBool leaving an entry under that
    /// exact key, and any stored value, false included, hides the row. A name change must be made
    /// in both places.
    /// </summary>
    public void SetOfferStatus(string offerName)
    {
        ScreenController.instance.PlaySound(10);
        PlayerPrefsX.SetBool(offerName, true);
    }

    /// <summary>
    /// Hides the offer's parent row rather than the button itself; that row is also what AddRweard
    /// checks and hides. Only the seven social offers are checked here, never the video row.
    /// </summary>
    void GetOfferStatus()
    {
        if (PlayerPrefs.HasKey("LikeOnFacebook"))
        {
            LikeOnFacebookButton.transform.parent.transform.gameObject.SetActive(false);
        }
        if (PlayerPrefs.HasKey("ShareOnFacebook"))
        {
            ShareOnFacebookButton.transform.parent.transform.gameObject.SetActive(false);
        }
        if (PlayerPrefs.HasKey("FollowTwitter"))
        {
            FollowOnTwitterButton.transform.parent.transform.gameObject.SetActive(false);
        }
        if (PlayerPrefs.HasKey("Tweet"))
        {
            TweetButton.transform.parent.transform.gameObject.SetActive(false);
        }
        if (PlayerPrefs.HasKey("FollowVk"))
        {
            FollowOnVKButton.transform.parent.transform.gameObject.SetActive(false);
        }
        if (PlayerPrefs.HasKey("FollowViber"))
        {
            FollowUsOnViberButton.transform.parent.transform.gameObject.SetActive(false);
        }
        if (PlayerPrefs.HasKey("ShareApp"))
        {
            ShareAppButton.transform.parent.transform.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Waits one second, then works on the offer's parent row and does nothing if it is already
    /// inactive. For buttons other than the two unpaid ones, the count grows: with 120 diamonds and
    /// 80 to add, 200 is saved through SetDiamondsNumber, shown in dimondsCount, and RewardDialog
    /// opens with +80. Finally the row is hidden, except for watchVideoButton, whose row stays so
    /// the video can be watched again.
    /// </summary>
    public IEnumerator AddRweard(int numberOfDiamondsToAdd, Button buttonToHide)
    {
        yield return new WaitForSeconds(1f);

        // A second tap within that second finds the offer's row hidden by the first and pays nothing.
        if (!buttonToHide.transform.parent.gameObject.activeSelf)
        {
            yield break;
        }

        if (buttonToHide != LikeOnFacebookButton && buttonToHide != ShareOnFacebookButton)
        {
            int diamondsNumber = ScreenController.instance.GetDiamondsNumber();
            diamondsNumber = diamondsNumber + numberOfDiamondsToAdd;
            ScreenController.instance.SetDiamondsNumber(diamondsNumber);
            dimondsCount.text = diamondsNumber.ToString();
            Debug.Log("<color=red>numberOfDiamondsToAdd: " + numberOfDiamondsToAdd + "</color>");

            RewardDialogText.text = "+" + numberOfDiamondsToAdd.ToString();
            RewardDialog.SetActive(true);
        }

        if (buttonToHide != watchVideoButton)
        {
            buttonToHide.transform.parent.transform.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Escape, which is the Android back key in Unity, runs the same Back routing as BackButton.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Back();
        }
    }
}

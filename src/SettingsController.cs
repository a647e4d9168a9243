/*
 * Drives the settings screen. Each time it is enabled it redraws the music, sound and notification
 * toggles from flags held on ScreenController.instance, shows the diamond count and hides the rate
 * button once rating has been recorded. Start attaches the click handlers once and sets the
 * language flag image. Each toggle has a Get method that only draws the current flag and a Set
 * method that flips the flag, saves it through PlayerPrefsX and draws the new state, so the two
 * drawing blocks must be kept identical. Navigation and dialogs go through
 * ScreenController.instance and DialogController.instance, and the Escape key acts like the back
 * button.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsController : MonoBehaviour
{
    public Localization localization;
    public LanguageDialogController languageDialogController;

    /// <summary>
    /// Buttons
    /// </summary>
    public Sprite activeButton;
    /// <summary>
    /// activeButton above and inactiveButton are the background sprites that all three toggle
    /// buttons swap between; each toggle also has its own on and off icon pair below.
    /// </summary>
    public Sprite inactiveButton;
    public Sprite musicOn;
    public Sprite musicOff;
    public Sprite soundOn;
    public Sprite soundOff;
    public Sprite notificationsOn;
    public Sprite notificationsOff;

    /// <summary>
    /// Settings
    /// </summary>
    public Button BackButton;
    public Button AddMoreDiamondsButton;
    public Button ShopButton;
    public Button MusicButton;
    public Button SoundButton;
    public Button NotificationsButton;
    public Button LanguagesButton;
    public Button ResetButton;
    public Button RateButton;
    public Button PrivacyPolicyButton;

    /// <summary>
    /// Other
    /// </summary>
    public Image LanguageImage;
    /// <summary>
    /// Filled from ScreenController.instance.GetDiamondsNumber() only in OnEnable, so it shows the
    /// count as it was when the screen was opened.
    /// </summary>
    public Text dimondsCount;
    /// <summary>
    /// Indexed directly by the saved FLAG preference in GetActiveFlag, so the sprite order must
    /// line up with the stored FLAG values.
    /// </summary>
    public Sprite[] FlagsImages;

    /// <summary>
    /// Runs on every activation, so the toggles and diamond count reflect the current shared state
    /// rather than what was shown last time. On the first activation Unity calls this before Start,
    /// which is fine because it only reads state and adds no listeners.
    /// </summary>
    void OnEnable()
    {
        GetMusicStatus();
        GetSoundStatus();
        GetNotificationStatus();
        dimondsCount.text = ScreenController.instance.GetDiamondsNumber().ToString();

        // Nothing in this class turns RateButton back on, so once RATED is saved the button stays
        // hidden on every later visit.
        if (PlayerPrefsX.GetBool("RATED"))
        {
            RateButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Runs once per component lifetime, so each listener is added exactly once even though the
    /// screen may be enabled many times; adding them in OnEnable would stack duplicate handlers.
    /// </summary>
    void Start()
    {
        BackButton.onClick.AddListener(BackOnMainScreen);
        AddMoreDiamondsButton.onClick.AddListener(ShowShopScreen);
        ShopButton.onClick.AddListener(ShowShopScreen);
        MusicButton.onClick.AddListener(SetMusicStatus);
        SoundButton.onClick.AddListener(SetSoundStatus);
        NotificationsButton.onClick.AddListener(SetNotificationStatus);
        LanguagesButton.onClick.AddListener(ShowLanguageDialog);
        ResetButton.onClick.AddListener(ShowResetDialog);
        RateButton.onClick.AddListener(ShowRateDialog);
        PrivacyPolicyButton.onClick.AddListener(ShowPrivacyPolicy);
        
        // The flag sprite is set only here, from the FLAG value saved when this component first
        // started.
        LanguageImage.sprite = GetActiveFlag();
    }

    /// <summary>
    /// Returns FlagsImages at the index stored under FLAG (default 0), or null when that index is
    /// outside the array. With four sprites, FLAG 2 returns the third sprite, while FLAG 4 or -1
    /// matches no i and returns null, which leaves LanguageImage without a sprite.
    /// </summary>
    Sprite GetActiveFlag()
    {
        int fageNumber = PlayerPrefs.GetInt("FLAG", 0);

        for (int i = 0; i < FlagsImages.Length; i++)
        {
            if (i == fageNumber)
            {
                return FlagsImages[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Shared by BackButton and the Escape key in Update, so both play the same sound before
    /// switching screens.
    /// </summary>
    void BackOnMainScreen()
    {
        ScreenController.instance.PlaySound(2);
        ScreenController.instance.ShowMainScreen();
    }

    /// <summary>
    /// Marks settings as the shop's origin and clears the other two origin flags.
    /// ShopController.Back checks gotoSettings first, and clearing the rest keeps none of them set
    /// for a later trip to the shop.
    /// </summary>
    void ShowShopScreen()
    {
        ScreenController.instance.gotoSettings = true;
        ScreenController.instance.gotoProgressScreen = false;
        ScreenController.instance.gotoGamePlayScreen = false;

        ScreenController.instance.PlaySound(1);
        ScreenController.instance.ShowShopScreen();
    }

    #region MUSIC
    /// <summary>
    /// Draws the music toggle without changing anything. The button's children are used by
    /// position: child 0 holds the icon Image and, beneath it, a marker object shown only in the
    /// off state; child 1 is a Text whose own child is a second Text, and both receive the same
    /// label. Reordering these children in the prefab breaks every toggle method here.
    /// </summary>
    void GetMusicStatus()
    {
        if (!ScreenController.instance.musicStatus)
        {
            MusicButton.GetComponent<Image>().sprite = inactiveButton;
            MusicButton.transform.GetChild(0).GetComponent<Image>().sprite = musicOff;
            MusicButton.transform.GetChild(1).GetComponent<Text>().text = localization.GetText2(43);
            MusicButton.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = localization.GetText2(43);
            MusicButton.transform.GetChild(0).GetChild(0).transform.gameObject.SetActive(true);
        }
        else
        {
            MusicButton.GetComponent<Image>().sprite = activeButton;
            MusicButton.transform.GetChild(0).GetComponent<Image>().sprite = musicOn;
            MusicButton.transform.GetChild(1).GetComponent<Text>().text = localization.GetText2(42);
            MusicButton.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = localization.GetText2(42);
            MusicButton.transform.GetChild(0).GetChild(0).transform.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Flips musicStatus, saves it under the music key and redraws the button exactly as
    /// GetMusicStatus would draw the new state. The click sound plays first, before the flag
    /// changes.
    /// </summary>
    void SetMusicStatus()
    {
        ScreenController.instance.PlaySound(1);

        if (ScreenController.instance.musicStatus)
        {
            ScreenController.instance.musicStatus = false;
            PlayerPrefsX.SetBool("music", false);

            MusicButton.GetComponent<Image>().sprite = inactiveButton;
            MusicButton.transform.GetChild(0).GetComponent<Image>().sprite = musicOff;
            MusicButton.transform.GetChild(1).GetComponent<Text>().text = localization.GetText2(43);
            MusicButton.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = localization.GetText2(43);
            MusicButton.transform.GetChild(0).GetChild(0).transform.gameObject.SetActive(true);

            // Turning music off also calls ZustaviZvuk(0) on soundsController, and the on branch
            // below calls PustiZvuk(0), so playback is changed together with the flag.
            ScreenController.instance.soundsController.ZustaviZvuk(0);
        }
        else
        {
            ScreenController.instance.musicStatus = true;
            PlayerPrefsX.SetBool("music", true);

            MusicButton.GetComponent<Image>().sprite = activeButton;
            MusicButton.transform.GetChild(0).GetComponent<Image>().sprite = musicOn;
            MusicButton.transform.GetChild(1).GetComponent<Text>().text = localization.GetText2(42);
            MusicButton.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = localization.GetText2(42);
            MusicButton.transform.GetChild(0).GetChild(0).transform.gameObject.SetActive(false);

            ScreenController.instance.soundsController.PustiZvuk(0);
        }
    }
    #endregion

    #region SOUND
    void GetSoundStatus()
    {
        if (!ScreenController.instance.soundStatus)
        {
            SoundButton.GetComponent<Image>().sprite = inactiveButton;
            SoundButton.transform.GetChild(0).GetComponent<Image>().sprite = soundOff;
            SoundButton.transform.GetChild(1).GetComponent<Text>().text = localization.GetText2(45);
            SoundButton.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = localization.GetText2(45);
            SoundButton.transform.GetChild(0).GetChild(0).transform.gameObject.SetActive(true);
        }
        else
        {
            SoundButton.GetComponent<Image>().sprite = activeButton;
            SoundButton.transform.GetChild(0).GetComponent<Image>().sprite = soundOn;
            SoundButton.transform.GetChild(1).GetComponent<Text>().text = localization.GetText2(44);
            SoundButton.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = localization.GetText2(44);
            SoundButton.transform.GetChild(0).GetChild(0).transform.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Unlike the music and notification toggles, no click sound plays on entry. PlaySound(1) is
    /// called only at the end of the on branch, after soundStatus is already true, so no sound is
    /// requested when switching sound off.
    /// </summary>
    void SetSoundStatus()
    {
        if (ScreenController.instance.soundStatus)
        {
            ScreenController.instance.soundStatus = false;
            PlayerPrefsX.SetBool("sound", false);

            SoundButton.GetComponent<Image>().sprite = inactiveButton;
            SoundButton.transform.GetChild(0).GetComponent<Image>().sprite = soundOff;
            SoundButton.transform.GetChild(1).GetComponent<Text>().text = localization.GetText2(45);
            SoundButton.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = localization.GetText2(45);
            SoundButton.transform.GetChild(0).GetChild(0).transform.gameObject.SetActive(true);
        }
        else
        {
            ScreenController.instance.soundStatus = true;
            PlayerPrefsX.SetBool("sound", true);

            SoundButton.GetComponent<Image>().sprite = activeButton;
            SoundButton.transform.GetChild(0).GetComponent<Image>().sprite = soundOn;
            SoundButton.transform.GetChild(1).GetComponent<Text>().text = localization.GetText2(44);
            SoundButton.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = localization.GetText2(44);
            SoundButton.transform.GetChild(0).GetChild(0).transform.gameObject.SetActive(false);

            ScreenController.instance.PlaySound(1);
        }
    }
    #endregion

    #region NOTYFICATIONS
    void GetNotificationStatus()
    {
        if (!ScreenController.instance.notificationStatus)
        {
            NotificationsButton.GetComponent<Image>().sprite = inactiveButton;
            NotificationsButton.transform.GetChild(0).GetComponent<Image>().sprite = notificationsOff;
            NotificationsButton.transform.GetChild(1).GetComponent<Text>().text = localization.GetText2(41);
            NotificationsButton.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = localization.GetText2(41);
            NotificationsButton.transform.GetChild(0).GetChild(0).transform.gameObject.SetActive(true);
        }
        else
        {
            NotificationsButton.GetComponent<Image>().sprite = activeButton;
            NotificationsButton.transform.GetChild(0).GetComponent<Image>().sprite = notificationsOn;
            NotificationsButton.transform.GetChild(1).GetComponent<Text>().text = localization.GetText2(40);
            NotificationsButton.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = localization.GetText2(40);
            NotificationsButton.transform.GetChild(0).GetChild(0).transform.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Flips notificationStatus and saves it under the notification key. Unlike SetMusicStatus, it
    /// starts no other action beyond saving and redrawing.
    /// </summary>
    void SetNotificationStatus()
    {
        ScreenController.instance.PlaySound(1);

        if (ScreenController.instance.notificationStatus)
        {
            ScreenController.instance.notificationStatus = false;
            PlayerPrefsX.SetBool("notification", false);

            NotificationsButton.GetComponent<Image>().sprite = inactiveButton;
            NotificationsButton.transform.GetChild(0).GetComponent<Image>().sprite = notificationsOff;
            NotificationsButton.transform.GetChild(1).GetComponent<Text>().text = localization.GetText2(41);
            NotificationsButton.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = localization.GetText2(41);
            NotificationsButton.transform.GetChild(0).GetChild(0).transform.gameObject.SetActive(true);
        }
        else
        {
            ScreenController.instance.notificationStatus = true;
            PlayerPrefsX.SetBool("notification", true);

            NotificationsButton.GetComponent<Image>().sprite = activeButton;
            NotificationsButton.transform.GetChild(0).GetComponent<Image>().sprite = notificationsOn;
            NotificationsButton.transform.GetChild(1).GetComponent<Text>().text = localization.GetText2(40);
            NotificationsButton.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = localization.GetText2(40);
            NotificationsButton.transform.GetChild(0).GetChild(0).transform.gameObject.SetActive(false);
        }
    }
    #endregion

    /// <summary>
    /// Both dialog methods play the click sound and pass a fixed number to
    /// DialogController.instance.ShowDialog; this class does nothing more than open them.
    /// </summary>
    void ShowLanguageDialog()
    {
        ScreenController.instance.PlaySound(1);
        DialogController.instance.ShowDialog(2);
    }

    void ShowResetDialog()
    {
        ScreenController.instance.PlaySound(1);
        DialogController.instance.ShowDialog(3);
    }
    /// <summary>
    /// Despite the name, no dialog is opened. RATED is saved first, then the rate link opens and
    /// RateButton is hidden at once. The button therefore stays gone now and, through the check in
    /// OnEnable, on later visits too, whether or not a rating is actually left.
    /// </summary>
    void ShowRateDialog()
    {
        PlayerPrefsX.SetBool("RATED", true);
        ScreenController.instance.PlaySound(1);
        Application.OpenURL(CommunicationController.RateLink);
        RateButton.gameObject.SetActive(false);
    }
    void ShowPrivacyPolicy()
    {
        ScreenController.instance.PlaySound(1);
        Application.OpenURL(CommunicationController.PrivacyPolicyLink);
    }

    /// <summary>
    /// Polled each frame while the screen is active. On Android the hardware back key reports as
    /// KeyCode.Escape, so it returns to the main screen just as BackButton does.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            BackOnMainScreen();
        }
    }
}

/*
 * Each Show method hands its screen and flag index to ShowScreen, which rewrites
 * AlwaysActiveScript.showedScreenOrDialog so that only that index is true, hides the other four
 * screens and then activates the chosen one. Awake sets the static instance that other scripts
 * call. It also loads the music, sound and notification settings through PlayerPrefsX, each
 * defaulting to true when nothing is saved. Diamonds are read and written straight through
 * PlayerPrefs under one key, so every screen sees the same count.
 */
using UnityEngine;

/// <summary>
/// Shows one screen of the canvas front-end at a time, keeping AlwaysActiveScript's back-key flags
/// in step (0 main, 1 progress, 2 gameplay, 3 settings, 4 shop), and holds the settings, the sounds
/// and the diamond count that the screens share.
/// </summary>
public class ScreenController : MonoBehaviour
{
    public static ScreenController instance;

    public GameObject MainScreen;
    public GameObject ProgressScreen;
    public GameObject GamePlayScreen;
    public GameObject SettingsScreen;
    public GameObject ShopScreen;

    public PlaySounds soundsController;

    public int numberOfQuestions;

    public bool musicStatus;
    public bool soundStatus;
    public bool notificationStatus;

    // The shop's way back, in the same flags the world-space scripts use.
    public bool gotoSettings
    {
        get { return AlwaysActiveScript.shopFromShopFromSettings; }
        set { AlwaysActiveScript.shopFromShopFromSettings = value; }
    }
    public bool gotoProgressScreen
    {
        get { return AlwaysActiveScript.shopFromProgress; }
        set { AlwaysActiveScript.shopFromProgress = value; }
    }
    public bool gotoGamePlayScreen
    {
        get { return AlwaysActiveScript.shopFromGamePlay; }
        set { AlwaysActiveScript.shopFromGamePlay = value; }
    }

    void Awake()
    {
        instance = this;
        musicStatus = PlayerPrefsX.GetBool("music", true);
        soundStatus = PlayerPrefsX.GetBool("sound", true);
        notificationStatus = PlayerPrefsX.GetBool("notification", true);
    }

    public void ShowMainScreen()
    {
        ShowScreen(MainScreen, 0);
    }

    public void ShowProgressScreen()
    {
        ShowScreen(ProgressScreen, 1);
    }

    public void ShowGamePlayScreen()
    {
        ShowScreen(GamePlayScreen, 2);
    }

    public void ShowSettingsScreen()
    {
        ShowScreen(SettingsScreen, 3);
    }

    public void ShowShopScreen()
    {
        ShowScreen(ShopScreen, 4);
    }

    void ShowScreen(GameObject screen, int flag)
    {
        GameObject[] screens = { MainScreen, ProgressScreen, GamePlayScreen, SettingsScreen, ShopScreen };
        for (int i = 0; i < screens.Length; i++)
        {
            // With flag 3 (settings), entries 0, 1, 2 and 4 become false and entry 3 becomes true;
            // any entries past index 4 are left as they were.
            AlwaysActiveScript.showedScreenOrDialog[i] = i == flag;
            if (screens[i] != screen)
            {
                screens[i].SetActive(false);
            }
        }
        screen.SetActive(true);
    }

    public void PlaySound(int i)
    {
        // Sound effects are skipped while soundStatus is off.
        if (soundStatus)
        {
            soundsController.PustiZvuk(i);
        }
    }

    public int GetDiamondsNumber()
    {
        // When no count is saved yet, the start balance comes from CommunicationController, so its
        // instance must exist before the first read.
        return PlayerPrefs.GetInt("CG", CommunicationController.instance.startBalance);
    }

    public void SetDiamondsNumber(int number)
    {
        PlayerPrefs.SetInt("CG", number);
    }
}

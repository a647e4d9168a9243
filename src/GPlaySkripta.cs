/*
 * Handles Google Play Games sign-in, achievements and leaderboards for the game and keeps its
 * object alive across scene loads. Start configures and activates the platform, then signs in
 * automatically on the first launch or when an earlier sign-in was saved in PlayerPrefs. Sign-in
 * results go to an object named "0SettingsEkran" through SendMessage("ProverioGoogle"). The
 * Logovan field gates every report and UI call, so calls made before sign-in are ignored.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GPlaySkripta : MonoBehaviour {

    /// <summary>
    /// Indexed by the leaderboardID argument. With a single entry only index 0 is valid, and any
    /// other index throws IndexOutOfRangeException.
    /// </summary>
    private string[] LeaderBoardIds = { "LEADERBOARD_ID_PLACEHOLDER" };
    /// <summary>
    /// Indexed by the ach argument, so valid values are 0 to 9.
    /// </summary>
    private string[] AchIDs = { "ACHIEVEMENT_ID_PLACEHOLDER_0",   // Bucko
                                "ACHIEVEMENT_ID_PLACEHOLDER_1",   // Tuna
                                "ACHIEVEMENT_ID_PLACEHOLDER_2",   // Vino
                                "ACHIEVEMENT_ID_PLACEHOLDER_3",   // Govno
                                "ACHIEVEMENT_ID_PLACEHOLDER_4",   // Satan
                                "ACHIEVEMENT_ID_PLACEHOLDER_5",   // Genije
                                "ACHIEVEMENT_ID_PLACEHOLDER_6",   // Sterica
                                "ACHIEVEMENT_ID_PLACEHOLDER_7",   // Krntija
                                "ACHIEVEMENT_ID_PLACEHOLDER_8",   // Vampir
                                "ACHIEVEMENT_ID_PLACEHOLDER_9"};  // Zverka

    /// <summary>
    /// Logovan is set once sign-in succeeds and is checked before each achievement or leaderboard
    /// call. Start returns early when either flag is already set.
    /// </summary>
    bool loguje_se, Logovan;

    // Use this for initialization
    void Start () {
        Debug.Log("GPC -----------> STARTOVAO");
        // Keeps this object alive through scene changes, so the signed-in state and Logovan
        // persist.
        DontDestroyOnLoad(gameObject);
        if (Logovan || loguje_se)
        {
            Debug.LogWarning("Ignoring repeated call to Authenticate().");
            return;
        }

        Debug.Log("GPC -----------> NIJE LOGOVAN");

        // enable saved games
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
            .EnableSavedGames().Build();

        // initialize and activate the platform
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();

        int rpcSesija = PlayerPrefs.GetInt("Sesija", 0);
        Debug.Log("GPC -----------> BROJ SESIJA " + rpcSesija);

        // authenticate user:
        if (!PlayerPrefs.HasKey("LogujSePrviPut") && rpcSesija == 0)
        {
            PlayerPrefs.SetString("LogujSePrviPut", "aaa");
            LogujSe(false);
        }

        // A previous successful sign-in leaves this key behind, so the app tries to sign in again
        // silently on each later launch.
        if(PlayerPrefs.HasKey("LogovanSaGoogle"))
        {
            LogujSe(false);
        }
	}

    /// <summary>
    /// Asks the social platform directly, which can differ from the Logovan field.
    /// </summary>
    public bool JelLogovan()
    {
        return Social.localUser.authenticated;
    }

    public void ProveriSignIn()
    {
        if (JelLogovan())
        {
            LogovanJe();
        }
        else
        {
            NijeLogovan();
        }
    }

    /// <summary>
    /// If no object with that name exists in the scene, nothing is sent.
    /// </summary>
    void LogovanJe()
    {
        if (GameObject.Find("0SettingsEkran")!= null)
        {
            GameObject.Find("0SettingsEkran").SendMessage("ProverioGoogle", "logovan");
        }
    }

    void NijeLogovan()
    {
        if (GameObject.Find("0SettingsEkran")!= null)
        {
            GameObject.Find("0SettingsEkran").SendMessage("ProverioGoogle", "nijelogovan");
        }
    }

    /// <summary>
    /// Deleting the key stops Start from signing in automatically on the next launch.
    /// </summary>
    public void IzlogujSe()
    {
        Logovan = false;
        PlayerPrefs.DeleteKey("LogovanSaGoogle");
        PlayGamesPlatform.Instance.SignOut();
        Debug.Log("izlogovao se");
    }

    /// <summary>
    /// When the user is already authenticated, the success state is recorded at once. Otherwise the
    /// result comes later in the callback, and on failure a polling coroutine keeps checking for a
    /// late sign-in.
    /// </summary>
    public void LogujSe(bool save)
    {
        Debug.Log("krece logovanje");
        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    LogovanCallback();
                }
                else
                {
                    Debug.Log("greska u logovanju");
                    loguje_se = false;
                    NijeLogovan();
                    StartCoroutine(ProveraLogovanjaKorutina());
                }
            });
        }
        else
        {
            LogovanJe();
            Debug.Log("logovao se konacno");
            Logovan = true;
            PlayerPrefs.SetString("LogovanSaGoogle", "aaa");
            loguje_se = false;
        }
    }

    /// <summary>
    /// Polls up to 10 times, 0.5 s apart, for about 5 s in all, and reports "nijelogovan" on each
    /// miss. The first successful check runs the success path and ends the loop.
    /// </summary>
    System.Collections.IEnumerator ProveraLogovanjaKorutina()
    {
        for (int i = 0; i < 10; i++)
        {
            if (!JelLogovan())
            {
            NijeLogovan();
                yield return new WaitForSeconds(0.5F);
        }
            else
            {
                LogovanCallback();
                yield return null;
                break;
            }
        }
    }

    /// <summary>
    /// Does the same as LogujSe's already-authenticated branch: it notifies the settings screen,
    /// sets Logovan and saves the key used for automatic sign-in.
    /// </summary>
    void LogovanCallback()
    {
        LogovanJe();
        Debug.Log("logovao se konacno");
        Logovan = true;
        PlayerPrefs.SetString("LogovanSaGoogle", "aaa");
        Debug.Log("logovao se");
        loguje_se = false;
    }

    //ACHIVMENTI
    public void OtkljucajAch(int ach)
    {
        Debug.Log("PozivaFunkciju Otkljucavam ACH " + ach);
        if (Logovan)
        {
            Debug.Log("Ako je logovan Otkljucavam ACH " + ach);
            // Reporting 100 unlocks the achievement in one step, and the result is ignored.
            Social.ReportProgress(AchIDs[ach], 100, (bool success) =>
            {
            });
        }
    }

    public void PodesiProgress(int steps, int ach)
    {
        Debug.Log("PozivaFunkciju PodesiProgress ACH " + ach + " za koraka: " + steps);
        if (Logovan)
        {
            Debug.Log("achGGG: " + ach.ToString() + " prog: " + steps.ToString());
            // Adds steps to an incremental achievement. Calls made while not signed in are
            // dropped, not queued.
            PlayGamesPlatform.Instance.IncrementAchievement(AchIDs[ach], steps, (bool success) =>
            {
            });
        }

    }

    public void PrikaziAchivmente()
    {
        if (Logovan)
        {
            PlayGamesPlatform.Instance.ShowAchievementsUI();
        }
        else
        {
            // Tries to sign in before showing the UI. Success sets only Logovan and does not save
            // LogovanSaGoogle, and on failure nothing is shown.
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    Logovan = true;
                    PlayGamesPlatform.Instance.ShowAchievementsUI();
                }
            });
        }
        Debug.Log(" Prikazuje se Achivmente ");
    }

    //LEADERBOARDS
    public void PublishScore(int leaderBoardID, int Score)  // Publish Score
    {
        Debug.Log("GP Publish Score id:" + leaderBoardID + " Score:" + Score);
        if (Logovan)
        {
            Social.ReportScore(Score, LeaderBoardIds[leaderBoardID], (bool success) =>
            {
                Debug.Log("-------Logovan Sam i saljem skor success: " + success);
            });
        }
    }

    public void ShowLeaderBoard(int leaderBoardID)
    {
        Debug.Log("PrikaziLeaderBoard za igricu " + leaderBoardID + " Logovan je: " + Logovan);
        if (Logovan)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI(LeaderBoardIds[leaderBoardID]);
        }
        else
        {
            // Same sign-in-then-show pattern as PrikaziAchivmente; the leaderboard appears only if
            // authentication succeeds.
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    Logovan = true;
                    PlayGamesPlatform.Instance.ShowLeaderboardUI(LeaderBoardIds[leaderBoardID]);
                }
            });
        }
    }
}

/*
 * Keeps a single instance alive across scene loads and relays between the game and the current
 * Android activity. Outgoing calls go through CallActivity, which looks up the current activity
 * and calls a Java method by name, doing nothing in the editor. Other methods store state: whether
 * a native ad has loaded, ad texts on SetUpBoxField, and which share apps are installed;
 * ShowInterstitialAd reads the ad flag and falls back to ContinueExecution, which broadcasts a
 * method name to the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The bridge between the game and the Android activity: ids and links, what the activity reports
/// back, and the calls the game makes on it. One instance is kept across scenes.
/// </summary>
public class CommunicationController : MonoBehaviour
{
    public static CommunicationController instance;

    public static string AdMobAppId = "ADMOB_APP_ID_PLACEHOLDER";
    public static string AdMobNativeId = "ADMOB_NATIVE_ID_PLACEHOLDER";
    public static string NativeBannerNumber = "ADMOB_NATIVE_BANNER_ID_PLACEHOLDER";
    public static string TestDeviceID1 = "TEST_DEVICE_ID_PLACEHOLDER_1";
    public static string TestDeviceID2 = "TEST_DEVICE_ID_PLACEHOLDER_2";
    public static string MoreAppsLink = "MORE_APPS_LINK_PLACEHOLDER";
    public static string TweeterLink = "TWITTER_LINK_PLACEHOLDER";
    public static string RateLink = "RATE_LINK_PLACEHOLDER";
    public static string PrivacyPolicyLink = "PRIVACY_POLICY_LINK_PLACEHOLDER";

    public int startBalance;
    public string savedImagePath = string.Empty;
    public bool videoAvailable;
    public bool hasTweeter;
    public bool hasFacebook;
    public bool blockRequestBannerNativeAd;

    private bool nativeAdLoaded;

    /// <summary>
    /// The first instance to wake is kept and survives scene loads; any later copy, such as one in
    /// a scene loaded again, destroys its whole GameObject.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    public bool IsOnline()
    {
        // Any reachability other than NotReachable counts, whether carrier data or local network;
        // it reports an available route, not a working connection.
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    /// <summary>
    /// Runs the method named by command on the active scene's scripts, e.g. "LoadNextScene".
    /// </summary>
    public void ContinueExecution(string command)
    {
        // BroadcastMessage reaches every component on each root and all its children;
        // DontRequireReceiver keeps a name with no matching method from raising an error.
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
        {
            root.BroadcastMessage(command, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Shows the full-screen native ad when one has loaded (its continue button runs the command),
    /// otherwise runs the command at once.
    /// </summary>
    public void ShowInterstitialAd(string from, string command)
    {
        // Both the loaded flag and a controller found in the scene are needed; if either is
        // missing the command runs at once, so the caller's flow goes on without an ad.
        NativeAdFullScreenController nativeAd = FindObjectOfType<NativeAdFullScreenController>();
        if (nativeAdLoaded && nativeAd != null)
        {
            nativeAd.ActivateNativeAd(true);
        }
        else
        {
            ContinueExecution(command);
        }
    }

    public void SetNativeAdLoaded(bool loaded)
    {
        // The only writer of the flag ShowInterstitialAd reads.
        nativeAdLoaded = loaded;
    }

    public string SetAdTitle(string title, string callToAction)
    {
        // Ad texts go to static fields of SetUpBoxField; each setter returns its input unchanged,
        // and this one also overwrites the call to action.
        SetUpBoxField.adBannerTitle = title;
        SetUpBoxField.adBannerCalltoAction = callToAction;
        return title;
    }

    public string SetAdDecription(string description)
    {
        SetUpBoxField.adBannerDescription = description;
        return description;
    }

    public string SetCallToAction(string callToAction)
    {
        SetUpBoxField.adBannerCalltoAction = callToAction;
        return callToAction;
    }

    /// <summary>
    /// The installed apps, package names joined by '#', as the Android side sends them.
    /// </summary>
    public void SetShareOptions(string arg)
    {
        // Matching is exact on whole package names; an empty arg yields one empty entry and sets
        // both flags false, and every call replaces both flags.
        string[] apps = arg.Split('#');
        hasFacebook = System.Array.IndexOf(apps, "com.facebook.katana") >= 0;
        hasTweeter = System.Array.IndexOf(apps, "com.twitter.android") >= 0;
    }

    public void CheckVideoAds()
    {
        // In the editor videoAvailable keeps its last value; on device the activity's
        // CheckVideoAds answer replaces it.
        if (!Application.isEditor)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    videoAvailable = jo.Call<bool>("CheckVideoAds");
                }
            }
        }
    }

    public void CallAndroidStudioFunction(string functionName)
    {
        // Calls a no-argument activity method by the given name.
        CallActivity(functionName);
    }

    public void ToastMessage(string message)
    {
        CallActivity("ToastMessage", message);
    }

    public void DefaultShare(string text)
    {
        CallActivity("DefaultShare", text);
    }

    public void ShareAppOnTweeter(string text)
    {
        CallActivity("ShareAppOnTweeter", text);
    }

    public void ShareAppOnFacebook(string text)
    {
        CallActivity("ShareAppOnFacebook", text);
    }

    public void LogOnFlurryAndFirebase(string eventName)
    {
        // Two separate activity calls with the same event name, Flurry first.
        CallActivity("FlurryAndroid", eventName);
        CallActivity("FirebaseAndroid", eventName);
    }

    public void NativeBannerShownUnity(string shown)
    {
        CallActivity("NativeBannerShownUnity", shown);
    }

    public void ClickedOnTapToContinueUnity(string arg)
    {
        CallActivity("ClickedOnTapToContinueUnity", arg);
    }

    public void OpenNativeAdCommunication(string arg)
    {
        CallActivity("OpenNativeAdCommunication", arg);
    }

    public void NativeInterstitialClicked(string fromSceneId)
    {
        CallActivity("NativeInterstitialClicked", fromSceneId);
    }

    /// <summary>
    /// In the editor it returns without doing anything; on device it fetches the current activity
    /// from UnityPlayer and calls method with args, and the using blocks release both Java
    /// references afterward.
    /// </summary>
    void CallActivity(string method, params object[] args)
    {
        if (!Application.isEditor)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call(method, args);
                }
            }
        }
    }
}

/*
 * Loads a native ad through the Google Mobile Ads SDK, fills a full-screen panel with its
 * headline, body, call-to-action text, icon and image, and reports readiness to
 * CommunicationController. The SDK callbacks only set flags. Update consumes them each frame:
 * after a failure it schedules another request 3 seconds later, and for a loaded ad it applies the
 * ad, setting unifiedNativeAdFullyLoaded once every checked view registration succeeds. Clicks are
 * found by raycasting through HudCamera on press and release. Hiding the panel with
 * ActivateNativeAd(false) requests a new ad after 5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using GoogleMobileAds.Api;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class NativeAdFullScreenController : MonoBehaviour {

    public Button TapToContinueButton;
    public Text headline;
    public Text descriptionLine;
    public Image nativeAdIcon;
    public Image nativeAdImage;
    public GameObject CalltoActionGameObject;
    public GameObject InfoImageGameObject;

    /// <summary>
    /// Static, so the texts of the most recently applied ad are shared by all instances; Update
    /// rewrites them before each registration attempt.
    /// </summary>
    public static string adFullScreenTitle = string.Empty;
    public static string adFullScreenTCalltoAction = string.Empty;
    public static string adFullScreenTDescription = string.Empty;
    public static string adFullScreenTAdChoiceUrl = string.Empty;

    private UnifiedNativeAd nativeAdFullScreen;
    /// <summary>
    /// Set by HandleUnifiedNativeAdLoaded and cleared by Update once it has picked up the ad.
    /// </summary>
    private Boolean unifiedNativeAdLoaded = false;
    /// <summary>
    /// True only after Update has registered every checked view of the current ad;
    /// ActivateNativeAd(true) shows the panel only in that state.
    /// </summary>
    private Boolean unifiedNativeAdFullyLoaded = false;
    /// <summary>
    /// Set by HandleOnAdFailedToLoad and cleared by Update when it schedules the retry.
    /// </summary>
    private Boolean unifiedNativeAdFailedToLoad = false;

    /// <summary>
    /// RequestNativeAd nulls these, so an ad without an icon hides the icon view instead of showing
    /// the previous ad's icon.
    /// </summary>
    List<Texture2D> textures;
    Texture2D icon;

    public Camera HudCamera;
    /// <summary>
    /// Name of the object hit on mouse press; a click counts only if the release hits an object of
    /// the same name.
    /// </summary>
    private string raycastHitObjectName = string.Empty;

    private AdLoader adLoader;

    private void Start()
    {
        TapToContinueButton.onClick.AddListener(CloseNativeAdFullScreenCanvas);
        InitAdMob();
    }

    private void CloseNativeAdFullScreenCanvas()
    {
        string CurrentSceneName = SceneManager.GetActiveScene().name;
        // Any scene other than the loading scene continues with the next question.
        string desiredCommand = CurrentSceneName == "RiddleLoadingScene" ? "LoadNextScene" : "NextQuestion";

        // Child 0 holds the visible panel; ActivateNativeAd toggles the same child.
        gameObject.transform.GetChild(0).transform.gameObject.SetActive(false);
        CommunicationController.instance.ClickedOnTapToContinueUnity(string.Empty);
        CommunicationController.instance.ContinueExecution(desiredCommand);
    }




    private void InitAdMob()
    {
        unifiedNativeAdLoaded = false;
        unifiedNativeAdFullyLoaded = false;

        // Initialize runs once per Start; later requests and retries go through RequestNativeAd
        // only.
        MobileAds.Initialize(CommunicationController.AdMobAppId);
        RequestNativeAd();
    }

    /// <summary>
    /// Builds a fresh AdLoader for unified native ads and attaches both handlers before LoadAd;
    /// called by InitAdMob, the 3-second retry and LoadNextNativeAdCoroutine.
    /// </summary>
    public void RequestNativeAd()
    {
        icon = null;
        textures = null;

        string CurrentSceneName = SceneManager.GetActiveScene().name;

        adLoader = new AdLoader.Builder(CommunicationController.AdMobNativeId)
            .ForUnifiedNativeAd()
            .Build();

        adLoader.OnUnifiedNativeAdLoaded += HandleUnifiedNativeAdLoaded;
        adLoader.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        adLoader.LoadAd(new AdRequest.Builder().AddTestDevice(CommunicationController.TestDeviceID1).
                                      AddTestDevice(CommunicationController.TestDeviceID2).
                                        Build());
    }

    /// <summary>
    /// The SDK may raise this off the main thread, so only flags are set here and the retry is
    /// scheduled later in Update.
    /// </summary>
    private void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("NATIVE AD ---> HandleOnAdFailedToLoad: " + args.Message);
        unifiedNativeAdLoaded = false;
        unifiedNativeAdFullyLoaded = false;
        unifiedNativeAdFailedToLoad = true;
    }

    /// <summary>
    /// Only stores the ad and raises a flag; the views are touched later in Update.
    /// </summary>
    private void HandleUnifiedNativeAdLoaded(object sender, UnifiedNativeAdEventArgs e)
    {
        nativeAdFullScreen = e.nativeAd;
        unifiedNativeAdLoaded = true;
    }

    void Update()
    {
        // The fully-loaded flag reported here was just cleared by the failure handler, so
        // readiness goes out as false; CancelInvoke before Invoke keeps at most one retry pending.
        if (unifiedNativeAdFailedToLoad)
        {
            unifiedNativeAdFailedToLoad = false;
            CommunicationController.instance.SetNativeAdLoaded(unifiedNativeAdFullyLoaded);

            CancelInvoke("RequestNativeAd");
            Invoke("RequestNativeAd", 3.0f);
        }

        if (unifiedNativeAdLoaded)
        {
            // Cleared first so the ad is applied once, even when a registration below fails and
            // returns early; until every registration of this ad succeeds, none is shown.
            unifiedNativeAdLoaded = false;
            unifiedNativeAdFullyLoaded = false;
            CommunicationController.instance.SetNativeAdLoaded(unifiedNativeAdFullyLoaded);
            // An ad has arrived, so any pending retry is dropped.
            CancelInvoke("RequestNativeAd");
            adFullScreenTitle = nativeAdFullScreen.GetHeadlineText();
            adFullScreenTCalltoAction = nativeAdFullScreen.GetCallToActionText();
            adFullScreenTDescription = nativeAdFullScreen.GetBodyText();
            if (nativeAdFullScreen != null)
            {
                textures = nativeAdFullScreen.GetImageTextures();
            }
            if (nativeAdFullScreen != null)
            {
                try
                {
                    // An exception while reading the icon is caught and logged, leaving icon null
                    // so SetIconImage hides the icon view.
                    icon = nativeAdFullScreen.GetIconTexture();
                }
                catch (Exception)
                {
                    Debug.Log("Error setting icon, catching null exception");
                }

            }
            SetIconImage();
            SetlargeImage();
            // A failed registration returns with unifiedNativeAdFullyLoaded still false, so
            // headline and body are not written and ActivateNativeAd(true) keeps the panel hidden.
            if (!nativeAdFullScreen.RegisterCallToActionGameObject(CalltoActionGameObject))
            {
                return;
            }
            if (!nativeAdFullScreen.RegisterIconImageGameObject(nativeAdIcon.gameObject))
            {
                return;
            }
            if (!nativeAdFullScreen.RegisterAdChoicesLogoGameObject(InfoImageGameObject))
            {
                return;
            }
            List<GameObject> gameObjects = new List<GameObject>();
            gameObjects.Add(nativeAdImage.gameObject);
            nativeAdFullScreen.RegisterImageGameObjects(gameObjects);
            if (!nativeAdFullScreen.RegisterBodyTextGameObject(descriptionLine.gameObject))
            {
                return;
            }
            if (!nativeAdFullScreen.RegisterHeadlineTextGameObject(headline.gameObject))
            {
                return;
            }
            headline.text = adFullScreenTitle;
            descriptionLine.text = adFullScreenTDescription;

            // The call-to-action text is written to two nested Text components, the first child of
            // CalltoActionGameObject and that child's first child, so both must exist.
            CalltoActionGameObject.transform.GetChild(0).GetComponent<Text>().text = adFullScreenTCalltoAction;
            CalltoActionGameObject.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = adFullScreenTCalltoAction;

            unifiedNativeAdFullyLoaded = true;
            CommunicationController.instance.SetNativeAdLoaded(unifiedNativeAdFullyLoaded);
        }

        // Press stores the hit name and release compares it: pressing on the headline and
        // releasing on the icon gives two different names, so no click is reported.
        if (Input.GetMouseButtonDown(0))
        {
            raycastHitObjectName = RaycastFunct2DCamera(Input.mousePosition);
        }
        else if (Input.GetMouseButtonUp(0))
        {
            string otherHitObject = RaycastFunct2DCamera(Input.mousePosition);

            if (raycastHitObjectName == otherHitObject)
            {
                ObjectClicked(raycastHitObjectName);
            }
        }
    }

    void ObjectClicked(string clickedObjectName)
    {
        // Matching is by object name only, so any hit object sharing a name with one of these five
        // views counts as an ad click too.
        if (clickedObjectName == nativeAdImage.gameObject.name || clickedObjectName == nativeAdIcon.gameObject.name ||
           clickedObjectName == CalltoActionGameObject.gameObject.name || clickedObjectName == headline.gameObject.name ||
           clickedObjectName == descriptionLine.gameObject.name)
        {
            // Stopping before starting restarts the 1-second delay, so two taps within that second
            // report one click.
            StopCoroutine("CallNativeAdClickedWithDelay");
            StartCoroutine("CallNativeAdClickedWithDelay");
        }
    }

    private void SetIconImage()
    {
        if (icon != null)
        {
            // The sprite covers the whole texture with a centred pivot at 100 pixels per unit.
            nativeAdIcon.sprite = Sprite.Create(icon, new Rect(0, 0, icon.width, icon.height), new Vector2(0.5f, 0.5f), 100.0f);
            nativeAdIcon.gameObject.SetActive(true);
        }
        else {
            nativeAdIcon.gameObject.SetActive(false);
        }
    }

    private void SetlargeImage()
    {
        // Only the first image texture is used; with none, the image view keeps the sprite it
        // already had.
        if (textures != null && textures.Count > 0)
        {
            nativeAdImage.sprite = Sprite.Create(textures[0], new Rect(0, 0, textures[0].width, textures[0].height), new Vector2(0.5f, 0.5f), 100.0f);
            nativeAdImage.preserveAspect = true;
        }
    }




    public void OpenNativeAd(string arg)
    {
        CommunicationController.instance.OpenNativeAdCommunication(arg);
    }

    public void LoadNextNative()
    {
        // Restarting the coroutine means only the latest call leads to a request, 5 seconds after
        // it.
        StopCoroutine("LoadNextNativeAdCoroutine");
        StartCoroutine("LoadNextNativeAdCoroutine");
    }

    IEnumerator LoadNextNativeAdCoroutine()
    {
        yield return new WaitForSeconds(5);
        RequestNativeAd();
    }

    void LogNativeAdClicked()
    {
        // Scenes other than the two named ones report an empty id.
        string fromSceneId = string.Empty;
        string currentSceneName = SceneManager.GetActiveScene().name;
        if (currentSceneName == "RiddleLoadingScene")
        {
            fromSceneId = "LoadingScene";
        }
        else if (currentSceneName == "RiddleMainScene")
        {
            fromSceneId = "RiddleMainScene";
        }
        CommunicationController.instance.NativeInterstitialClicked(fromSceneId);
        // Reporting the click also hides the panel and queues the next ad.
        ActivateNativeAd(false);
    }

    public void ActivateNativeAd(bool activeState)
    {
        // Hiding always queues a new ad; showing reveals the panel only when the current ad is
        // fully loaded, so ActivateNativeAd(true) right after a failed load leaves it hidden.
        if (!activeState)
        {
            LoadNextNative();
            transform.GetChild(0).transform.gameObject.SetActive(false);
        }
        else
        {
            transform.GetChild(0).transform.gameObject.SetActive(unifiedNativeAdFullyLoaded);
        }
    }

    /// <summary>
    /// Waits one second before reporting the click; only the two named scenes are then told to
    /// continue.
    /// </summary>
    IEnumerator CallNativeAdClickedWithDelay()
    {
        yield return new WaitForSeconds(1);
        LogNativeAdClicked();
        string sceneName = SceneManager.GetActiveScene().name;
        if (sceneName == "RiddleLoadingScene")
        {
            CommunicationController.instance.ContinueExecution("LoadNextScene");
        }
        else if (sceneName == "RiddleMainScene")
        {
            CommunicationController.instance.ContinueExecution("NextQuestion");
        }
    }

    /// <summary>
    /// Casts a physics ray from HudCamera through the screen point, up to 30 units, and returns the
    /// name of the nearest hit transform, or an empty string when nothing is hit, so only views
    /// with colliders can be clicked.
    /// </summary>
    private string RaycastFunct2DCamera(Vector3 tach)
    {
        RaycastHit hit;
        Ray ray1 = HudCamera.ScreenPointToRay(tach + Vector3.forward * 4.71f);

        if (Physics.Raycast(ray1, out hit, 30.0f))
            return hit.transform.name;

        return string.Empty;
    }
}

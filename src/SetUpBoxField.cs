/*
 * Loads a native ad through the Google Mobile Ads AdLoader, fills headline, description,
 * call-to-action and icon UI from it, registers those objects with the ad, and shows or hides this
 * object's first child as the banner. The ad callbacks only set flags, and Update consumes them on
 * a later frame: a failure schedules a new request 3 seconds later, and a load fills and registers
 * the views. CommunicationController.instance.blockRequestBannerNativeAd is set before the first
 * request in InitAdMob and cleared by either callback. A click on the icon, call-to-action,
 * headline or description leads, after 1 second, to logging, hiding the banner and a new request 5
 * seconds later.
 */
using GoogleMobileAds.Api;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;

public class SetUpBoxField : MonoBehaviour {

    public Text headline;
    public Text descriptionLine;
    public Text calltoActionLine;

    public GameObject adChoissesGameObject;
    public GameObject calltoAction;
    public GameObject adLogo;
    public GameObject ProgressScreen;
    public GameObject GamePlayScreen;

    public Image nativeAdIcon;

    /// <summary>
    /// The ad currently held; destroyed before each new request and replaced by the loaded
    /// callback.
    /// </summary>
    private UnifiedNativeAd nativeBannerAd;
    /// <summary>
    /// Handoff flag from the loaded callback to Update; Update clears it first so the views are
    /// filled once per loaded ad.
    /// </summary>
    private bool unifiedNativeAdLoaded;
    /// <summary>
    /// Becomes true after the views are filled, including when a registration call throws, but not
    /// when a registration call returns false and Update returns early.
    /// </summary>
    public bool unifiedNativeAdFullyLoaded;
    /// <summary>
    /// Set when the failure message is exactly "No fill" and cleared on a successful load.
    /// </summary>
    private bool noFill;
    private bool failedToLoad;

   
    public static string adBannerTitle = string.Empty, adBannerCalltoAction = string.Empty, adBannerDescription = string.Empty, adBannerAdChoiceUrl = string.Empty;

    private Texture2D icon;
    private AdLoader adLoader;

    /// <summary>
    /// False while a request is pending and true once an ad has arrived.
    /// </summary>
    public bool hasNativeAd;
    void Start()
    {
        InitAdMob();
    }

    private void InitAdMob()
    {
        unifiedNativeAdLoaded = false;
        unifiedNativeAdFullyLoaded = false;

        MobileAds.Initialize(CommunicationController.AdMobAppId);

        // Only the first caller that finds the shared flag clear sends a request; the flag is
        // cleared again by the loaded or failed handler.
        if (!CommunicationController.instance.blockRequestBannerNativeAd)
        {
            CommunicationController.instance.blockRequestBannerNativeAd = true;
            RequestNativeBannerStartScreenAd();
            Debug.Log("BANNER -> InitAdMob called");
        }
    }

    public void RequestNativeBannerStartScreenAd()
    {
        try
        {
            // Destroying the previous ad before building a new loader keeps only one ad held by
            // this component.
            if (nativeBannerAd != null)
            {
                nativeBannerAd.Destroy();
            }

            Debug.Log("BANNER -> RequestNativeBannerStartScreenAd called");
            icon = null;

            adLoader = new AdLoader.Builder(CommunicationController.NativeBannerNumber).ForUnifiedNativeAd().Build();
            hasNativeAd = false;

            adLoader.OnUnifiedNativeAdLoaded += this.HandleUnifiedNativeAdLoaded;
            adLoader.OnAdFailedToLoad += HandleOnAdFailedToLoad;

            // The request carries the two test device IDs from CommunicationController.
            adLoader.LoadAd(new AdRequest.Builder().AddTestDevice(CommunicationController.TestDeviceID1).AddTestDevice(CommunicationController.TestDeviceID2).Build());
        }
        catch (Exception e)
        {
            // Exceptions while building or sending the request are only logged; this path
            // schedules no new request.
            Debug.Log("UNITY NATIVE BANNER EXCEPTION: " + e);
        }

    }

    void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("BANNER -> HandleOnAdFailedToLoad: " + args.Message);
        if(args.Message == "No fill")
        {
            noFill = true;
        }

        // Clearing the shared flag lets a later InitAdMob, on this or another instance, request
        // again.
        CommunicationController.instance.blockRequestBannerNativeAd = false;
        unifiedNativeAdLoaded = false;
        unifiedNativeAdFullyLoaded = false;
        // Can run off the main thread, so the retry is scheduled in Update.
        failedToLoad = true;
    }

    private void HandleUnifiedNativeAdLoaded(object sender, UnifiedNativeAdEventArgs e)
    {
        noFill = false;
        nativeBannerAd = e.nativeAd;

        unifiedNativeAdLoaded = true;
        hasNativeAd = true;
        CommunicationController.instance.blockRequestBannerNativeAd = false;
    }

    void Update()
    {
        // While neither the progress nor the gameplay screen is active, the banner child is hidden
        // on every frame, which overrides any earlier activation.
        if (!ProgressScreen.activeSelf && !GamePlayScreen.activeSelf)
            FixNativeAdWhenLoaderOrNativeFullscreenIshown(false);

        if (failedToLoad)
        {
            // Clearing the flag first and cancelling any pending invoke means repeated failures
            // leave at most one request queued, 3 seconds out.
            failedToLoad = false;
            CancelInvoke("RequestNativeBannerStartScreenAd");
            Invoke("RequestNativeBannerStartScreenAd", 3f);
        }

        if (unifiedNativeAdLoaded)
        {
            unifiedNativeAdLoaded = false;
            // A loaded ad cancels any retry that a previous failure queued.
            CancelInvoke("RequestNativeBannerStartScreenAd");
            headline.text = CommunicationController.instance.SetAdTitle(nativeBannerAd.GetHeadlineText(), nativeBannerAd.GetCallToActionText());
            descriptionLine.text = CommunicationController.instance.SetAdDecription(nativeBannerAd.GetBodyText());
            calltoActionLine.text = CommunicationController.instance.SetCallToAction(nativeBannerAd.GetCallToActionText());
            Debug.Log("BANNER 1");
           // These lookups are outside any try block, so calltoAction must have a child with a
           // Text, and that child must have its own child with a Text.
           calltoAction.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = calltoActionLine.text;
            Debug.Log("BANNER 2");
            calltoAction.transform.GetChild(0).GetChild(0).GetComponent<UnityEngine.UI.Text>().text = calltoActionLine.text;
            Debug.Log("1: " + calltoAction.transform.GetChild(0).name);
            Debug.Log("2: " + calltoAction.transform.GetChild(0).GetChild(0).name);


            if (nativeBannerAd != null)
            {
                try
                {
                    // If reading the texture throws, icon stays null, because the request cleared
                    // it, and SetIconImage then hides the icon.
                    icon = nativeBannerAd.GetIconTexture();
                }
                catch (Exception)
                {
                    Debug.Log("Error setting icon, catching null exception");
                }
            }

            try
            {
                Debug.Log("BANNER 3");
                SetIconImage();
            }
            catch (Exception e)
            {
                Debug.Log("UNITY EXCEPTION SetIconImage: " + e);
            }

            try
            {
                Debug.Log("BANNER 4");
                // Registrations run in a fixed order; the first one that returns false ends Update
                // for this frame, so unifiedNativeAdFullyLoaded stays false and the banner is not
                // activated.
                if (!nativeBannerAd.RegisterCallToActionGameObject(calltoAction))
                {
                    Debug.Log("BANNER -> nije registrovao RegisterCallToActionGameObject");
                    return;
                }

                if (!nativeBannerAd.RegisterIconImageGameObject(nativeAdIcon.gameObject))
                {
                    Debug.Log("BANNER -> nije registrovao RegisterIconImageGameObject");
                    return;
                }

                if (!nativeBannerAd.RegisterAdChoicesLogoGameObject(adChoissesGameObject))
                {
                    Debug.Log("BANNER -> nije registrovao RegisterAdChoicesLogoGameObject");
                    return;
                }

                if (!nativeBannerAd.RegisterBodyTextGameObject(descriptionLine.gameObject))
                {
                    Debug.Log("BANNER -> nije registrovao RegisterBodyTextGameObject");
                    return;
                }

                if (!nativeBannerAd.RegisterHeadlineTextGameObject(headline.gameObject))
                {
                    Debug.Log("BANNER -> nije registrovao RegisterHeadlineTextGameObject");
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.Log("UNITY BANNER EXCEPTION nije registrovao: " + e);
            }

            unifiedNativeAdFullyLoaded = true;

            // If neither screen is active, the banner is not shown here, and the check near the
            // top of Update keeps it hidden.
            if (ProgressScreen.activeSelf || GamePlayScreen.activeSelf)
                ActivateNativeBannerAd(unifiedNativeAdFullyLoaded);
        }
    }

    private void SetIconImage()
    {
        if (icon != null)
        {
            SetImageIcon(icon);
            nativeAdIcon.gameObject.SetActive(true);
        }
        else
        {
            nativeAdIcon.gameObject.SetActive(false);
        }
    }
    public void SetImageIcon(Texture2D tex)
    {
        // The sprite spans the whole texture, with its pivot centred and 100 pixels per world
        // unit.
        nativeAdIcon.sprite = Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f), 100.0f);
    }

    public void LoadNextBannerNative()
    {
        // Stopping by name before starting means repeated calls leave a single pending 5-second
        // wait instead of several requests.
        StopCoroutine("LoadNextBannerNativeAdCoroutine");
        StartCoroutine("LoadNextBannerNativeAdCoroutine");
    }

    IEnumerator LoadNextBannerNativeAdCoroutine()
    {
        yield return new WaitForSeconds(5.0f);
        RequestNativeBannerStartScreenAd();
    }

    IEnumerator CallNativeAdClickedWithDelay()
    {
        yield return new WaitForSeconds(1.0f);
        NativeAdClicked();
    }


    public void ObjectClicked(string clickedObjectName)
    {
        Debug.Log("KLIKNUTO NA BANNER");

        // Matching is by GameObject name, so any object that shares one of these four names also
        // counts as a click on the ad.
        if (clickedObjectName == nativeAdIcon.gameObject.name || clickedObjectName == calltoAction.name || clickedObjectName == headline.gameObject.name || clickedObjectName == descriptionLine.gameObject.name)
        {
            // Restarting the coroutine means a burst of clicks inside one second produces one
            // NativeAdClicked, one second after the last click.
            StopCoroutine("CallNativeAdClickedWithDelay");
            StartCoroutine("CallNativeAdClickedWithDelay");
        }
    }

    void NativeAdClicked()
    {
        CommunicationController.instance.LogOnFlurryAndFirebase("nt_banner_cl");

        CommunicationController.instance.NativeBannerShownUnity("false");
        ActivateNativeBannerAd(false);
    }

    /// <summary>
    /// The false path queues the next ad request after 5 seconds and hides the banner child. The
    /// true path reports the banner as shown, logs an impression and shows the child.
    /// </summary>
    public void ActivateNativeBannerAd(bool activeState)
    {
        if(activeState == false)
        {
          
            LoadNextBannerNative();

            transform.GetChild(0).transform.gameObject.SetActive(false);
        }
        else
        {
            
            CommunicationController.instance.NativeBannerShownUnity("true");
            adLogo.SetActive(true);
            Debug.Log("BANNER -> POZVAO ActivateNativeBanner TRUE");
            CommunicationController.instance.LogOnFlurryAndFirebase("nt_banner_imp");
            transform.GetChild(0).gameObject.SetActive(true);
        }
    }

    public void FixNativeAdWhenLoaderOrNativeFullscreenIshown(bool active)
    {
        transform.GetChild(0).transform.gameObject.SetActive(active);
    }

}

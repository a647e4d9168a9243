/*
 * Runs the diamond shop screen: it shows the saved diamond balance, lays out one button per
 * unclaimed offer, and turns mouse clicks into back navigation, offer claims and reward dialogs.
 * Claim state lives in the PlayerPrefs string "OFFERS", one character per child of buttonsHolder,
 * where '1' marks a claimed offer. SetUpButtons reads that string and hides claimed buttons. Each
 * offer click writes its own index, then ShopR waits a second and ShopReward adds 80 diamonds and
 * rebuilds the list. On a device, clicks also call methods on the current Android activity for
 * analytics events and the native share, follow or video action, while screen switches are
 * recorded in AlwaysActiveScript.showedScreenOrDialog, where this code clears slot 4 on leaving
 * the shop and sets slot 9 for the reward dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShopScript : MonoBehaviour
{
    public Transform backButton, shopScreen, settingsScreen;

    public Transform mainScreen;

    public Transform progressScreen;

    public Transform gamePlayScreen;

    /// <summary>
    /// The nine offer buttons, each compared against the clicked collider in Update;
    /// PlaceHeaderButtons moves children 0 and 1 of each, so every one of them needs at least two
    /// children.
    /// </summary>
    public Transform watchVideo, likeOnFacebook, followOnTwitter, tweet, followOnVK, defShare, inviteFriends, shareFacebook, followViber;

    /// <summary>
    /// Dialog opened after a reward; moreDiaOk and moreDiaExit are both handled the same way and
    /// just close it.
    /// </summary>
    public Transform moreDiamondsDialog, moreDiaExit, moreDiaOk;
    /// <summary>
    /// moreDiaText and moreDiaTextShadow are always written together with the same string, so the
    /// shadow always matches the label.
    /// </summary>
    public TextMesh moreDiaText;
    public TextMesh moreDiaTextShadow;

    /// <summary>
    /// Balance label, refreshed from the "CG" value in OnEnable, RewardVideoWatched and ShopReward.
    /// </summary>
    public TextMesh dimondsCount;

    /// <summary>
    /// Child i of this holder pairs with character i of offers, so the child order must match the
    /// indices written in Update and ShopReward.
    /// </summary>
    public Transform buttonsHolder;

    /// <summary>
    /// In-memory copy of the "OFFERS" string. SetUpButtons reloads it from PlayerPrefs, so every
    /// change here is saved right away, or the next layout pass would discard it.
    /// </summary>
    string offers;

    public PlaySounds pS;

    public SliderClicker1 sC1;

    void Start()
    {

    }

    /// <summary>
    /// Index of the last offer button clicked; it starts at -1 and is only used as the position
    /// handed to Remove and Insert.
    /// </summary>
    private int x = -1;
    /// <summary>
    /// Runs each time the shop object is enabled, so the balance, header positions and offer list
    /// are rebuilt from saved state on every visit rather than once at startup.
    /// </summary>
    void OnEnable()
    {
        // The default applies only while "CG" has never been saved; the reward methods read with
        // the same key and default, so all of them agree on the starting balance.
        int datDiamonds = PlayerPrefs.GetInt("CG", CommunicationController.instance.startBalance);
        dimondsCount.text = datDiamonds.ToString();

        PlaceHeaderButtons();
        SetUpButtons();
        Debug.Log(offers);
    }

    /// <summary>
    /// Walks the children in order, stacking active unclaimed ones from y = 3.35 downward in steps
    /// of 1.15, so the third visible button lands at 3.35 - 2 * 1.15 = 1.05. It then counts them to
    /// set the scroll range. offers must hold at least buttonsHolder.childCount characters, or
    /// offers[i] throws.
    /// </summary>
    public void SetUpButtons()
    {
        // With no saved value, all nine offers start unclaimed.
        offers = PlayerPrefs.GetString("OFFERS", "000000000");

        int activeChildCounter = 0;
        for (int i = 0; i < buttonsHolder.childCount; i++)
        {
            if (buttonsHolder.GetChild(i).gameObject.activeSelf)
            {
                // Any character other than '0' counts as claimed and hides the button. Hidden
                // buttons don't advance the counter, so later buttons move up to close the gap.
                if (offers[i] == '0')
                {
                    buttonsHolder.GetChild(i).localPosition = new Vector3(0, 3.35f - activeChildCounter * 1.15f, 0);
                    activeChildCounter++;
                }
                else
                {
                    buttonsHolder.GetChild(i).gameObject.SetActive(false);
                }
            }
            else
            {
                // A child that is already inactive is marked claimed and saved, so if it is
                // switched back on, a later pass hides it again. Remove followed by Insert swaps
                // one character, since strings are immutable.
                offers = offers.Remove(i, 1);
                offers = offers.Insert(i, "1");
                PlayerPrefs.SetString("OFFERS", offers);
            }
        }
        Debug.Log(activeChildCounter);
        // Eight or more visible buttons need scrolling: more than eight passes 2.5 to
        // SetujGranicu, and exactly eight passes 1.1. Fewer than eight disables the SliderClicker1
        // on buttonsHolder instead.
        if (activeChildCounter > 8)
        {
            sC1.SetujGranicu(2.5f);
        }
        if (activeChildCounter == 8)
        {
            sC1.SetujGranicu(1.1f);
        }
        if (activeChildCounter < 8)
        {
            buttonsHolder.GetComponent<SliderClicker1>().enabled = false;
        }
    }

    public Transform diamondHolder, arrow;

    /// <summary>
    /// A click counts only if the mouse is pressed and released over the same collider. The press
    /// stores its hit in tempTransform, and the release fires a handler only when its own raycast
    /// hits that same transform. If the press misses every collider, tempTransform keeps its
    /// earlier value.
    /// </summary>
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.transform != null)
                {
                    tempTransform = hit.transform;
                }
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.transform == tempTransform)
                {
                    if (hit.transform == backButton)
                    {
                        // The "sound" pref is stored as text and parsed on every click; bool.Parse
                        // accepts only "true" or "false" in any letter case and throws on anything
                        // else.
                        if (bool.Parse(PlayerPrefs.GetString("sound", "true")))
                        {
                            pS.PustiZvuk(2);
                        }
                        // Back returns to whichever caller flag is set, checked in this order. It
                        // clears that flag, sets the caller's slot in showedScreenOrDialog and
                        // clears slot 4 before swapping screens. If no flag is set, the button
                        // only plays its sound.
                        if (AlwaysActiveScript.shopFromShopFromSettings)
                        {
                            AlwaysActiveScript.showedScreenOrDialog[3] = true;
                            AlwaysActiveScript.showedScreenOrDialog[4] = false;
                            AlwaysActiveScript.shopFromShopFromSettings = false;
                            settingsScreen.gameObject.SetActive(true);
                            shopScreen.gameObject.SetActive(false);
                        }
                        else if (AlwaysActiveScript.shopFromMainMenu)
                        {
                            AlwaysActiveScript.showedScreenOrDialog[0] = true;
                            AlwaysActiveScript.showedScreenOrDialog[4] = false;
                            AlwaysActiveScript.shopFromMainMenu = false;
                            mainScreen.gameObject.SetActive(true);
                            shopScreen.gameObject.SetActive(false);
                        }
                        else if (AlwaysActiveScript.shopFromProgress)
                        {
                            AlwaysActiveScript.showedScreenOrDialog[1] = true;
                            AlwaysActiveScript.showedScreenOrDialog[4] = false;
                            AlwaysActiveScript.shopFromProgress = false;
                            progressScreen.gameObject.SetActive(true);
                            shopScreen.gameObject.SetActive(false);
                        }
                        else if (AlwaysActiveScript.shopFromGamePlay)
                        {
                            AlwaysActiveScript.showedScreenOrDialog[2] = true;
                            AlwaysActiveScript.showedScreenOrDialog[4] = false;
                            gamePlayScreen.gameObject.SetActive(true);
                            shopScreen.gameObject.SetActive(false);
                        }
                    }
                    // Offer handlers share one order: set calledFromShop, play sound 10, write '1'
                    // at the button's index and save, start ShopR, then on a device send analytics
                    // events and the native action. Here the index is 1, and it must equal this
                    // button's child position in buttonsHolder so SetUpButtons hides the right
                    // button after the reward.
                    if (hit.transform == likeOnFacebook)
                    {
                        AlwaysActiveScript.calledFromShop = true;
                        if (bool.Parse(PlayerPrefs.GetString("sound","true")))
                        {
                            pS.PustiZvuk(10);
                        }
                        x = 1;
                        offers = offers.Remove(x, 1);
                        offers = offers.Insert(x, "1");
                        PlayerPrefs.SetString("OFFERS", offers);
                        // ShopR does not wait on the native action. After one second it grants 80
                        // diamonds and reruns SetUpButtons, which hides this button because its
                        // character is now '1'.
                        StartCoroutine(ShopR());
                        if (!Application.isEditor)
                        {
                            // AndroidJavaClass reaches Java only in an Android player, so these
                            // calls are skipped in the editor; the using blocks release the Java
                            // references afterward.
                            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                            {
                                jo.Call("FlurryAndroid", "Flurry_Like_On_Facebook");
                                jo.Call("FirebaseAndroid", "Firebase_Like_On_Facebook");
                            }
                        }
                        if (!Application.isEditor)
                        {
                            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                            {
                                jo.Call("LikeOnFacebook");
                            }
                        }
                    }
                    // Doesn't touch offers or start ShopR: the 100-diamond reward comes only when
                    // RewardVideoWatched receives "watched".
                    if (hit.transform == watchVideo)
                    {
                        Debug.Log("CLICK MICK");
                        if (bool.Parse(PlayerPrefs.GetString("sound","true")))
                        {
                            pS.PustiZvuk(10);
                        }
                        if (!Application.isEditor)
                        {
                            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                            {
                                jo.Call("FlurryAndroid", "Flurry_Watch_Button");
                                jo.Call("FirebaseAndroid", "Firebase_Watch_Button");
                            }
                        }
                        if (!Application.isEditor)
                        {
                            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                            {
                                jo.Call("ShowVideoAds");
                            }
                        }
                    }
                    if (hit.transform == followOnTwitter)
                    {
                        AlwaysActiveScript.calledFromShop = true;
                        if (bool.Parse(PlayerPrefs.GetString("sound","true")))
                        {
                            pS.PustiZvuk(10);
                        }
                        // Twitter follow claims offer index 2.
                        x = 2;
                        offers = offers.Remove(x, 1);
                        offers = offers.Insert(x, "1");
                        PlayerPrefs.SetString("OFFERS", offers);
                        StartCoroutine(ShopR());
                        if (!Application.isEditor)
                        {
                            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                            {
                                jo.Call("FlurryAndroid", "Flurry_Follow_On_Twitter");
                                jo.Call("FirebaseAndroid", "Firebase_Follow_On_Twitter");
                            }
                        }
                        if (!Application.isEditor)
                        {
                            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                            {
                                jo.Call("FollowTwitter");
                            }
                        }
                    }
                    if (hit.transform == tweet)
                    {
                        AlwaysActiveScript.calledFromShop = true;
                        if (bool.Parse(PlayerPrefs.GetString("sound","true")))
                        {
                            pS.PustiZvuk(10);
                        }
                        // Tweet claims offer index 3.
                        x = 3;
                        offers = offers.Remove(x, 1);
                        offers = offers.Insert(x, "1");
                        PlayerPrefs.SetString("OFFERS", offers);
                        StartCoroutine(ShopR());
                        if (!Application.isEditor)
                        {
                            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                            {
                                jo.Call("FlurryAndroid", "Flurry_Tweet");
                                jo.Call("FirebaseAndroid", "Firebase_Tweet");
                            }
                        }
                        if (!Application.isEditor)
                        {
                            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                            {
                                jo.Call("Tweet");
                            }
                        }
                    }
                    // Same claim flow as the other offers at index 4, but it sends no analytics
                    // events before FollowVk.
                    if (hit.transform == followOnVK)
                    {
                        AlwaysActiveScript.calledFromShop = true;
                        if (bool.Parse(PlayerPrefs.GetString("sound","true")))
                        {
                            pS.PustiZvuk(10);
                        }
                        x = 4;
                        offers = offers.Remove(x, 1);
                        offers = offers.Insert(x, "1");
                        PlayerPrefs.SetString("OFFERS", offers);
                        StartCoroutine(ShopR());
                        if (!Application.isEditor)
                        {
                            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                            {
                                jo.Call("FollowVk");
                            }
                        }
                    }
                    if (hit.transform == defShare)
                    {
                        AlwaysActiveScript.calledFromShop = true;
                        if (bool.Parse(PlayerPrefs.GetString("sound","true")))
                        {
                            pS.PustiZvuk(10);
                        }
                        // Share claims offer index 5.
                        x = 5;
                        offers = offers.Remove(x, 1);
                        offers = offers.Insert(x, "1");
                        PlayerPrefs.SetString("OFFERS", offers);
                        StartCoroutine(ShopR());
                        if (!Application.isEditor)
                        {
                            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                            {
                                jo.Call("FlurryAndroid", "Flurry_Share");
                                jo.Call("FirebaseAndroid", "Firebase_Share");
                            }
                        }
                        if (!Application.isEditor)
                        {
                            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                            {
                                jo.Call("DefShare");
                            }
                        }
                    }
                    // Sets x to 7 but, unlike the other offer buttons, neither writes offers nor
                    // starts ShopR. So this click grants no diamonds here, and the button stays in
                    // the list.
                    if (hit.transform == inviteFriends)
                    {
                        AlwaysActiveScript.calledFromShop = true;
                        if (bool.Parse(PlayerPrefs.GetString("sound","true")))
                        {
                            pS.PustiZvuk(10);
                        }
                        x = 7;
                        //invite friends
                        if (!Application.isEditor)
                        {
                            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                            {
                                jo.Call("FlurryAndroid", "Flurry_Invite_Friends");
                                jo.Call("FirebaseAndroid", "Firebase_Invite_Friends");
                            }
                        }
                        if (!Application.isEditor)
                        {
                            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                            {
                                jo.Call("InviteFriends");
                            }
                        }
                    }
                    if (hit.transform == shareFacebook)
                    {
                        AlwaysActiveScript.calledFromShop = true;
                        if (bool.Parse(PlayerPrefs.GetString("sound","true")))
                        {
                            pS.PustiZvuk(10);
                        }

                        // Facebook share claims index 7, the same value the invite button puts in
                        // x.
                        x = 7;
                        offers = offers.Remove(x, 1);
                        offers = offers.Insert(x, "1");
                        PlayerPrefs.SetString("OFFERS", offers);
                        StartCoroutine(ShopR());
                        if (!Application.isEditor)
                        {
                            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                            {
                                jo.Call("FlurryAndroid", "Flurry_Share_Facebook");
                                jo.Call("FirebaseAndroid", "Firebase_Share_Facebook");
                            }
                        }
                        if (!Application.isEditor)
                        {
                            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                            {
                                jo.Call("ShareOnFb");
                            }
                        }
                    }
                    if (hit.transform == followViber)
                    {
                        AlwaysActiveScript.calledFromShop = true;
                        if (bool.Parse(PlayerPrefs.GetString("sound","true")))
                        {
                            pS.PustiZvuk(10);
                        }
                        // Index 8 is the last character of the default nine-character string. This
                        // handler sends no analytics events before FollowViber.
                        x = 8;
                        offers = offers.Remove(x, 1);
                        offers = offers.Insert(x, "1");
                        PlayerPrefs.SetString("OFFERS", offers);
                        StartCoroutine(ShopR());
                        //VIBER
                        if(!Application.isEditor)
                        {
                            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                            {
                                jo.Call("FollowViber");
                            }
                        }
                    }
                    // Closing the reward dialog clears slot 9 and sets slot 4 again, reversing
                    // what RewardVideoWatched and ShopReward set when they opened it.
                    if (hit.transform == moreDiaOk || hit.transform == moreDiaExit)
                    {
                        AlwaysActiveScript.showedScreenOrDialog[4] = true;
                        AlwaysActiveScript.showedScreenOrDialog[9] = false;
                        moreDiamondsDialog.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Any arg other than "watched" is ignored. With "watched", it adds 100 to the saved balance,
    /// so 250 becomes 350, updates the label and opens the dialog showing "+100". Unlike
    /// ShopReward, it leaves offers and the button layout alone.
    /// </summary>
    public void RewardVideoWatched(string arg)
    {
        if (arg == "watched")
        {
            int datDiamonds = PlayerPrefs.GetInt("CG", CommunicationController.instance.startBalance);
            datDiamonds += 100;
            PlayerPrefs.SetInt("CG", datDiamonds);
            dimondsCount.text = datDiamonds.ToString();
            AlwaysActiveScript.showedScreenOrDialog[9] = true;
            AlwaysActiveScript.showedScreenOrDialog[4] = false;
            moreDiamondsDialog.gameObject.SetActive(true);
            moreDiaText.text = "+100";
            moreDiaTextShadow.text = "+100";
        }
    }

    /// <summary>
    /// Waits one second before granting, then passes an empty arg, so ShopReward adds 80 but skips
    /// its child-6 branch.
    /// </summary>
    private IEnumerator ShopR()
    {
        yield return new WaitForSeconds(1);
        ShopReward(string.Empty);
    }

    /// <summary>
    /// Adds 80 for every arg, so a saved 500 becomes 580. Only "rewarded" also hides child 6 and
    /// marks offer 6 claimed; other callers must already have saved their own index. SetUpButtons
    /// runs last, so the stack closes over any newly claimed button and the scroll limit is
    /// recomputed.
    /// </summary>
    public void ShopReward(string arg)
    {
        int dia = PlayerPrefs.GetInt("CG", CommunicationController.instance.startBalance);
        dia += 80;
        PlayerPrefs.SetInt("CG", dia);
        if (arg == "rewarded")
        {
            // Child 6 is hidden before SetUpButtons runs, so that pass takes the inactive branch
            // for it and writes '1' at index 6 again.
            buttonsHolder.GetChild(6).gameObject.SetActive(false);
            offers = offers.Remove(6, 1);
            offers = offers.Insert(6, "1");
            PlayerPrefs.SetString("OFFERS", offers);
        }
        dimondsCount.text = dia.ToString();
        AlwaysActiveScript.showedScreenOrDialog[9] = true;
        AlwaysActiveScript.showedScreenOrDialog[4] = false;
        moreDiamondsDialog.gameObject.SetActive(true);
        moreDiaText.text = "+80";
        moreDiaTextShadow.text = "+80";
        SetUpButtons();
    }

    /// <summary>
    /// Positions are offsets from AlwaysActiveScript.bounds, so these elements follow the screen
    /// edges at any width. With bounds 5, diamondHolder sits at x = 2.1 and arrow at x = -2.
    /// </summary>
    void PlaceHeaderButtons()
    {
        diamondHolder.localPosition = new Vector3(AlwaysActiveScript.bounds - 2.9f, 0, 0);
        arrow.localPosition = new Vector3(-AlwaysActiveScript.bounds + 3, 0, 0);

        // On each offer button, child 0 goes near the right edge (bounds - 1.2, which is 3.8 for
        // bounds 5) and child 1 near the left (-bounds + 3.1, which is -1.9). The y and z of both
        // are reset to 0.
        watchVideo.GetChild(0).localPosition = new Vector3(AlwaysActiveScript.bounds - 1.2f, 0, 0);
        watchVideo.GetChild(1).localPosition = new Vector3(-AlwaysActiveScript.bounds + 3.1f, 0, 0);
        likeOnFacebook.GetChild(0).localPosition = new Vector3(AlwaysActiveScript.bounds - 1.2f, 0, 0);
        likeOnFacebook.GetChild(1).localPosition = new Vector3(-AlwaysActiveScript.bounds + 3.1f, 0, 0);
        followOnTwitter.GetChild(0).localPosition = new Vector3(AlwaysActiveScript.bounds - 1.2f, 0, 0);
        followOnTwitter.GetChild(1).localPosition = new Vector3(-AlwaysActiveScript.bounds + 3.1f, 0, 0);
        tweet.GetChild(0).localPosition = new Vector3(AlwaysActiveScript.bounds - 1.2f, 0, 0);
        tweet.GetChild(1).localPosition = new Vector3(-AlwaysActiveScript.bounds + 3.1f, 0, 0);
        defShare.GetChild(0).localPosition = new Vector3(AlwaysActiveScript.bounds - 1.2f, 0, 0);
        defShare.GetChild(1).localPosition = new Vector3(-AlwaysActiveScript.bounds + 3.1f, 0, 0);
        followOnVK.GetChild(0).localPosition = new Vector3(AlwaysActiveScript.bounds - 1.2f, 0, 0);
        followOnVK.GetChild(1).localPosition = new Vector3(-AlwaysActiveScript.bounds + 3.1f, 0, 0);
        inviteFriends.GetChild(0).localPosition = new Vector3(AlwaysActiveScript.bounds - 1.2f, 0, 0);
        inviteFriends.GetChild(1).localPosition = new Vector3(-AlwaysActiveScript.bounds + 3.1f, 0, 0);
        shareFacebook.GetChild(0).localPosition = new Vector3(AlwaysActiveScript.bounds - 1.2f, 0, 0);
        shareFacebook.GetChild(1).localPosition = new Vector3(-AlwaysActiveScript.bounds + 3.1f, 0, 0);
        followViber.GetChild(0).localPosition = new Vector3(AlwaysActiveScript.bounds - 1.2f, 0, 0);
        followViber.GetChild(1).localPosition = new Vector3(-AlwaysActiveScript.bounds + 3.1f, 0, 0);


    }
    /// <summary>
    /// Collider hit by the most recent press that hit something; Update reads it on release to
    /// confirm the click.
    /// </summary>
    Transform tempTransform;
}

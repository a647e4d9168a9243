/*
 * Runs the settings screen. Each time it is enabled, it restores the toggle visuals, flag, diamond
 * count and button layout from PlayerPrefs. Each frame, it turns mouse press and release pairs
 * into button actions by raycasting. A click counts only when the press and the release hit the
 * same transform and that transform has not moved in between. The music, sound and notification
 * toggles store "true" or "false" strings and redraw the same child objects that OnEnable sets, so
 * both places must stay in step. Navigation swaps the active screens and updates the shared flags
 * in AlwaysActiveScript.showedScreenOrDialog, and outside the editor several actions also call
 * methods on the current Android activity.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each toggle button must have children at indices 0 to 5 and 8 to 10. Children 1 and 2 take the
/// side sprite and child 3 the fill sprite. Children 0, 4 and 8 are shown only in the on state, and
/// children 5, 9 and 10 only in the off state.
/// </summary>
public class SettingsScript : MonoBehaviour
{
    /// <summary>
    /// Update compares raycast hits against these transforms. Physics.Raycast only reports objects
    /// with colliders, so a button without one can never be clicked.
    /// </summary>
    public Transform settingsBack, shopButton, musicButton, soundButton, notificationButton,
        languageButton, rateButton, reseteButton, privacyButton,
        settingsScreen, mainScreen, languageScreen;

    /// <summary>
    /// Indexed by the value stored under "FLAG". The array needs at least one entry, because
    /// OnEnable uses index 0 when nothing is stored.
    /// </summary>
    public Sprite[] flags;
    public SpriteRenderer flagHolder;
    /// <summary>
    /// Grey sprites draw a toggle in its off state and blue sprites draw it in its on state.
    /// </summary>
    public Sprite greySide, greyFill, blueSide, blueFIll;
    /// <summary>
    /// Shows the count stored under "CG".
    /// </summary>
    public TextMesh dimondsMesh;
    public Transform shopScreen, shopFromHeader;
    public PlaySounds pS;
    public Transform areYouSureDialog;
    public Transform yesButton, noButton;
    /// <summary>
    /// Parent of the button list. Its BoxCollider and SliderClicker2 are switched off and its
    /// position reset once the game has been rated.
    /// </summary>
    public Transform buttons;

    /// <summary>
    /// The transform hit on the latest press, or null if that press hit nothing. A release only
    /// acts when it hits this same transform.
    /// </summary>
    private Transform tempTransform;
    /// <summary>
    /// World positions of the pressed transform at press and at release. If they differ, the button
    /// moved under the pointer, and the release is not taken as a click.
    /// </summary>
    private Vector3 tempV3down, tempV3up;

    private void OnEnable()
    {
        // Runs only on a device. The activity's SkloniBaner method gets a single empty-string
        // argument here, and Back calls PrikaziBaner in the same way when the screen is left.
        if (!Application.isEditor)
        {
            using (AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject activity = unity.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                object[] parameters = new object[1];
                parameters[0] = "";
                activity.Call("SkloniBaner", parameters);
            }
        }


        Camera.main.Render();
        // With no stored value, the first sprite in flags is used.
        int i = PlayerPrefs.GetInt("FLAG", 0);
        SetFlag(i);
        // Repeats the layout that a rate click applies, so the rate button stays hidden after a
        // restart. The privacy button moves to -3.55 and the list is fixed at the origin with its
        // collider and SliderClicker2 turned off.
        if (PlayerPrefsX.GetBool("RATED"))
        {
            rateButton.gameObject.SetActive(false);
            buttons.GetComponent<BoxCollider>().enabled = false;
            buttons.GetComponent<SliderClicker2>().enabled = false;
            buttons.localPosition = new Vector3(0, 0, 0);
            privacyButton.localPosition = new Vector3(0, -3.55f, 0);
        }
        // Runs on every enable, so the header buttons follow the current value of
        // AlwaysActiveScript.bounds.
        PlaceHeaderButtons();
        // Settings are stored as strings, and a missing key counts as "true". bool.Parse accepts
        // "true" or "false" in any letter case and throws a FormatException for any other stored
        // text.
        if (!bool.Parse(PlayerPrefs.GetString("music", "true")))
        {
            // Off state: grey side and fill sprites, children 5, 9 and 10 shown, children 0, 4 and
            // 8 hidden. The same pattern appears in the toggle handlers in Update.
            musicButton.GetChild(1).GetComponent<SpriteRenderer>().sprite = greySide;
            musicButton.GetChild(2).GetComponent<SpriteRenderer>().sprite = greySide;
            musicButton.GetChild(3).GetComponent<SpriteRenderer>().sprite = greyFill;
            musicButton.GetChild(4).gameObject.SetActive(false);
            musicButton.GetChild(5).gameObject.SetActive(true);
            musicButton.GetChild(0).gameObject.SetActive(false);
            musicButton.GetChild(8).gameObject.SetActive(false);
            musicButton.GetChild(9).gameObject.SetActive(true);
            musicButton.GetChild(10).gameObject.SetActive(true);
        }
        else {
            // On state: the exact reverse of the off branch, using the blue sprites.
            musicButton.GetChild(1).GetComponent<SpriteRenderer>().sprite = blueSide;
            musicButton.GetChild(2).GetComponent<SpriteRenderer>().sprite = blueSide;
            musicButton.GetChild(3).GetComponent<SpriteRenderer>().sprite = blueFIll;
            musicButton.GetChild(4).gameObject.SetActive(true);
            musicButton.GetChild(5).gameObject.SetActive(false);
            musicButton.GetChild(0).gameObject.SetActive(true);
            musicButton.GetChild(8).gameObject.SetActive(true);
            musicButton.GetChild(9).gameObject.SetActive(false);
            musicButton.GetChild(10).gameObject.SetActive(false);
        }
        // Same off and on drawing as music, keyed on "sound".
        if (!bool.Parse(PlayerPrefs.GetString("sound", "true")))
        {
            soundButton.GetChild(1).GetComponent<SpriteRenderer>().sprite = greySide;
            soundButton.GetChild(2).GetComponent<SpriteRenderer>().sprite = greySide;
            soundButton.GetChild(3).GetComponent<SpriteRenderer>().sprite = greyFill;
            soundButton.GetChild(4).gameObject.SetActive(false);
            soundButton.GetChild(5).gameObject.SetActive(true);
            soundButton.GetChild(0).gameObject.SetActive(false);
            soundButton.GetChild(8).gameObject.SetActive(false);
            soundButton.GetChild(9).gameObject.SetActive(true);
            soundButton.GetChild(10).gameObject.SetActive(true);
        }
        else
        {
            soundButton.GetChild(1).GetComponent<SpriteRenderer>().sprite = blueSide;
            soundButton.GetChild(2).GetComponent<SpriteRenderer>().sprite = blueSide;
            soundButton.GetChild(3).GetComponent<SpriteRenderer>().sprite = blueFIll;
            soundButton.GetChild(4).gameObject.SetActive(true);
            soundButton.GetChild(5).gameObject.SetActive(false);
            soundButton.GetChild(0).gameObject.SetActive(true);
            soundButton.GetChild(8).gameObject.SetActive(true);
            soundButton.GetChild(9).gameObject.SetActive(false);
            soundButton.GetChild(10).gameObject.SetActive(false);
        }
        // Same drawing again, keyed on "notification".
        if (!bool.Parse(PlayerPrefs.GetString("notification", "true")))
        {
            notificationButton.GetChild(1).GetComponent<SpriteRenderer>().sprite = greySide;
            notificationButton.GetChild(2).GetComponent<SpriteRenderer>().sprite = greySide;
            notificationButton.GetChild(3).GetComponent<SpriteRenderer>().sprite = greyFill;
            notificationButton.GetChild(4).gameObject.SetActive(false);
            notificationButton.GetChild(5).gameObject.SetActive(true);
            notificationButton.GetChild(0).gameObject.SetActive(false);
            notificationButton.GetChild(8).gameObject.SetActive(false);
            notificationButton.GetChild(9).gameObject.SetActive(true);
            notificationButton.GetChild(10).gameObject.SetActive(true);
        }
        else
        {
            notificationButton.GetChild(1).GetComponent<SpriteRenderer>().sprite = blueSide;
            notificationButton.GetChild(2).GetComponent<SpriteRenderer>().sprite = blueSide;
            notificationButton.GetChild(3).GetComponent<SpriteRenderer>().sprite = blueFIll;
            notificationButton.GetChild(4).gameObject.SetActive(true);
            notificationButton.GetChild(5).gameObject.SetActive(false);
            notificationButton.GetChild(0).gameObject.SetActive(true);
            notificationButton.GetChild(8).gameObject.SetActive(true);
            notificationButton.GetChild(9).gameObject.SetActive(false);
            notificationButton.GetChild(10).gameObject.SetActive(false);
        }
        // Before any "CG" value has been saved, CommunicationController.instance.startBalance is
        // shown, so that instance must exist when this screen is enabled.
        dimondsMesh.text = PlayerPrefs.GetInt("CG", CommunicationController.instance.startBalance).ToString();

    }

    // Update is called once per frame
    void Update()
    {
        // Press: remember what was hit and where it was, for the release check below.
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // A press over nothing forgets the earlier press target.
            tempTransform = null;
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.transform != null)
                {
                    tempTransform = hit.transform;
                    // A copy of the position at press time. If the transform later moves, for
                    // example when the list is repositioned, this value stays fixed for
                    // comparison.
                    tempV3down = new Vector3(hit.transform.position.x, hit.transform.position.y, hit.transform.position.z);
                }

            }

        }
        // Release: only a hit on the same transform as the press can trigger an action. A release
        // over nothing does nothing.
        if (Input.GetMouseButtonUp(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.transform == tempTransform)
                {
                    // Vector3 == in Unity compares with a small tolerance, so only real movement
                    // between press and release cancels the click.
                    tempV3up = new Vector3(hit.transform.position.x, hit.transform.position.y, hit.transform.position.z);
                    // Every check below runs in turn, but a hit matches at most one button
                    // transform, so a single release triggers one action.
                    if (hit.transform == settingsBack && tempV3up == tempV3down)
                    {
                        // Outside the editor, PrikaziBaner on the activity pairs with the
                        // SkloniBaner call made in OnEnable.
                        if (!Application.isEditor)
                        {
                            using (AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                            using (AndroidJavaObject activity = unity.GetStatic<AndroidJavaObject>("currentActivity"))
                            {
                                object[] parameters = new object[1];
                                parameters[0] = "";
                                activity.Call("PrikaziBaner", parameters);
                            }
                        }

                        // Each click sound checks the stored "sound" setting first. Back plays
                        // sound 2 and the other buttons play sound 1.
                        if (bool.Parse(PlayerPrefs.GetString("sound", "true")))
                        {
                            pS.PustiZvuk(2);

                        }
                        // Index 0 is set when the main screen is shown, and index 3 is cleared
                        // whenever settings gives way to another screen or dialog.
                        AlwaysActiveScript.showedScreenOrDialog[0] = true;
                        AlwaysActiveScript.showedScreenOrDialog[3] = false;
                        mainScreen.gameObject.SetActive(true);
                        settingsScreen.gameObject.SetActive(false);
                    }
                    // The language screen opens on top of settings, which stays active. Index 5
                    // marks it as shown.
                    if (hit.transform == languageButton && tempV3up == tempV3down)
                    {
                        if (bool.Parse(PlayerPrefs.GetString("sound", "true")))
                        {
                            pS.PustiZvuk(1);

                        }
                        AlwaysActiveScript.showedScreenOrDialog[5] = true;
                        AlwaysActiveScript.showedScreenOrDialog[3] = false;
                        languageScreen.gameObject.SetActive(true);
                    }
                    // The click sound plays before the toggle, so it follows the sound setting,
                    // not the music setting.
                    if (hit.transform == musicButton && tempV3up == tempV3down)
                    {
                        if (bool.Parse(PlayerPrefs.GetString("sound", "true")))
                        {
                            pS.PustiZvuk(1);

                        }
                        // The toggle reads the current stored value, redraws the button in the
                        // opposite state, then stores the new value.
                        if (bool.Parse(PlayerPrefs.GetString("music", "true")))
                        {
                            musicButton.GetChild(1).GetComponent<SpriteRenderer>().sprite = greySide;
                            musicButton.GetChild(2).GetComponent<SpriteRenderer>().sprite = greySide;
                            musicButton.GetChild(3).GetComponent<SpriteRenderer>().sprite = greyFill;
                            musicButton.GetChild(4).gameObject.SetActive(false);
                            musicButton.GetChild(5).gameObject.SetActive(true);
                            musicButton.GetChild(0).gameObject.SetActive(false);
                            musicButton.GetChild(8).gameObject.SetActive(false);
                            musicButton.GetChild(9).gameObject.SetActive(true);
                            musicButton.GetChild(10).gameObject.SetActive(true);
                            // Turning music off stops sound 0 on the PlaySounds component, and
                            // turning it back on plays sound 0 again.
                            pS.ZustaviZvuk(0);
                            PlayerPrefs.SetString("music", "false");
                        }
                        else
                        {
                            musicButton.GetChild(1).GetComponent<SpriteRenderer>().sprite = blueSide;
                            musicButton.GetChild(2).GetComponent<SpriteRenderer>().sprite = blueSide;
                            musicButton.GetChild(3).GetComponent<SpriteRenderer>().sprite = blueFIll;
                            musicButton.GetChild(4).gameObject.SetActive(true);
                            musicButton.GetChild(5).gameObject.SetActive(false);
                            musicButton.GetChild(0).gameObject.SetActive(true);
                            musicButton.GetChild(8).gameObject.SetActive(true);
                            musicButton.GetChild(9).gameObject.SetActive(false);
                            musicButton.GetChild(10).gameObject.SetActive(false);
                            pS.PustiZvuk(0);
                            PlayerPrefs.SetString("music", "true");
                        }
                    }
                    // No click sound plays while sound is being turned off.
                    if (hit.transform == soundButton && tempV3up == tempV3down)
                    {
                        if (bool.Parse(PlayerPrefs.GetString("sound", "true")))
                        {

                            soundButton.GetChild(1).GetComponent<SpriteRenderer>().sprite = greySide;
                            soundButton.GetChild(2).GetComponent<SpriteRenderer>().sprite = greySide;
                            soundButton.GetChild(3).GetComponent<SpriteRenderer>().sprite = greyFill;
                            soundButton.GetChild(4).gameObject.SetActive(false);
                            soundButton.GetChild(5).gameObject.SetActive(true);
                            soundButton.GetChild(0).gameObject.SetActive(false);
                            soundButton.GetChild(8).gameObject.SetActive(false);
                            soundButton.GetChild(9).gameObject.SetActive(true);
                            soundButton.GetChild(10).gameObject.SetActive(true);
                            PlayerPrefs.SetString("sound", "false");
                        }
                        else
                        {
                            soundButton.GetChild(1).GetComponent<SpriteRenderer>().sprite = blueSide;
                            soundButton.GetChild(2).GetComponent<SpriteRenderer>().sprite = blueSide;
                            soundButton.GetChild(3).GetComponent<SpriteRenderer>().sprite = blueFIll;
                            soundButton.GetChild(4).gameObject.SetActive(true);
                            soundButton.GetChild(5).gameObject.SetActive(false);
                            soundButton.GetChild(0).gameObject.SetActive(true);
                            soundButton.GetChild(8).gameObject.SetActive(true);
                            soundButton.GetChild(9).gameObject.SetActive(false);
                            soundButton.GetChild(10).gameObject.SetActive(false);
                            // The new "true" is stored before the check below. The check therefore
                            // passes, and the click is heard as confirmation that sound is now on.
                            PlayerPrefs.SetString("sound", "true");
                            if (bool.Parse(PlayerPrefs.GetString("sound", "true")))
                            {
                                pS.PustiZvuk(1);

                            }
                        }
                    }
                    // Only the stored flag and the drawing change here. Nothing in this method
                    // sends or cancels notifications.
                    if (hit.transform == notificationButton && tempV3up == tempV3down)
                    {
                        if (bool.Parse(PlayerPrefs.GetString("sound", "true")))
                        {
                            pS.PustiZvuk(1);

                        }
                        if (bool.Parse(PlayerPrefs.GetString("notification", "true")))
                        {

                            notificationButton.GetChild(1).GetComponent<SpriteRenderer>().sprite = greySide;
                            notificationButton.GetChild(2).GetComponent<SpriteRenderer>().sprite = greySide;
                            notificationButton.GetChild(3).GetComponent<SpriteRenderer>().sprite = greyFill;
                            notificationButton.GetChild(4).gameObject.SetActive(false);
                            notificationButton.GetChild(5).gameObject.SetActive(true);
                            notificationButton.GetChild(0).gameObject.SetActive(false);
                            notificationButton.GetChild(8).gameObject.SetActive(false);
                            notificationButton.GetChild(9).gameObject.SetActive(true);
                            notificationButton.GetChild(10).gameObject.SetActive(true);
                            PlayerPrefs.SetString("notification", "false");
                        }
                        else
                        {
                            notificationButton.GetChild(1).GetComponent<SpriteRenderer>().sprite = blueSide;
                            notificationButton.GetChild(2).GetComponent<SpriteRenderer>().sprite = blueSide;
                            notificationButton.GetChild(3).GetComponent<SpriteRenderer>().sprite = blueFIll;
                            notificationButton.GetChild(4).gameObject.SetActive(true);
                            notificationButton.GetChild(5).gameObject.SetActive(false);
                            notificationButton.GetChild(0).gameObject.SetActive(true);
                            notificationButton.GetChild(8).gameObject.SetActive(true);
                            notificationButton.GetChild(9).gameObject.SetActive(false);
                            notificationButton.GetChild(10).gameObject.SetActive(false);
                            PlayerPrefs.SetString("notification", "true");
                        }
                    }
                    // The shop button in the list and the one in the header lead to the same
                    // handler. The position check is nested inside instead of combined with the
                    // hit test.
                    if (hit.transform == shopButton || hit.transform == shopFromHeader)
                    {

                        if (tempV3up == tempV3down)
                        {

                            if (bool.Parse(PlayerPrefs.GetString("sound", "true")))
                            {
                                pS.PustiZvuk(1);

                            }
                            // On a device, the activity's FlurryAndroid and FirebaseAndroid
                            // methods each get one event-name string. Each call gets a fresh
                            // parameter array.
                            if (!Application.isEditor)
                            {
                                using (AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                                using (AndroidJavaObject activity = unity.GetStatic<AndroidJavaObject>("currentActivity"))
                                {
                                    object[] parameters = new object[1];
                                    parameters[0] = "Flurry_Shop_Button_Settings";
                                    activity.Call("FlurryAndroid", parameters);
                                    parameters = new object[1];
                                    parameters[0] = "Firebase_Shop_Button_Settings";
                                    activity.Call("FirebaseAndroid", parameters);
                                }
                            }
                            // Index 4 marks the shop as shown and index 3 is cleared.
                            // shopFromShopFromSettings records that the shop was opened from this
                            // screen.
                            AlwaysActiveScript.showedScreenOrDialog[4] = true;
                            AlwaysActiveScript.showedScreenOrDialog[3] = false;
                            AlwaysActiveScript.shopFromShopFromSettings = true;
                            shopScreen.gameObject.SetActive(true);
                            settingsScreen.gameObject.SetActive(false);



                        }

                    }
                    // The reset is not done here. Index 8 marks the confirmation dialog as shown,
                    // and the yes and no buttons below close it.
                    if (hit.transform == reseteButton && tempV3up == tempV3down)
                    {
                        if (bool.Parse(PlayerPrefs.GetString("sound", "true")))
                        {
                            pS.PustiZvuk(1);

                        }
                        AlwaysActiveScript.showedScreenOrDialog[8] = true;
                        AlwaysActiveScript.showedScreenOrDialog[3] = false;
                        areYouSureDialog.gameObject.SetActive(true);
                    }
                    // Yes clears progress only after the dialog has been shown, and it reports two
                    // event names to the activity on a device.
                    if (hit.transform == yesButton && tempV3up == tempV3down)
                    {
                        if (!Application.isEditor)
                        {
                            using (AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                            using (AndroidJavaObject activity = unity.GetStatic<AndroidJavaObject>("currentActivity"))
                            {
                                object[] parameters = new object[1];
                                parameters[0] = "Flurry_Reset_Game_Progress";
                                activity.Call("FlurryAndroid", parameters);
                                parameters = new object[1];
                                parameters[0] = "Firebase_Reset_Game_Progress";
                                activity.Call("FirebaseAndroid", parameters);
                            }
                        }
                        // Keys are built from the current language name, which defaults to
                        // "Engleski". For a stored language "X", this zeroes "CPX" and "CLX" and
                        // leaves the values saved under other languages unchanged.
                        PlayerPrefs.SetInt("CP"+ PlayerPrefs.GetString("language", "Engleski"), 0);

                        PlayerPrefs.SetInt("CL" + PlayerPrefs.GetString("language", "Engleski"), 0);
                        // The dialog closes after the reset and settings is shown again, as with
                        // the no button.
                        AlwaysActiveScript.showedScreenOrDialog[3] = true;
                        AlwaysActiveScript.showedScreenOrDialog[8] = false;
                        areYouSureDialog.gameObject.SetActive(false);
                    }
                    // No leaves progress untouched and restores the same flags as yes. This branch
                    // does not check that the button stayed still between press and release.
                    if (hit.transform == noButton)
                    {
                        AlwaysActiveScript.showedScreenOrDialog[3] = true;
                        AlwaysActiveScript.showedScreenOrDialog[8] = false;
                        areYouSureDialog.gameObject.SetActive(false);
                    }
                    // Rating reports two event names, then asks the activity to run RateGame with
                    // no arguments. Both calls are skipped in the editor.
                    if (hit.transform == rateButton && tempV3up == tempV3down)
                    {
                        if (bool.Parse(PlayerPrefs.GetString("sound", "true")))
                        {
                            pS.PustiZvuk(1);

                        }
                        if (!Application.isEditor)
                        {
                            using (AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                            using (AndroidJavaObject activity = unity.GetStatic<AndroidJavaObject>("currentActivity"))
                            {
                                object[] parameters = new object[1];
                                parameters[0] = "Flurry_Rate_Button_Settings";
                                activity.Call("FlurryAndroid", parameters);
                                parameters = new object[1];
                                parameters[0] = "Firebase_Rate_Button_Settigns";
                                activity.Call("FirebaseAndroid", parameters);
                            }
                        }

                        if (!Application.isEditor)
                        {
                            using (AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                            using (AndroidJavaObject activity = unity.GetStatic<AndroidJavaObject>("currentActivity"))
                            {
                                object[] parameters = new object[0];
                                activity.Call("RateGame", parameters);
                            }

                        }
                        // Applies the same hidden-rate layout that OnEnable restores when "RATED"
                        // is set.
                        rateButton.gameObject.SetActive(false);
                        privacyButton.localPosition = new Vector3(0, -3.55f, 0);
                        buttons.GetComponent<BoxCollider>().enabled = false;
                        buttons.GetComponent<SliderClicker2>().enabled = false;
                        buttons.localPosition = new Vector3(0, 0, 0);
                        // "NOS" is written as 4 here. This method does not read it.
                        PlayerPrefs.SetInt("NOS", 4);
                        // Stored through PlayerPrefsX so that OnEnable can read it back with
                        // GetBool on later visits.
                        PlayerPrefsX.SetBool("RATED", true);
                    }
                    // The privacy link opens only on a device. In the editor this button does
                    // nothing.
                    if (hit.transform == privacyButton && tempV3up == tempV3down && !Application.isEditor)
                    {
                        using (AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                        using (AndroidJavaObject activity = unity.GetStatic<AndroidJavaObject>("currentActivity"))
                        {
                            // Passes the privacy policy address as the single argument to the
                            // activity's OpenURL method.
                            object[] parameters = new object[1];
                            parameters[0] = "https://www.game-studio.example/privacy-policy-for-free-apps";
                            activity.Call("OpenURL", parameters);
                        }

                    }
                }
            }
        }
    }
    /// <summary>
    /// Shows the flag at index i. Any index outside the flags array throws an
    /// IndexOutOfRangeException.
    /// </summary>
    public void SetFlag(int i)
    {
        flagHolder.sprite = flags[i];
    }
    /// <summary>
    /// Header elements positioned by PlaceHeaderButtons.
    /// </summary>
    public Transform diamondHolder, arrow;
    /// <summary>
    /// Places the two header elements as mirror images around x = 0, each set in from the edge
    /// given by AlwaysActiveScript.bounds.
    /// </summary>
    void PlaceHeaderButtons()
    {
        // With bounds 5, the diamond holder sits at x = 2.1 and the arrow at x = -2, insets of 2.9
        // and 3 from each side.
        diamondHolder.localPosition = new Vector3(AlwaysActiveScript.bounds - 2.9f, 0, 0);
        arrow.localPosition = new Vector3(-AlwaysActiveScript.bounds + 3f, 0, 0);
    }
}

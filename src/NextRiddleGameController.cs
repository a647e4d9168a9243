/*
 * Fills a promo text from two localized strings and wires two buttons: one opens a store page, the
 * other shows the progress screen and hides this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class NextRiddleGameController : MonoBehaviour
{
    public Button InstallButton, BackButton;
    public Text promoTextForRiddle2;

    public Localization localization;
    private readonly string appName = "[APPNAME]";

    private void Start()
    {
        InstallButton.onClick.AddListener(GoToRiddlesAndAnswarsOnStore);
        BackButton.onClick.AddListener(CloseScreenAndGoToProgressScreen);

        // Text 73 holds the "[APPNAME]" placeholder, which Replace swaps for text 76 at every
        // occurrence.
        string baseStr = localization.GetText2(73);
        string appNameStr = localization.GetText2(76);
        string result = baseStr.Replace(appName, appNameStr);
        promoTextForRiddle2.text = result;
    }

    private void GoToRiddlesAndAnswarsOnStore()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.riddlesandanswers.adivinhaserespostas");
    }

    private void CloseScreenAndGoToProgressScreen()
    {
        ScreenController.instance.ShowProgressScreen();
        this.gameObject.SetActive(false);
    }
}

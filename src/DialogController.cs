/*
 * Shows one dialog at a time from the dialogs array and wires the reset and exit confirmation
 * buttons to their actions.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The canvas front-end's dialogs, by the index their callers use: 2 language, 3 reset, 4 exit.
/// </summary>
public class DialogController : MonoBehaviour
{
    public static DialogController instance;

    public GameObject[] dialogs;

    public Button resetYesButton, resetNoButton;
    public Button exitYesButton, exitNoButton;

    public ProgressScreenController progressScreenController;

    void Awake()
    {
        // Each Awake overwrites instance, so callers reach the last one to wake.
        instance = this;
    }

    void Start()
    {
        resetYesButton.onClick.AddListener(ResetProgress);
        resetNoButton.onClick.AddListener(HideAllDialogBoxes);
        exitYesButton.onClick.AddListener(Application.Quit);
        exitNoButton.onClick.AddListener(HideAllDialogBoxes);
    }

    public void ShowDialog(int i)
    {
        // Hiding first leaves only dialog i visible; an index outside the array throws.
        HideAllDialogBoxes();
        dialogs[i].SetActive(true);
    }

    public void HideAllDialogBoxes()
    {
        for (int i = 0; i < dialogs.Length; i++)
        {
            if (dialogs[i] != null)
            {
                dialogs[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Clears the current language's progress, as SettingsScript's yes button does.
    /// </summary>
    void ResetProgress()
    {
        // Keys join a prefix to the stored language, Engleski when none is stored, so French
        // clears CPFrench and CLFrench.
        PlayerPrefs.SetInt("CP" + PlayerPrefs.GetString("language", "Engleski"), 0);
        PlayerPrefs.SetInt("CL" + PlayerPrefs.GetString("language", "Engleski"), 0);
        progressScreenController.ResetProgressLevels();
        HideAllDialogBoxes();
    }
}

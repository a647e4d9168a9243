/*
 * Builds the language picker's flag buttons once, marks the saved language as selected, and scales
 * the dialog to the screen shape each time the dialog is enabled. A flag click finds the flag's
 * child index by name and uses that index for the flag sprite, the localization, the database load
 * and the saved preferences. It then clears the progress screen's levels and closes every dialog
 * after a half-second delay. The arrays and the container's child order must stay aligned, because
 * the code uses one index for all of them.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LanguageDialogController : MonoBehaviour {

	public SettingsController settingsController;
	/// <summary>
	/// Display labels for the flags, one per language, in the same order as FlagsImages.
	/// </summary>
	private readonly string[] languagesNames = { "English", "Français", "Español", "Русский", "Български", "Hrvatski", "Bahasa Melayu", "Italiano", "Nederlands", "Polskie", "Português", "Srpski", "Türkçe", "Română" };
    
    /// <summary>
    /// Used as the flag object names. ChangeLanguage matches a clicked flag against these names, so
    /// the entries must be unique.
    /// </summary>
    private readonly string[] englishLanguagesNames = { "Engleski", "French", "Spanish", "Russian", "Bulgarian", "Croatian", "Malay", "Italian", "Dutch", "Polish", "Portugese", "Serbian", "Turkish", "Romanian" };
    private readonly int numberOfLanguages = 14;

	public Localization localization;
	public AlwaysActiveScript alwaysActiveScrept;
	
	public Transform FlahContainer;
	public GameObject FlagPrefab;

	public ProgressScreenController progressScreenController;

	public Button closeLanguageDialogButton;

	public GameObject LanguageDialogHolder;

	public Sprite[] FlagsImages;

	/// <summary>
	/// The field is static, so the flags are built at most once across all instances.
	/// </summary>
	private static bool flagsGenerated = false;

	void OnEnable()
	{
		if(!flagsGenerated)
		{
			for (int k = 0; k < numberOfLanguages; k++)
			{
				GameObject flag = 
					Instantiate(FlagPrefab, Vector3.zero, Quaternion.identity);
				flag.name = englishLanguagesNames[k];
                flag.transform.GetChild(0).GetComponent<Image>().sprite = FlagsImages[k];
                flag.transform.GetChild(1).GetComponent<Text>().text = languagesNames[k];

                 if(k == 6)
                 {
                      flag.transform.GetChild(1).localPosition = new Vector3(0.0f, -70.0f, 0.0f);
                 }
				flag.transform.SetParent(FlahContainer);
				flag.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				flag.transform.localPosition = new Vector3(flag.transform.localPosition.x, flag.transform.localPosition.y, 0.0f);
				
				flag.transform.gameObject.AddComponent<Button>();
				flag.transform.gameObject.GetComponent<Button>().transition = Selectable.Transition.None;
				// The flag is declared inside the loop, so each listener holds its own flag and
				// passes that flag's name.
				flag.transform.GetComponent<Button>().onClick.AddListener(() => 
				{ 
					ChangeLanguage(flag.name);
				});
            }

			flagsGenerated = true;
		}

		SetActiveFlag();

	// If the width-to-height ratio is below 0.75, the scale is 1; otherwise it is 1.2. For
	// example, 1080x1920 gives 0.5625 and scale 1, while 1536x2048 gives exactly 0.75 and scale
	// 1.2.
	float screenAspect = (float)Screen.width/(float)Screen.height;
        float scaleX = screenAspect < 0.75f ? 1.0f : 1.2f;
        Debug.Log("screenAspect: " + screenAspect);
        LanguageDialogHolder.transform.localScale = new Vector3(scaleX, scaleX, scaleX);
    }
    
    void SetActiveFlag()
    {
        UnselectAllFlags();

        // Defaults to index 0, the first flag, before any language has been chosen. If the stored
        // index is past the last child, no flag is marked.
        int languageIndex = PlayerPrefs.GetInt("FLAG", 0);
        
        for (int k = 0; k < FlahContainer.transform.childCount; k++)
        {
            if(k == languageIndex)
            {
                FlahContainer.transform.GetChild(k).GetChild(0).GetChild(0).gameObject.SetActive(true);
                break;
            }
        }
    }

	void ChangeLanguage(string language)
	{
		UnselectAllFlags();
		
		for (int k = 0; k < FlahContainer.transform.childCount; k++)
		{
			// The match is by name, and k becomes the language index. If no name matches, nothing
			// is saved, but the levels are still reset and the dialog still closes.
			if(FlahContainer.transform.GetChild(k).name == language)
			{
                FlahContainer.transform.GetChild(k).GetChild(0).GetChild(0).gameObject.SetActive(true);
                settingsController.LanguageImage.sprite = FlagsImages[k];
				localization.ChangeLanguageByIndex(k);
				alwaysActiveScrept.LoadDatabase(k);
				PlayerPrefs.SetString("language", language);
                PlayerPrefs.SetInt("FLAG", k);
				PlayerPrefs.Save();
				Debug.Log(k);
				break;
			}
		}
		
		// Clearing the flag and deleting the levels and dots makes the progress screen rebuild
		// them in the new language.
		progressScreenController.levelsCreated = false;
		progressScreenController.DeleteLevels();
		progressScreenController.DeleteNavigationDots();

		StartCoroutine("CloseDialog");
	}

	void UnselectAllFlags()
	{
		for (int k = 0; k < FlahContainer.transform.childCount; k++)
		{
			FlahContainer.transform.GetChild(k).GetChild(0).GetChild(0).gameObject.SetActive(false);
		}
	}

	// Use this for initialization
	void Start () 
	{
		closeLanguageDialogButton.onClick.AddListener(CloseLanguageDialog);
	}
	
	void CloseLanguageDialog()
	{
		StartCoroutine("CloseDialog");
	}

	/// <summary>
	/// Waits 0.5 seconds before hiding every dialog box.
	/// </summary>
	IEnumerator CloseDialog()
	{
		yield return new WaitForSeconds(0.5f);

		DialogController.instance.HideAllDialogBoxes();
	}
}

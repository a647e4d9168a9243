/*
 * Runs the language-picker screen. On enable it reads the saved index under "FLAG" and marks that
 * flag by activating its first child, hiding the first child of every other flag. A mouse release
 * counts as a tap only when its ray hits the same transform that the press hit. Tapping the back
 * button or any flag plays a sound when the "sound" preference is "true", sets slot 3 and clears
 * slot 5 of AlwaysActiveScript.showedScreenOrDialog, and hides the screen. Choosing a different
 * flag also saves the index and hands it to the settings, localization and database scripts, and
 * to the Android activity outside the editor.
 */
using UnityEngine;

public class LanguageScript : MonoBehaviour {

	public Transform backButton;
	public Transform languageScreen;
	//Checkera na klik
	Transform tempTransform;
	//Zastave
	public Transform[] flags;
	public SettingsScript sS;
	public PlaySounds pS;
	public Transform settingsSreen;
	//Controller for language
	public Localization loc;
    public AlwaysActiveScript alwaysActiveScript;
	void OnEnable()
	{
		// The default of 0 marks the first flag when no index has been saved yet.
		int FLAG= PlayerPrefs.GetInt("FLAG",0);
		for(int i=0;i<flags.Length;i++)
		{
			if(i!=FLAG)
			{
				flags[i].GetChild(0).gameObject.SetActive(false);
			}
			else
			{
				flags[i].GetChild(0).gameObject.SetActive(true);
			}
		}
	}
	void Update ()
	{
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit) && hit.transform != null)
			{
				
				// A press over empty space leaves the transform from the earlier press in place.
				tempTransform = hit.transform;
			}
		}
		if(Input.GetMouseButtonUp(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit) && hit.transform == tempTransform)
			{
				
				if(hit.transform == backButton)
				{
					if(bool.Parse(PlayerPrefs.GetString("sound","true")))
					{
						pS.PustiZvuk(2);
					}
					AlwaysActiveScript.showedScreenOrDialog[3]=true;
					AlwaysActiveScript.showedScreenOrDialog[5]=false;
					languageScreen.gameObject.SetActive(false);
				}
				for(int i=0;i<flags.Length;i++)
				{
					if(hit.transform == flags[i])
					{
						// This check skips all reloading when the flag that is already current is
						// tapped again, but the screen still closes below.
						if(i!=PlayerPrefs.GetInt("FLAG",0))//Ako je pritisnuta nova zastava
						{
							ChangeFlags(i);
							PlayerPrefs.SetInt("FLAG",i);
							loc.ChangeLanguageByIndex(i);
                            alwaysActiveScript.LoadDatabase(i);
							if(!Application.isEditor)
							{
								using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
								{
									using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
									{
										jo.Call("VratiJezikAndroidu",new object[]{i});
									}
								}
							}
						}
						if(bool.Parse(PlayerPrefs.GetString("sound","true")))
						{
							pS.PustiZvuk(1);
						}
						AlwaysActiveScript.showedScreenOrDialog[3]=true;
						AlwaysActiveScript.showedScreenOrDialog[5]=false;
						languageScreen.gameObject.SetActive(false);
					}
				}
			}
		}
	}
	/// <summary>
	/// Marks flag x the same way OnEnable does and passes x to SetFlag. x must be a valid index
	/// into flags.
	/// </summary>
	void ChangeFlags(int x)
	{
		for(int i=0;i<flags.Length;i++)
		{
			if(i!=x)
			{
				flags[i].GetChild(0).gameObject.SetActive(false);
			}
		}
		flags[x].GetChild(0).gameObject.SetActive(true);
		sS.SetFlag(x);
	}
}

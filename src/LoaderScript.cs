/*
 * Shows a loading screen with a background picked at random, fills a bar over `time` seconds, then
 * hides the bar and shows a continue button. Pressing continue goes through
 * CommunicationController. When online, it asks for an interstitial tied to "LoadingScene" with
 * the callback name "LoadNextScene". Otherwise it asks to continue straight to that callback,
 * which loads RiddleMainScene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoaderScript : MonoBehaviour {

public Transform loader;
	public float time;
	public Sprite[] backgroundSprite;
	public SpriteRenderer Background;
	public Localization LocalizationController;
	public Transform LoaderHolder;
	public UnityEngine.UI.Button ContinueButton;

	void Start () {
		// The integer Random.Range excludes its upper bound, so only indices 0 to 3 are used.
		// backgroundSprite needs at least four entries.
		Background.sprite=backgroundSprite[Random.Range(0,4)];
		StartCoroutine (Loader (time));
		ContinueButton.onClick.AddListener (Continue);
	}
	IEnumerator Loader(float seconds)
	{
		// The bar takes 100 steps of seconds/100 each. Its x scale is 0.47 times the step, so the
		// last step reaches 0.47 × 99 = 46.53.
		for (int i = 0; i < 100; i++) {
			yield return new WaitForSeconds (seconds/100f);
			loader.transform.localScale = new Vector3 (0.47f * i, loader.transform.localScale.y, loader.transform.localScale.z);
		}
		LoaderHolder.gameObject.SetActive(false);
		ContinueButton.transform.gameObject.SetActive(true);
	}
	void Continue()
	{
		if(CommunicationController.instance.IsOnline())
		{
			CommunicationController.instance.ShowInterstitialAd("LoadingScene","LoadNextScene");
		}
		else
		{
			CommunicationController.instance.ContinueExecution("LoadNextScene");
		}
	}
	public void LoadNextScene()
	{
		SceneManager.LoadScene("RiddleMainScene");
	}
	public void SetLanguageLoader(string arg)
	{
		// "FL" records that the first-run language has been stored, so later calls only refresh
		// the texts and notify Android. arg must parse as an index below 14.
		if(PlayerPrefs.GetInt("FL",0)==0)
		{
			PlayerPrefs.SetInt("FLAG",int.Parse(arg));
			string[] languages = new string[]{"Engleski","French","Spanish","Russian","Bulgarian","Croatian","Malay","Italian","Dutch", "Polish", "Portugese", "Serbian", "Turkish", "Romanian"};
			Debug.Log("PRVI LOAD SETUJEM "+languages[int.Parse(arg)]);
			PlayerPrefs.SetString("language",languages[int.Parse(arg)]);
			PlayerPrefs.SetInt("FL",1);
		}
		LocalizationController.RefreshLanguage();
		if(!Application.isEditor)
		{
			using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					jo.Call("VratiJezikAndroidu",new object[]{PlayerPrefs.GetInt("FLAG",0)});
				}
			}
		}
	}
}

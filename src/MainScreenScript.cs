/*
 * Drives the main menu. On Start it stops the music when the "music" preference is false, counts
 * launches to show a rate dialog once, and from the second launch onward asks the Android activity
 * for an interstitial and a banner. A release counts as a tap only if its ray hits the transform
 * the press hit. Each button plays a sound when "sound" is "true". Most buttons also send
 * event-name strings to the Android activity outside the editor, then either swap screens while
 * updating AlwaysActiveScript.showedScreenOrDialog, or call gPS or the activity's MoreGames. The
 * banner methods handle string arguments to size and position bannerDevider.
 */
using UnityEngine;
using System.Collections;

public class MainScreenScript : MonoBehaviour {

	public Transform mainScreen;
	public Transform progressScreen;
	public Transform settingsScreen;

    public Transform shopScreen;
	//Branding start
	public Transform rateDialog;
	//Branding end
	//Checkera na klik
	Transform tempTransform;
	//Dugmad glavnog ekrana
	public Transform playButton;
	public Transform achievementsButton;
	public Transform leaderboardsButton;
	public Transform moreGamesButton;
	public Transform settingsButton;
    public Transform shopButton;
	//Counter for starts
	int noOfStarts;
	public PlaySounds pS;
	public GPlaySkripta gPS;
	public Transform bannerDevider;


	//Pingvini i zivotinje
	public Transform mecka;
	public Transform irvas;
	
	// Use this for initialization
	void Start () {
		if(!bool.Parse(PlayerPrefs.GetString("music","true")))
		{
			pS.ZustaviZvuk(0);
		}
		//Branding start
		noOfStarts=PlayerPrefs.GetInt("NOS",0);
		// Launches 1 to 3 raise the stored count from 0 to 3. The fourth launch finds 3, so it
		// shows the rate dialog, moves slot 0 to slot 7, and stores 4.
		if(noOfStarts==3)
		{
			rateDialog.gameObject.SetActive(true);
			AlwaysActiveScript.showedScreenOrDialog[0]=false;
			AlwaysActiveScript.showedScreenOrDialog[7]=true;
			noOfStarts++;
			PlayerPrefs.SetInt("NOS",noOfStarts);
		}
		else if(noOfStarts<3)
		{
			noOfStarts++;
			PlayerPrefs.SetInt("NOS",noOfStarts);
		}
        // FRISTLOAD is 0 on the first launch and is set to 1 there, so the ad calls below start on
        // the second launch.
        if (PlayerPrefs.GetInt("FRISTLOAD", 0) == 1)
        {
            if (!UnityEngine.Application.isEditor)
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        jo.Call("CallInterstitial", new object[] { "adfa" });
                    }
                }
            }
             if (!UnityEngine.Application.isEditor)
            {
                 using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                 {
                     using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                     {
                         jo.Call("PrikaziBaner", new object[] { "entry" });
                     }
                 }
            }
        }
        else
        {
            if (PlayerPrefs.GetInt("FRISTLOAD", 0) < 1)
                PlayerPrefs.SetInt("FRISTLOAD", 1);
        }
		//Branding end
		//Animacija zivotinja
		StartCoroutine(Oci(2));
	}
	IEnumerator Oci(float x)
	{
		yield return new WaitForSeconds(x);
		mecka.gameObject.SetActive(true);
		irvas.gameObject.SetActive(true);
	}
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			// A press over nothing forgets the earlier press target.
			tempTransform = null;
			if(Physics.Raycast(ray, out hit) && hit.transform != null)
			{
				
				tempTransform = hit.transform;
			}
		}
		if(Input.GetMouseButtonUp(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			// Each button is a separate if, so only the branch whose transform was hit acts on a
			// tap.
			if(Physics.Raycast(ray, out hit) && hit.transform == tempTransform)
			{
				if(hit.transform == playButton)
				{
					if(bool.Parse(PlayerPrefs.GetString("sound","true")))
					{
						pS.PustiZvuk(1);
					}
					if(!UnityEngine.Application.isEditor)
					{
						using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
						{
							using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
							{
								jo.Call("FlurryAndroid", new object[]{"Flurry_Play_Button"});
								jo.Call("FirebaseAndroid", new object[]{"Firebase_Play_Button"});
							}
						}
					}
					// The slot for the screen being opened is set and slot 0 is cleared as the
					// main screen hides. The settings and shop branches do the same with slots 3
					// and 4.
					AlwaysActiveScript.showedScreenOrDialog[1]=true;
					AlwaysActiveScript.showedScreenOrDialog[0]=false;
					progressScreen.gameObject.SetActive(true);
					mainScreen.gameObject.SetActive(false);
				}
				if(hit.transform == achievementsButton)
				{
					if(bool.Parse(PlayerPrefs.GetString("sound","true")))
					{
						pS.PustiZvuk(1);
					}
					if(!UnityEngine.Application.isEditor)
					{
						using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
						{
							using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
							{
								jo.Call("FlurryAndroid", new object[]{"Flurry_Achievemnts_Button"});
								jo.Call("FirebaseAndroid", new object[]{"Firebase_Achievements_Button"});
							}
						}
					}
					gPS.PrikaziAchivmente();
 				}
				if(hit.transform == leaderboardsButton)
				{
					if(bool.Parse(PlayerPrefs.GetString("sound","true")))
					{
						pS.PustiZvuk(1);
					}
					if(!UnityEngine.Application.isEditor)
					{
						using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
						{
							using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
							{
								jo.Call("FlurryAndroid", new object[]{"Flurry_Leaderboard_Button"});
								jo.Call("FirebaseAndroid", new object[]{"Firebase_Leaderboard_Button"});
							}
						}
					}
					gPS.ShowLeaderBoard(0);
				}
				if(hit.transform == moreGamesButton)
				{
					if(bool.Parse(PlayerPrefs.GetString("sound","true")))
					{
						pS.PustiZvuk(1);
					}
					if(!UnityEngine.Application.isEditor)
					{
						using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
						{
							using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
							{
								jo.Call("FlurryAndroid", new object[]{"Flurry_More_Games_Button"});
								jo.Call("FirebaseAndroid", new object[]{"Firebase_More_Games_Button"});
							}
						}
					}
					//More games launching
					if(!UnityEngine.Application.isEditor)
					{
						using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
						{
							using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
							{
								jo.Call("MoreGames");
							}
						}
					}
				}
				if(hit.transform == settingsButton)
				{
					if(bool.Parse(PlayerPrefs.GetString("sound","true")))
					{
						pS.PustiZvuk(1);
					}
					AlwaysActiveScript.showedScreenOrDialog[3]=true;
					AlwaysActiveScript.showedScreenOrDialog[0]=false;
					settingsScreen.gameObject.SetActive(true);
					mainScreen.gameObject.SetActive(false);
				}
                if(hit.transform == shopButton)
				{
					if(bool.Parse(PlayerPrefs.GetString("sound","true")))
					{
						pS.PustiZvuk(1);
					}
					if(!UnityEngine.Application.isEditor)
					{
						using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
						{
							using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
							{
								jo.Call("FlurryAndroid", new object[]{"Flurry_Shop_Button_Home_Page"});
								jo.Call("FirebaseAndroid", new object[]{"Firebase_Shop_Button_Page"});
							}
						}
					}
					AlwaysActiveScript.showedScreenOrDialog[4]=true;
					AlwaysActiveScript.showedScreenOrDialog[0]=false;
                    // Records that the shop was opened from the main menu.
                    AlwaysActiveScript.shopFromMainMenu = true;
					shopScreen.gameObject.SetActive(true);
					mainScreen.gameObject.SetActive(false);
				}
			}
		}
	}
	public Bounds OrthographicBounds(Camera camera)
	{
		// Height is twice orthographicSize, and width is the height times the screen aspect.
		// Example: size 5 on a 1080×1920 screen gives a box 10 high and 5.625 wide, centred on the
		// camera.
		float screenAspect = (float)Screen.width / (float)Screen.height;
		
		float cameraHeight = camera.orthographicSize * 2;
		Bounds bounds = new Bounds(camera.transform.position, new Vector3(cameraHeight * screenAspect, cameraHeight, 0));
		return bounds;
	}
	/// <summary>
	/// Outside the editor, calls AndroidBananer on the current Android activity. It does nothing in
	/// the editor.
	/// </summary>
	public void CheckForBananer()
	{
		if(!UnityEngine.Application.isEditor)
		{
			using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					jo.Call("AndroidBananer");
				}
			}
		}
	}
	public void BananerChecked(string arg)
	{
		// Only the exact string "true" shows the divider: it starts with zero y scale and the
		// activity is asked for coordinates. Any other value hides the divider.
		if(arg=="true")
		{
			bannerDevider.gameObject.SetActive(true);
			bannerDevider.localScale=new Vector3(1,0,1);
			if(!UnityEngine.Application.isEditor)
			{
				using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
					{
						jo.Call("getCoordiantes");
					}
				}
			}
		}
		else
		{
			bannerDevider.gameObject.SetActive(false);
		}
	}
	public void CoordinatesFromAndro(string arg)
	{
		// float.Parse uses the current culture. The value is a pixel distance converted to world
		// units by the camera's visible height.
		float x = float.Parse(arg);

		Debug.Log("SCREENSIZE UNITY Widtht: "+Screen.width);
		Debug.Log("SCREENSIZE UNITY Height: "+Screen.height);

		Bounds boundsOrtho2 = OrthographicBounds(Camera.main);
		Debug.Log(2*boundsOrtho2.extents.y);
		// Example: on a 1920-pixel-tall screen with a view 10 units high, x = 192 gives y = 1, so
		// the divider sits at local y -4.
		float y = (x/Screen.height)*(2*boundsOrtho2.extents.y);
		Debug.Log("X: "+y);
		bannerDevider.localPosition=new Vector3(0, -5+y,0);
	}
}

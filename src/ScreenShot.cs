using UnityEngine;
using System;
using System.IO;

public class ScreenShot : MonoBehaviour
{

    public static ScreenShot scrsh;

    /// <summary>
    /// One instance survives scene loads. Later copies destroy themselves.
    /// </summary>
    private void Awake()
    {
        if (scrsh == null)
        {
            DontDestroyOnLoad(gameObject);
            scrsh = this;
        }
        else if (scrsh != this)
        {
            Destroy(gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {
        // The folder sits next to the data folder, in its parent.
        if (!Directory.Exists(Application.dataPath + "/../Screen"))
        {
            Directory.CreateDirectory(Application.dataPath + "/../Screen");
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.S))
        {
            // Supersize 3 saves at three times screen resolution. Names go by the second, so two
            // captures within one second share a name; the time's colons, which Windows refuses in
            // file names, become dashes.
            ScreenCapture.CaptureScreenshot(Application.dataPath + "/../Screen" + "/Screen" + System.DateTime.Now.ToLongTimeString().Replace(":", "-") + ".png", 3);
            Debug.Log(Application.dataPath + "/../Screen" + "/Screen" + System.DateTime.Now.ToLongTimeString().Replace(":", "-") + ".png");
		}
    }
}

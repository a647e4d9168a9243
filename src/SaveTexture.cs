/*
 * Saves a 1000 by 800 region of a render texture as a PNG and then switches its own object off. On
 * each enable it creates the SolvedRiddles folder under Application.persistentDataPath if needed
 * and starts a coroutine. The coroutine waits for the end of a frame, copies rt's pixels, writes
 * riddle.png (replacing any earlier file) and records the path on CommunicationController.instance
 * when one exists. It then unloads unused assets and deactivates the object, so enabling it again
 * captures once more.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SaveTexture : MonoBehaviour
{
    public RenderTexture rt;

    private void OnEnable()
    {
        if (!System.IO.Directory.Exists(Application.persistentDataPath + "/SolvedRiddles"))
        {
            System.IO.Directory.CreateDirectory(Application.persistentDataPath + "/SolvedRiddles");
        }
        // The coroutine is started by its name string, so renaming SaveTextureImage requires
        // changing this string too.
        StartCoroutine("SaveTextureImage");
    }

    IEnumerator SaveTextureImage()
    {
        yield return null;
        // Waiting one frame and then for the end of a frame lets rendering finish before the
        // pixels are read.
        yield return new WaitForEndOfFrame();
        RenderTexture.active = rt;
        Texture2D temphitTex = new Texture2D(1000, 800, TextureFormat.ARGB32, false);
        // ReadPixels reads from RenderTexture.active, so rt must be active here. The region starts
        // at (0, 0) and is 1000 by 800 pixels regardless of rt's size.
        temphitTex.ReadPixels(new Rect(0, 0, 1000, 800), 0, 0);
        temphitTex.Apply();
        RenderTexture.active = null;
        byte[] fileData;
        fileData = temphitTex.EncodeToPNG();
        string path = Application.persistentDataPath + "/SolvedRiddles/riddle.png";
        if (CommunicationController.instance != null)
        {
            // The path is recorded only when a CommunicationController instance exists; the file
            // is written either way.
            CommunicationController.instance.savedImagePath = Application.persistentDataPath + "/SolvedRiddles/riddle.png";
        }
        System.IO.File.WriteAllBytes(path, fileData);
        yield return new WaitForEndOfFrame();
        Resources.UnloadUnusedAssets();
        yield return new WaitForEndOfFrame();
        gameObject.SetActive(false);
    }
}

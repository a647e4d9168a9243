using UnityEngine;

/// <summary>
/// Pays for a rewarded video where it was started from, once the Android side reports it watched.
/// </summary>
public class VideoAdsController : MonoBehaviour
{
    public enum VideoLocationType { VIDEO_SHOP }

    public static VideoAdsController instance;

    public ShopController shopController;

    private VideoLocationType videoLocationType;

    void Awake()
    {
        instance = this;
    }

    public void SetVideoLocationType(VideoLocationType locationType)
    {
        videoLocationType = locationType;
    }

    /// <summary>
    /// Sent by the Android side; only "watched" pays, 100 as ShopScript.RewardVideoWatched does.
    /// </summary>
    public void RewardVideoWatched(string arg)
    {
        if (arg == "watched" && videoLocationType == VideoLocationType.VIDEO_SHOP)
        {
            shopController.StartCoroutine(shopController.AddRweard(100, shopController.watchVideoButton));
        }
    }
}

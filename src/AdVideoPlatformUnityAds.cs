/*
 * Wraps Unity Ads behind AdVideoPlatform. Init stores the callback and initializes the SDK. Each
 * availability check asks for the zone that its show uses: the rewarded zone, or the default
 * one (isReady(null)). A rewarded show reports completion only when the result is Finished, and
 * it passes an empty name with a zero amount.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdVideoPlatformUnityAds : AdVideoPlatform
{

    private bool adsShowing = false;

    #region public override functions

    public override void Init(onRewarderVideoViewed _callb)
    {
        callback = _callb;

        Advertisement.debugLevel = Advertisement.DebugLevel.NONE;
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
    }

    public override bool isRewardedVideoAvailable()
    {
        return Advertisement.isReady("rewardedVideoZone");
    }


    public override bool isAdVideoAvailable()
    {
        return Advertisement.isReady(null);
    }

    public override void showRewardedVideo()
    {
        Advertisement.Show("rewardedVideoZone", new ShowOptions
        {

            resultCallback = result =>
            {                
                // Skipped and Failed results fall through and give no reward.
                if(result == ShowResult.Finished)
                {
                    if (callback != null)
                    {
                        callback(string.Empty, 0);
                    }
                }
                return;
            }
            
        });
        
    }

    public override void showAdVideo()
    {
        // Plain videos pass no options, so their outcome never reaches the callback.
        Advertisement.Show("defaultVideoAndPictureZone", null);
    }

    public override void onApplicationPause(bool pause)
    {

    }

    #endregion
}

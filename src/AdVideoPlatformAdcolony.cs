/*
 * Wraps the AdColony SDK behind AdVideoPlatform. Init configures the SDK with a single zone, hooks
 * its start, finish and reward events, and reads that zone's reward amount. The availability and
 * show calls go straight to the SDK for that same zone. Rewards reach the game only through
 * OnV4VCResult, which forwards the name and amount of a successful result to the stored callback.
 */
using UnityEngine;

public class AdVideoPlatformAdcolony : AdVideoPlatform
{

    public const string ADCOLONY_APP_ID = "YOUR_ADCOLONY_APP_ID";
    public const string ADCOLONY_V4VC_ZONE_ID = "YOUR_ADCOLONY_ZONE_ID";

    static bool is_ad_to_play;
    static int coins_reward = 0;



    #region public override functions

    public override void Init(onRewarderVideoViewed _callb)
    {
        callback = _callb;

        AdColony.Configure("1.0", ADCOLONY_APP_ID, new string[] { ADCOLONY_V4VC_ZONE_ID });
        AdColony.OnVideoStarted = OnVideoStarted;
        AdColony.OnVideoFinished = OnVideoFinished;
        AdColony.OnV4VCResult = OnV4VCResult;
        // A zone amount of 0 is replaced by 50, so coins_reward is never zero once Init has run.
        coins_reward = AdColony.GetV4VCAmount(ADCOLONY_V4VC_ZONE_ID);

        if(coins_reward == 0)
        {
            coins_reward = 50;
        }
        
    }



    public override bool isRewardedVideoAvailable()
    {
        return AdColony.IsV4VCAvailable(ADCOLONY_V4VC_ZONE_ID);
    }


    public override bool isAdVideoAvailable()
    {
        return AdColony.IsVideoAvailable();
    }

    public override void showRewardedVideo()
    {
        AdColony.ShowV4VC(false, ADCOLONY_V4VC_ZONE_ID);

    }

    public override void showAdVideo()
    {
        AdColony.ShowVideoAd(ADCOLONY_V4VC_ZONE_ID);
    }

    public override void onApplicationPause(bool pause)
    {

    }

    #endregion


    #region private functions

    void OnVideoStarted()
    {

        UnityEngine.Debug.Log("Ad playing.");
    }
    void OnVideoFinished(bool ad_shown)
    {
        UnityEngine.Debug.Log("Ad finished.");
    }
    void OnV4VCResult(bool success, string name, int amount)
    {
        // A result with success false is neither logged nor forwarded, so the game hears of no
        // reward.
        if (success)
        {
            UnityEngine.Debug.Log("Awarded " + amount + " " + name);

            if (callback != null)
            {
                callback(name, amount);
            }
        }

    }

    #endregion

}

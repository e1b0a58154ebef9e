/*
 * Sets the contract every ad network wrapper follows: Init stores the reward callback, which the
 * wrapper invokes with a reward name and amount once a rewarded video completes.
 */
using UnityEngine;

public abstract class AdVideoPlatform
{
    public delegate void onRewarderVideoViewed(string name, int amount);
    public onRewarderVideoViewed callback;


    public abstract void Init(onRewarderVideoViewed _callb);
    public abstract bool isRewardedVideoAvailable();
    public abstract bool isAdVideoAvailable();
    public abstract void showRewardedVideo();
    public abstract void showAdVideo();
    public abstract void onApplicationPause(bool pause);
        
}

/*
 * Keeps the call surface for AdMob banners and interstitials but does no ad work. Action methods
 * return without side effects, and queries return false or 0. The only state is the static
 * adMobInitialized flag, which starts false. Where a method checks the flag, both outcomes give
 * the same result, so methods can be called in any order.
 */
using UnityEngine;

public class AdMob : MonoBehaviour
{
			/// <summary>
			/// It is public and static so other code can set it; nothing in this class sets it to
			/// true.
			/// </summary>
			public static bool adMobInitialized=false;

			/// <summary>
			/// Describes where the banner should be placed
			/// </summary>
			public enum BANNER_POSITION {
					kBannerPositionTopCenter,   
					kBannerPositionBottomCenter,  
					kBannerPositionCustom
			};
	
			/// <summary>
			/// specifies the type of adMob ad Banner displayed
			/// </summary>
			/// <remarks> <see href="http://code.google.com/mobile/ads/docs/android/fundamentals/#adsizes"> Google AdMob Guide to Ad Sizes </see></remarks>
			public enum BANNER_TYPE {
				kBannerTypeStandard,             //  320x50   Standard Banner for Phones and Tablets
				kBannerTypeMedium,               //  300x250  IAB Medium Rectangle for Phones and Tablets (AdMob Native Publishing Feb 2014)  
				kBannerTypeSmart,                //  Screen position reflect  BANNER_POSITION enumeration 
				kBannerTypeFullSizeIPAD,         //  468x60   Tablets Only, (World wide Retired as of 9-Jan-2014, Domestic as of 1-Jul-2014)
				kBannerTypeLeaderboardIPAD,      //  728x90   Tablets Only    (AdMob Native Publishing Feb 2014)
				/// <summary>
				/// The other members take the values 0 to 4 in declaration order, while this one is
				/// set apart at -1.
				/// </summary>
				kBannerTypeUnknown = -1
			};



			/// <summary>
			/// Inits the ads.Sets the "MY_BANNER_UNIT_ID" and the Banner type.
			/// </summary>
			public static void initAds(string _bannerID, BANNER_TYPE bannerType){
				// It returns early when the flag is false and otherwise also ends at once, so
				// neither the banner id nor the type is stored.
				if (!adMobInitialized) {
					return;
				}

		}



			/// <summary>
			/// Sets the orientation to portrait mode 
			/// </summary>
			public static void SetOrientationToPortrait(){

			}


			/// <summary>
			/// Prepares an Interstitial.
			/// </summary>
			/// <param name="key">String Key associated to the Interstitial Ad.</param>
			public static void AddInterstitial(string key){

			}

	/// <summary>
	/// Shows the banner ad.
	/// </summary>
	/// <param name="pos">banner position on the screen</param>
	/// <param name="customPos">Custom position value.</param>
			public static void showBannerAd(BANNER_POSITION pos, Vector2 customPos){


				// Neither the position nor the custom offset is applied on either path.
				if (!adMobInitialized) {
					return;
				}

			}



			/// <summary>
			/// Precaches an interstitial.
			/// </summary>
			/// <param name="index">String key associated to the Interstitial.</param>
			public static void precacheInterstitial(string index){
				if (!adMobInitialized) {
					return;
				}

		}


			/// <summary>
			/// Hides the banner.
			/// </summary>
			public static void hideAd(){

		}


			/// <summary>
			/// Disables Ads servings
			/// </summary>
			public static void disableAds(){

		}


			/// <summary>
			/// Determines whether there is a banner ad
			/// </summary>
			/// <returns><c>true</c> if this instance is there banner ad  otherwise, <c>false</c>.</returns>
			public static bool isThereBannerAd() {
				// It returns false whether or not the flag is set.
				if (!adMobInitialized) {
					return false;
				}

				return false;
		}


			/// <summary>
			/// When applicable returns the height of the Universal Banner in Landscape mode
			/// here device displays help to return the shorter Leaderboard, Full Size Banner
			/// or Medium Rectangle banner height in include mode
			/// </summary>
			/// <returns>The banner height.</returns>
			public static float getBannerHeight() {
				// Both branches return 0, so any space sized from this height is zero.
				if (!adMobInitialized) {
					return 0;
				}

				return 0;

		}


			/// <summary>
			/// When applicable returns the width of the Universal Banner in Landscape mode
			/// here device displays help to return the shorter Leaderboard, Full Size Banner
			/// or Medium Rectangle banner width in include mode
			/// </summary>
			/// <returns>The banner width.</returns>
			public static float getBannerWidth() {
			// As with the height, both branches return 0.
			if (!adMobInitialized) {
				return 0;
			}

				return 0;

		}



			/// <summary>
			/// Determines if the Banner is visible or there
			/// </summary>
			/// <returns><c>true</c> if this instance is banner visible; otherwise, <c>false</c>.</returns>
			public static bool isBannerVisible() {
				// Both branches return false.
				if (!adMobInitialized) {
					return false;
				}
				return false;
			}



			/// <summary>
			/// Determines whether an interstitial with the specified key is ready for displaying or there.
			/// </summary>
			/// <returns><c>true</c> if this instance is there interstitial the specified key; otherwise, <c>false</c>.</returns>
			/// <param name="index">String key associated to the interstitial.</param>
			public static bool isThereInterstitial(string index){
				// Both branches return false for any key, since the key is never read.
				if (!adMobInitialized) {
					return false;
				}
			return false;
			}



			/// <summary>
			/// Shows the interstitial.
			/// </summary>
			/// <param name="index">String key associated to the Interstitial Ad.</param>
			public static void showInterstitial(string index){
				// No interstitial is shown, whatever the key or the flag.
				if (!adMobInitialized) {
					return ;
				}

		}



}

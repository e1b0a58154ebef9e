/*
 * Plays a rewarded video under the key RefillBalls. Once it is viewed, the player gets one more
 * game and the current scene is reloaded.
 */
using UnityEngine;

public class VideoHelper {

	public static void RefillVideo(){
		// When no video is available the call does nothing.
		if(AdVideoManager.isAwardedVideoAvailable("RefillBalls")){
		AdVideoManager.ShowAwardedVideo("RefillBalls", delegate(string name, int number) {
                    GlobalData.addGamesLeft(1);
                    Application.LoadLevel(Application.loadedLevelName);                                   
                });
			 
		}
		}

	public static bool IsThereAwardVideo(){
		return  AdVideoManager.isAwardedVideoAvailable("RefillBalls");

		
	}

}

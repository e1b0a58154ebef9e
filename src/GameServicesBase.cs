/*
 * Keeps one persistent MonoBehaviour instance and routes static game-service calls (achievements,
 * scores, leaderboards, sign-in, player name and id) to abstract methods that a subclass
 * implements. The first instance to wake becomes the singleton, and its Start runs the one-time
 * initialization. Only isLoggedGames and signInGames check instance for null; every other wrapper
 * needs an instance to have woken first.
 */
using UnityEngine;

public abstract class GameServicesBase : MonoBehaviour
{

	private static GameServicesBase instance = null;
	public static bool initialized = false;
	public static GameServicesBase GetInstance()
	{
		return instance;
	}

	private void Awake()
	{
		// A second copy, such as one from reloading a scene that contains it, destroys its whole
		// GameObject and leaves the first in place.
		if (instance != null&& instance!= this)
		{
			Destroy(this.gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(this.gameObject);
	}


	public void Start(){
		inicializar ();
	}
	public static void inicializar(){
		if (!initialized) {
			instance.initializeNative();
			initialized = true;
		}
	}
	/// <summary>
	/// Unlike inicializar, this ignores the initialized flag and calls initializeNative on every
	/// call.
	/// </summary>
	public static void initialize(){
		instance.initializeNative ();
	}
	protected abstract void initializeNative();

	public static void setAchievement(string code) {
		instance.setAchievementNative (code);
	}
	protected abstract void setAchievementNative(string code);

	public static void addAchievement(string code,int val) {
		instance.addAchievementNative (code,val);
	}
	protected abstract void addAchievementNative(string code,int val);
	public static void showAchievements() {
		instance.showAchievementsNative ();
	}
	protected abstract void showAchievementsNative();
	public static void sendScore(int val, string board) {
		// Merges with any score saved while signed out: sending 120 with 300 stored sends or
		// stores 300.
		int valor = Mathf.Max (val,PlayerPrefs.GetInt("pendingBestScore",0));
		if (!isLoggedGames()) {
			PlayerPrefs.SetInt("pendingBestScore",valor);
			PlayerPrefs.Save();
		} else {
			instance.sendScoreNative (valor, board);
		}
	}
	protected abstract void sendScoreNative(int val, string board);

	public static void showLeaderBoard(string board) {
		instance.showLeaderBoardNative (board);
	}
	protected abstract void showLeaderBoardNative(string board);
	public static bool isLoggedGames() {
		if (instance != null) {
			return instance.isLoggedNative();
		} else {
			return false;
		}
	}
	protected abstract bool isLoggedNative();
	public static void signInGames() {
		if (instance != null) {
			instance.signInNative ();
				}
	}
	protected abstract void signInNative();
	public static void signOutGames() {
		instance.signOutNative ();
	}
	protected abstract void signOutNative();

	public static string getShowName() {
		return instance.getShowNameNative ();
		
	}
	protected abstract string getShowNameNative();
	public static string getPlayerID() {
		return instance.getPlayerIDNative ();
		
	}
	protected abstract string getPlayerIDNative();
}

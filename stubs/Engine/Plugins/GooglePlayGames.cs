// Stand-in for the Google Play Games plug-in (GooglePlayGames.PlayGamesPlatform). Sign-in is a service that is not
// rebuilt: when the game asks, a local player whose id comes from the device signs in; scores, achievements and the
// boards shown are recorded in the log.
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();
		bool autenticado;

		public static PlayGamesPlatform Activate() { return Instance; }

		// The service answers on a later frame.
		public void Authenticate(Action<bool> callback)
		{
			GameObject g = new GameObject("PlayGamesSignIn");
			Object.DontDestroyOnLoad(g);
			g.AddComponent<Respuesta>().hecho = () => {
				autenticado = true;
				Debug.Log("games: signed in as " + GetUserId());
				if (callback != null) callback(true);
			};
		}
		public bool IsAuthenticated() { return autenticado; }
		public void SignOut() { autenticado = false; }
		public string GetUserId() { return autenticado ? "g" + SystemInfo.deviceUniqueIdentifier : string.Empty; }
		public string GetUserDisplayName() { return autenticado ? SystemInfo.deviceName : string.Empty; }
		public void ReportScore(long score, string board, Action<bool> callback) { Registrar("score " + score + " on " + board, callback); }
		public void ReportProgress(string achievement, double progress, Action<bool> callback) { Registrar("achievement " + achievement + " at " + progress, callback); }
		public void IncrementAchievement(string achievement, int steps, Action<bool> callback) { Registrar("achievement " + achievement + " +" + steps, callback); }
		public void ShowAchievementsUI() { Debug.Log("games: achievements shown"); }
		public void ShowLeaderboardUI(string board) { Debug.Log("games: leaderboard " + board + " shown"); }

		void Registrar(string que, Action<bool> callback)
		{
			Debug.Log("games: " + que + (autenticado ? "" : " refused, not signed in"));
			if (callback != null) callback(autenticado);
		}
	}

	class Respuesta : MonoBehaviour
	{
		public Action hecho;
		void Update() { Destroy(gameObject); hecho(); }
	}
}

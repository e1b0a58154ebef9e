// The first scene's object for purchases, videos, game services and the Android side (kept across scenes).
using UnityEngine;

namespace Host
{
	public static class IapScene
	{
		// Called by the splash scene, and by any scene opened straight from the host that reaches these services.
		public static void AddGameServicesObject()
		{
			if (GameObject.Find("mobileIntegration") != null) return;
			InAppSSAmerica.ProductsList.Clear(); // a fresh game starts with the catalogue empty; Start fills it
			GameObject g = new GameObject("mobileIntegration");
			g.AddComponent<mobileIntegration>();
			g.AddComponent<InAppSSAmerica>();
			g.AddComponent<AdVideoManager>();
			g.AddComponent<GameServicesAmerica>();
		}
	}
}

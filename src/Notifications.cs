using UnityEngine;

// Local notifications of the Android activity: recorded to the log.
public static class Notifications
{
	public static void inicializar(AndroidJavaObject activity)
	{
		Debug.Log("Notifications: inicializar");
	}
}

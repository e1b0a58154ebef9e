using UnityEngine;

// PlayerPrefs whose values are stored encrypted through EncDec; a missing key reads as the default.
public static class PlayerPrefsEncrypted
{
	private const string clave = "PrefsEncriptadas";

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, EncDec.Encrypt(value, clave));
		PlayerPrefs.Save();
	}

	public static string GetString(string key, string defaultValue)
	{
		if (!PlayerPrefs.HasKey(key)) return defaultValue;
		return EncDec.Decrypt(PlayerPrefs.GetString(key), clave);
	}

	public static void SetInt(string key, int value)
	{
		SetString(key, value.ToString());
	}

	public static int GetInt(string key, int defaultValue)
	{
		int v;
		return int.TryParse(GetString(key, null), out v) ? v : defaultValue;
	}
}

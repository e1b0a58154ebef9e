using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// The game's server connection: form POSTs through WWW in a coroutine, answered to a callback.
public class Connection : MonoBehaviour
{
	public delegate void GeneralCallback(string data, bool success);

	// Base URL of the server: env GAME_SERVER_URL, by default a server on this machine (port 8089).
	public static string americaUrl = urlServidor();

	private static string urlServidor()
	{
		string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
		if (string.IsNullOrEmpty(url)) url = "http://127.0.0.1:8089/";
		return url.EndsWith("/") ? url : url + "/";
	}

	public virtual void postUrl(string url, Dictionary<string, string> fields, GeneralCallback callback)
	{
		WWWForm form = new WWWForm();
		foreach (KeyValuePair<string, string> f in fields) form.AddField(f.Key, f.Value);
		StartCoroutine(enviar(url, form, callback));
	}

	public virtual void postUrl(string url, Hashtable fields, Action<object, object> callback)
	{
		WWWForm form = new WWWForm();
		foreach (DictionaryEntry f in fields) form.AddField(f.Key.ToString(), f.Value.ToString());
		StartCoroutine(enviar(url, form, (string data, bool success) => callback(data, success)));
	}

	// Every request carries the player's id; errors are only logged and reported as not successful.
	private IEnumerator enviar(string url, WWWForm form, GeneralCallback callback)
	{
		form.AddField("uid", God.Perfil.uid);
		WWW www = new WWW(url, form);
		yield return www;
		bool ok = string.IsNullOrEmpty(www.error);
		if (!ok) Debug.Log("Connection " + url + ": " + www.error);
		if (callback != null) callback(ok ? www.text : www.error, ok);
	}
}

// Textos traducidos: Resources locale/<idioma> con lineas "clave=texto" (\n para saltos de linea).
// Una clave sin texto se muestra tal cual; {nombre} en el texto se sustituye por un valor.
using System.Collections.Generic;
using UnityEngine;

public static class LocaleManager
{
	private static Dictionary<string, string> textos;

	public static void loadCurrentLocale()
	{
		textos = new Dictionary<string, string>();
		TextAsset t = Resources.Load("locale/en", typeof(TextAsset)) as TextAsset;
		foreach (string linea in t.text.Split('\n')) {
			int i = linea.IndexOf('=');
			if (i > 0) textos[linea.Substring(0, i)] = linea.Substring(i + 1).TrimEnd('\r').Replace("\\n", "\n");
		}
	}

	public static string getLiteral(string key)
	{
		if (textos == null) loadCurrentLocale();
		string s;
		return textos.TryGetValue(key, out s) ? s : key;
	}

	public static string getLiteral(string key, string name, string value)
	{
		return getLiteral(key).Replace("{" + name + "}", value);
	}
}

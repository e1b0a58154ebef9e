// Cartas de poder de la loteria (ids 61 a 70); cuantas tiene el jugador de cada una va en PlayerPrefs.
using System.Collections;
using UnityEngine;

public class Powercard
{
	public int id, val;
	public string name, icon, type;

	public int count()
	{
		return PlayerPrefs.GetInt("powercard_" + id, 0);
	}

	public void inc()
	{
		PlayerPrefs.SetInt("powercard_" + id, count() + 1);
		PlayerPrefs.Save();
	}
}

public static class Powercards
{
	private static string[] tipos = { "extra_max", "average", "overall", "ta", "croquetas", "estrella", "protocolos", "psicologia", "mv25", "legi" };

	public static Hashtable loadPowercards()
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i < tipos.Length; i++)
			h[61 + i] = new Powercard { id = 61 + i, val = 1, type = tipos[i], name = "powercard_" + tipos[i], icon = "powercards/card_" + (i + 1) };
		return h;
	}

	// La baraja: una carta por tipo, con su imagen si el jugador la tiene (vacia si no).
	public static string[] imagenesBaraja(Hashtable cards)
	{
		string[] res = new string[tipos.Length];
		foreach (Powercard c in cards.Values) res[getIndexType(c.type)] = c.count() > 0 ? c.icon : string.Empty;
		return res;
	}

	public static int getIndexType(string type)
	{
		return System.Array.IndexOf(tipos, type);
	}
}

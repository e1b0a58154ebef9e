/*
 * Loads each named Texture2D from Resources once and serves repeat requests from a lazily created
 * static dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

public class CacheTextures
{
	private static Dictionary<string, Texture2D> dictionary = null;  
	public static Texture2D getTexture(string name)
	{
		if (dictionary == null)
		{
			dictionary = new Dictionary<string, Texture2D>();
		}

		Texture2D ret;
		
		if (!dictionary.TryGetValue(name, out ret))
		{
			ret = (Texture2D) Resources.Load(name, typeof(Texture2D));
			// A failed load is cached too, so that name is never retried.
			dictionary.Add(name, ret);
		}

		return ret;

	}
}

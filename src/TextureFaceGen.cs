using System.Collections.Generic;
using UnityEngine;

// Players' pictures for the GUI ("faces/<id>"), kept per player and saved game, since his kit follows his team there.
public class TextureFaceGen
{
	private static Dictionary<string, Texture2D> cache = new Dictionary<string, Texture2D>();

	public static Texture2D getCached( int id_player, int id_saved_game ) {
		Texture2D tex;
		string key = id_player + "_" + id_saved_game;
		if( !cache.TryGetValue( key, out tex ) ) {
			tex = (Texture2D) Resources.Load( "faces/" + id_player, typeof(Texture2D) );
			cache[key] = tex;
		}
		return tex;
	}

	public static void remove( int id_player, int id_saved_game ) {
		cache.Remove( id_player + "_" + id_saved_game );
	}
}

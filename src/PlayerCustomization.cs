using System.Collections.Generic;
using UnityEngine;

// Dresses a player model: the kit texture the kit generator (textgen, a GenEscuts) makes from the team's colours,
// kept per player and saved game, goes on the renderers of the model; boots and gloves colours go on its material.
public class PlayerCustomization
{
	private static Dictionary<string, Texture2D> equipaciones = new Dictionary<string, Texture2D>();

	private GameObject textgen;

	private GameObject jugador;

	public PlayerCustomization( GameObject textgen, GameObject jugador ) {
		this.textgen = textgen;
		this.jugador = jugador;
	}

	public void setPlayerCostume( Player p, Team t, int id_saved_game, bool regenerar ) {
		setPlayerCostume( p, t, 0, 0, id_saved_game, regenerar );
	}

	public void setPlayerCostume( Player p, Team t, int botas, int guants, int id_saved_game, bool regenerar ) {
		if( p == null || jugador == null ) return;
		string key = p.id + "_" + id_saved_game;
		Texture2D kit;
		if( regenerar || !equipaciones.TryGetValue( key, out kit ) ) {
			kit = textgen.GetComponent<GenEscuts>().getTextureColors( t.col_base, t.col_overlay, t.col_dorsal, t.shirt_type );
			equipaciones[key] = kit;
		}
		foreach( Renderer r in jugador.GetComponentsInChildren<Renderer>() ) {
			r.material.mainTexture = kit;
			r.material.SetFloat( "_Botas", botas );
			r.material.SetFloat( "_Guants", guants );
		}
	}

	public static void removeTexturePlayer( Player p, int id_saved_game ) {
		equipaciones.Remove( p.id + "_" + id_saved_game );
		TextureFaceGen.remove( p.id, id_saved_game );
	}
}

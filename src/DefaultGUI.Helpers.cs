using UnityEngine;

// DefaultGUI helpers: coin-count formatting, layout coordinates, and the shorter overloads of popupBalonesRich and GUIObject.
public partial class DefaultGUI
{
	// Coin counts with a comma before every third digit, as GlobalData.formatCurrency without "$".
	public static string formatNumber( string num ) {
		return GlobalData.formatCurrency( num ).Substring( 1 );
	}

	// Layout coordinates of a 1280x720 screen turned into the 960-wide design units the GUI objects take.
	public static float GUIX( float x ) {
		return x * finalw / 1280;
	}

	public static float GUIY( float y ) {
		return y * finalh / 720;
	}

	public virtual DefaultGUI.GUIPopupIAP popupBalonesRich( float quant, string text, int object_id, string type, string image ) {
		return popupBalonesRich( quant, text, object_id, type, image, string.Empty, false );
	}

	public virtual DefaultGUI.GUIPopupIAP popupBalonesRich( float quant, string text, int object_id, string type, string image, string extra_title ) {
		return popupBalonesRich( quant, text, object_id, type, image, extra_title, false );
	}

	public partial class GUIObject
	{
		public GUIObject( string tname, TextAnchor anchor, float offsetx, float offsety ) : this( tname, anchor, offsetx, offsety, null ) {
		}

		public GUIObject( string tname, TextAnchor anchor, float offsetx, float offsety, GUIStyle style, bool audio ) : this( tname, anchor, offsetx, offsety, style ) {
			has_audio = audio;
		}
	}
}

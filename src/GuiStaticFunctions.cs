// Etiquetas IMGUI con tamano de letra relativo a la pantalla (pensado para 640 de alto), sombra opcional, y la barra de energia.
using UnityEngine;

public static class GuiStaticFunctions
{
	public static Color default_color = Color.white;
	public static TextAnchor default_anchor = TextAnchor.MiddleCenter;
	public static GUIStyle style_18 = getStyle(18), style_24 = getStyle(24), style_30 = getStyle(30), style_36 = getStyle(36), style_40 = getStyle(40), style_70 = getStyle(70);

	public static GUIStyle getStyle(int size)
	{
		GUIStyle s = new GUIStyle();
		s.fontSize = (int)(size * Screen.height / 640f);
		s.wordWrap = true;
		return s;
	}

	public static void showLabel(float x, float y, float w, float h, int size, string text)
	{
		showLabel(x, y, w, h, size, text, false, getStyle(size));
	}

	public static void showLabel(float x, float y, float w, float h, int size, string text, bool sombra, GUIStyle style)
	{
		style.alignment = default_anchor;
		if (sombra) {
			style.normal.textColor = Color.black;
			GUI.Label(new Rect(x + 2, y + 2, w, h), text, style);
		}
		style.normal.textColor = default_color;
		GUI.Label(new Rect(x, y, w, h), text, style);
	}

	// energia de 0 a 99: fondo negro y la parte llena de verde a rojo.
	public static void showEnergyBar(float x, float y, float w, float h, float energia)
	{
		float e = Mathf.Clamp01(energia / 99f);
		Color c = GUI.color;
		GUI.color = Color.black;
		GUI.DrawTexture(new Rect(x, y, w, h), Texture2D.whiteTexture);
		GUI.color = Color.Lerp(Color.red, Color.green, e);
		GUI.DrawTexture(new Rect(x + 1, y + 1, (w - 2) * e, h - 2), Texture2D.whiteTexture);
		GUI.color = c;
	}
}

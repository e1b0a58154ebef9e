/*
 * Tints three named child parts from hex color strings and puts one entry of textures onto the
 * main colors part. It then renders this object's camera and reads the image back as a 256 by 256
 * Texture2D, which getTextureColors returns and setColors writes to a PNG file. The parts are
 * found by name, so those children must exist.
 */
using UnityEngine;

public class GenEscuts : MonoBehaviour {

	public Texture[] textures;

	// Use this for initialization
	void Start() {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// Turns an RRGGBB hex string into three ints from 0 to 255. Null becomes 0000cc, and short
	/// strings are left-padded with zeros, so ff gives 0000ff and then 0, 0, 255.
	/// </summary>
	int[] convertColors(string c)
	{
		if (c == null)
			c = "0000cc";
		int tope = 6 - c.Length;
		for (int i = 0; i < tope; i++)
			c = "0" + c;
		int[] colors = new int[3];
		colors[0] = System.Int32.Parse(c.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
		colors[1] = System.Int32.Parse(c.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
		colors[2] = System.Int32.Parse(c.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
		return colors;
	}

	public void setColors(string col_fons, string col_over, string col_aro, int type, string path)
	{
		setPartColor(col_fons, "02_pla_fons");
		setPartColor(col_over, "03_pla_colors_principals");
		setPartColor(col_aro, "01_pla_aro");
		setPartTexture(type);
		saveTexture(path);
	}

	public Texture2D getTextureColors(string col_fons, string col_over, string col_aro, int type)
	{
		setPartColor(col_fons, "02_pla_fons");
		setPartColor(col_over, "03_pla_colors_principals");
		setPartColor(col_aro, "01_pla_aro");
		setPartTexture(type);
		return getTexture2D();
	}

	/// <summary>
	/// type indexes textures directly, so an index past the array's end throws.
	/// </summary>
	void setPartTexture(int type)
	{
		Transform obj = this.transform.Find("03_pla_colors_principals").transform;
		obj.renderer.material.SetTexture("_MainTex", textures[type]);
	}

	
	public void setPartColor(string col, string partname)
	{
		int[] colors = convertColors(col);
		Transform obj = this.transform.Find(partname).transform;
		obj.renderer.material.SetColor("_Color", new Color(colors[0] / 255f, colors[1] / 255f, colors[2] / 255f, 1));
	}

	public Texture2D getTexture2D()
	{
		this.gameObject.SetActive(true);
		Texture2D tex = new Texture2D(256, 256);
		Color a = RenderSettings.ambientLight;
		RenderSettings.ambientLight = Color.white;
		this.camera.Render();
		RenderTexture prev = RenderTexture.active;
		// ReadPixels copies from the active render target, so the camera's target texture is made
		// active first. The previous target and the ambient light are restored afterwards.
		RenderTexture.active = camera.targetTexture;

		// pega la imagen de la textura
		tex.ReadPixels(new Rect(0, 0, camera.targetTexture.width, camera.targetTexture.height), 0, 0);
		tex.Apply();
		this.gameObject.SetActive(false);
		RenderTexture.active = prev;
		RenderSettings.ambientLight = a;
		return tex;
	}

	public void saveTexture(string path)
	{
		Texture2D tex = getTexture2D();
		byte[] bytes = tex.EncodeToPNG();
		System.IO.File.WriteAllBytes(path, bytes);
		// The texture is only needed for encoding, so it is destroyed here, whereas
		// getTextureColors hands its texture to the caller.
		Destroy(tex);
	}
}

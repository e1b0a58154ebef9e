using UnityEngine;
using UnityEngine.UI;

// One row of the event ranking: position, name, level badge and score.
public class BoxEventRank : MonoBehaviour
{
	public Text pos;

	public Text nombre;

	public Image nivel;

	public Text puntos;

	public virtual void setData(int posicion, string name, int lev, int score)
	{
		pos.text = Utils.formatNumber(posicion);
		nombre.text = name;
		puntos.text = Utils.formatNumber(score);
		Texture2D texture = Resources.Load("logros/icon_" + lev) as Texture2D;
		nivel.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0), 128f);
	}
}

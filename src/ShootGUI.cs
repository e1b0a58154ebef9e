using UnityEngine;
using System.Runtime.InteropServices;

public class ShootGUI : MonoBehaviour {

	[DllImport ("StrikerLogic")]
	private static extern float getCutProportion();

	[DllImport ("StrikerLogic")]
	private static extern float getCutProportionFloor();
	
	/// <summary>
	/// Start overwrites these with pixel bounds for the marker's rise.
	/// </summary>
	public static float MAXY = 0.004f, MINY = -0.004f, HALFY = 0.001f;

	private UnityEngine.Camera cam;
	
	private Texture forceBar;
	private Texture forceBarMarker;

	private Rect forceBar_rect;
	private Rect forceBarMarker_rect;

	private Vector3 auxV3;
	private float y_offset;

	private float speedMarker;
	private float speedFirstHalfMarker;

	private bool enabled;

	// Use this for initialization
	void Start () {
		cam = GameObject.Find ("Main Camera").camera;
		
		forceBar = (Texture)Resources.Load ("strikerGui/bar_height_01");
		forceBarMarker = (Texture)Resources.Load("strikerGui/bar_height_01_marker");

		float _factor = Screen.width * 0.014f;

		forceBar_rect = new Rect (0, 0, _factor, _factor * forceBar.height / forceBar.width);
		forceBarMarker_rect = new Rect (0, 0, _factor, _factor * forceBarMarker.height / forceBarMarker.width);

		MINY = forceBarMarker_rect.height * 0.8f;
		MAXY = forceBar_rect.height + forceBarMarker_rect.height * 0.2f;
		// HALFY sits 62.5% of the way from MINY to MAXY; for example, MINY 10 and MAXY 90 give
		// HALFY 60.
		HALFY = (MAXY - MINY) * 0.625f + MINY;

		enabled = false;
	}
	
	public void isShooting(bool shoot, Vector3 enterPosition, float dir){

		if(shoot == false)
		{
			enabled = false;
			return;
		}

		float _cutProportion = getCutProportion();

		if(_cutProportion < 0)
		{
			enabled = false;
			return;
		}
		
		// The bar is already placed for this shot, so the marker keeps its progress.
		if(enabled)
			return;

		auxV3 = cam.WorldToScreenPoint (enterPosition);
		auxV3.x += dir * -3 * forceBar_rect.width;

		forceBar_rect.x = auxV3.x;
		// GUI y grows downward, so the screen y is flipped and the bar's bottom sits at the ball.
		forceBar_rect.y = Screen.height - auxV3.y - forceBar_rect.height;

		forceBarMarker_rect.x = forceBar_rect.x;
		forceBarMarker_rect.y = forceBar_rect.y;

		float diff = HALFY - MINY;
		float _cutProportionFloor = getCutProportionFloor();

		speedFirstHalfMarker = diff / _cutProportionFloor;

		//Se detrae la parte del intervalo correspondiente al tiempo
		//previo a que se inicie la animacion.
		_cutProportion -= _cutProportionFloor;

		diff = MAXY - HALFY;
		speedMarker = diff / _cutProportion;
		
		// Halving both speeds makes each stretch last twice its proportion value, in seconds.
		speedFirstHalfMarker *= 0.5f;
		speedMarker *= 0.5f;

		y_offset = MINY;

		enabled = true;
	}
	
	void OnGUI ()
	{
		if(enabled == false)
			return;
		
		if (y_offset < HALFY)
			y_offset += Time.deltaTime * speedFirstHalfMarker;
		else
			y_offset += Time.deltaTime * speedMarker;
		
		if (y_offset > MAXY)
			y_offset = MAXY;
		
		// The marker rises from the bar's bottom by y_offset.
		forceBarMarker_rect.y = forceBar_rect.yMax - y_offset;
		
		GUI.DrawTexture (forceBar_rect, forceBar);
		GUI.DrawTexture (forceBarMarker_rect, forceBarMarker);
	}

}

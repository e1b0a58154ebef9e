/*
 * Turns device tilt into a two-axis input for the native logic and draws it as a pointer over a
 * ball image. Update sends zero while GlobalData.forceBall is below 15. After that, the first
 * reading since forceBall was 0 (or the first ever) becomes the offset. Later readings are
 * rotated, offset, clamped, scaled to -1..1 and smoothed before setAccelerometer gets them. OnGUI
 * draws the pointer from the last accelDir, moving it half the ball's size per unit.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class accelerometerController : MonoBehaviour
{

	[DllImport ("StrikerLogic")]
	private static extern void setAccelerometer(float x, float y);

	private Texture2D ball;
	private Rect ballRect;
	private GUIStyle ballStyle;

	private Texture2D pointer;
	private Rect pointerRect;
	private GUIStyle pointerStyle;
	
	private Vector2 accelDirOffset;
	private Vector2 accelDir;

	/// <summary>
	/// This is set again whenever forceBall is 0, so the next tilt reading becomes the new zero.
	/// </summary>
	private bool setOffset = true;

	private Vector2 accelDirLast;

	void Start ()
	{
		ballRect = new Rect (Screen.width - Screen.width * 0.1f - 4.0f * Screen.height * 0.01f - Screen.width * 0.1f * 199.0f / 136.0f, 
		                     Screen.height * 0.01f + Screen.width * 0.1f * 189.0f / 136.0f - Screen.width * 0.1f, 
		                     Screen.width * 0.1f, 
		                     Screen.width * 0.1f);
		ball = (Texture2D)Resources.Load ("strikerGui/strikerHUD/proporcions", typeof(Texture2D));
		ballStyle = new GUIStyle();
		ballStyle.normal.background = ball;
		
		pointerRect = new Rect(ballRect.xMin, ballRect.yMin, Screen.width * 0.05f, Screen.width * 0.05f);
		pointer = (Texture2D)Resources.Load ("strikerGui/strikerHUD/pointer", typeof(Texture2D));
		pointerStyle = new GUIStyle();
		pointerStyle.normal.background = pointer;

		accelDir = new Vector2();
		accelDirOffset = new Vector2 ();

		accelDirLast = new Vector2 (0, 0);
	}

	//gira las coordenadas del movil 90 grados hacia la izquierda, por si el hdp esta horizontal
	//eje X es protrait
	//eje Y es azimut
	private Vector2 normalizeAccel(Vector2 orig)
	{
		// Only Input.acceleration is read, and orig's incoming value is ignored.
		orig.x = -Input.acceleration.y;
		orig.y = -Input.acceleration.x;

		return orig;
	}

	private Vector2 normalizeAccelOffset(Vector2 orig)
	{
		orig = normalizeAccel (orig);
		// Only y is corrected by the offset, so x stays absolute.
		orig.y = orig.y - accelDirOffset.y;

		if(orig.y < -0.5f){
			orig.y = -0.5f;
		}
		if(orig.y > 0.5f){
			orig.y = 0.5f;
		}
		if(orig.x < -0.5f){
			orig.x = -0.5f;
		}
		if(orig.x > 0.5f){
			orig.x = 0.5f;
		}

		// After clamping to ±0.5, doubling maps each axis to -1..1.
		orig.x = orig.x * 2;
		orig.y = orig.y * 2;

		// A change under 0.1 keeps the previous value, so small shakes don't move the pointer; for
		// example, last 0.4 and new 0.46 stays 0.4.
		if(Mathf.Abs(orig.x - accelDirLast.x) < 0.1f)
		{
			orig.x = accelDirLast.x;
		}

		if(Mathf.Abs(orig.y - accelDirLast.y) < 0.1f)
		{
			orig.y = accelDirLast.y;
		}

		accelDirLast.x = orig.x;
		accelDirLast.y = orig.y;

		return orig;
	}

	void OnGUI ()
	{
		if (GlobalData.forceBall < 15)
			return;

		GUI.Label (ballRect, string.Empty, ballStyle);
		pointerRect.x = ballRect.x + ballRect.width * 0.5f - pointerRect.width * 0.5f - accelDir.x * ballRect.width * 0.5f;
		pointerRect.y = ballRect.y + ballRect.height * 0.5f - pointerRect.height * 0.5f + accelDir.y * ballRect.height * 0.5f;
		GUI.Label (pointerRect, string.Empty, pointerStyle);
	}


	void Update ()
	{
		if (GlobalData.forceBall == 0) {
			setAccelerometer(0, 0);
			setOffset = true;
			return;
		}

		if (GlobalData.forceBall < 15) {
			setAccelerometer(0, 0);
			return;
		}

		if (setOffset) {
			accelDirOffset = normalizeAccel (accelDirOffset);
			setOffset = false;
		}
		accelDir = normalizeAccelOffset (accelDir);
		setAccelerometer (1 * accelDir.x, -1 * accelDir.y);
	}
}

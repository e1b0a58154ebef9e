/*
 * The on-screen stick of the match, on the object "Joystick". Its touch zone is the square Globals draws the
 * joystick border in (lower left, same size rule). A touch that begins inside the zone drives position, -1..1 on
 * each axis with y up, until it lifts; then the stick goes back to the centre. Disable centres it and ignores
 * touches until Enable.
 */
using UnityEngine;

public class Joystick : MonoBehaviour
{
	public Vector2 position = Vector2.zero;
	public Rect touchZone;
	private Boundary guiBoundary = new Boundary();
	private Vector2 guiCenter;
	private int lastFingerId = -1;
	private bool activo = true;

	void Start()
	{
		mobileIntegration.DisplayMetricsAndroid();
		float size = Mathf.Clamp(mobileIntegration.XDPI, Screen.width * 0.16f, Screen.width * 0.24f);
		touchZone = new Rect(size * 0.25f, size * 0.25f, size, size);
		guiCenter = touchZone.center;
		guiBoundary.min = new Vector2(touchZone.xMin, touchZone.yMin);
		guiBoundary.max = new Vector2(touchZone.xMax, touchZone.yMax);
	}

	public void Enable()
	{
		activo = true;
	}

	public void Disable()
	{
		activo = false;
		ResetJoystick();
	}

	private void ResetJoystick()
	{
		position = Vector2.zero;
		lastFingerId = -1;
	}

	void Update()
	{
		if (!activo)
		{
			return;
		}
		bool held = false;
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			if (lastFingerId == -1 && touch.phase == TouchPhase.Began && touchZone.Contains(touch.position))
			{
				lastFingerId = touch.fingerId;
			}
			if (touch.fingerId != lastFingerId || touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				continue;
			}
			held = true;
			float x = Mathf.Clamp(touch.position.x, guiBoundary.min.x, guiBoundary.max.x);
			float y = Mathf.Clamp(touch.position.y, guiBoundary.min.y, guiBoundary.max.y);
			position = new Vector2((x - guiCenter.x) / (touchZone.width * 0.5f), (y - guiCenter.y) / (touchZone.height * 0.5f));
		}
		if (!held)
		{
			ResetJoystick();
		}
	}
}

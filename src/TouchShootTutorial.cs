/*
 * Shows a hand cursor swiping from a start point to an end point on screen as a shot tutorial.
 * startTutorialAnimation converts world points to screen points and has iTween tween a Vector3 on
 * the stored GameObject, calling myUpdateFunction to move the cursor. When the tween completes,
 * myCompleteFunction sets state 1, which pins the cursor at the end point, and starts the same
 * tween again after a one-second delay. That tween's start callback resets state to 0, so the
 * swipe repeats until stopTutorialAnimation. All state is static, so only one tutorial runs at a
 * time, and Start must have stored gobj before it begins.
 */
using UnityEngine;
using System.Collections;


public class TouchShootTutorial : MonoBehaviour
{
	private static Vector3 start_point;
	private static Vector3 current_point;
	private static Vector3 end_point;

	private static Texture handcursor_tx;
	private static Rect handcursor_rect;	
	private static GameObject gobj;

	private static bool active;
	private static int state;//con state = 0, la flecha esta situada en start_point y con state = 1, en end_point

	void Start ()
	{
		// startTutorialAnimation is static and needs this object to host the tween and receive its
		// callbacks.
		gobj = gameObject;	
	}

	void Update ()
	{
	
	}

	public static void startTutorialAnimation(Vector3 start, Vector3 end)
	{
		//cargar mano solo cuando sea necesario
		if(handcursor_tx == null)
		{
			handcursor_tx = (Texture)Resources.Load ("strikerGui/flecha4");
			// The cursor is 8% of the screen width wide, with its height kept to the texture's
			// aspect ratio.
			handcursor_rect = new Rect(0f, 0f, Screen.width * 0.08f, Screen.width * 0.08f * handcursor_tx.height / handcursor_tx.width);
		}

		UnityEngine.Camera main_cam = UnityEngine.Camera.main;
		start_point = main_cam.WorldToScreenPoint(start);
		end_point = main_cam.WorldToScreenPoint(end);
		current_point = new Vector3(start_point.x, start_point.y, start_point.z);

		Hashtable args = new Hashtable();
		args.Add("name", "cursor_tutorial");
		args.Add("from", start_point);
		args.Add("to", end_point);
		args.Add("time", 2);
		args.Add("onupdate", "myUpdateFunction");
		args.Add("oncomplete", "myCompleteFunction");
		args.Add("easetype", iTween.EaseType.easeInCubic);

		iTween.ValueTo( gobj, args );

		state = 0;
		active = true;
	}

	public static void stopTutorialAnimation()
	{
		// Called with no arguments, iTween.Stop() stops every tween in the scene, not only this
		// one.
		iTween.Stop();//IMPORTANTE, si no se hace esto, entonces se obtiene un error por consola al destruirse el componente
		active = false;
	}

	//IMPORTANTE, cuando el componente se destruye!!!
	void OnDestroy ()
	{
		stopTutorialAnimation ();
	}

	public void myUpdateFunction(Vector3 pos)
	{	//al inicio del movimiento, el punto al que apunta la flecha es el origen,
		//y la fecha tiene la imagen del dedo justo encima
		handcursor_rect.x = pos.x - handcursor_rect.width / 2f;
		// Flips y and centres the cursor on pos.
		handcursor_rect.y = Screen.height - pos.y - handcursor_rect.height / 2f;
	}

	public void myStartFunction()
	{
		state = 0;	
	}

	public void myCompleteFunction()
	{
		state = 1;
		handcursor_rect.x = start_point.x - handcursor_rect.width / 2f;
		handcursor_rect.y = Screen.height - start_point.y - handcursor_rect.height / 2f;
		Hashtable args = new Hashtable();
		args.Add("name", "cursor_tutorial");
		args.Add("from", start_point);
		args.Add("to", end_point);
		args.Add("time", 2);
		args.Add("delay", 1);
		args.Add("onstart", "myStartFunction");
		args.Add("onupdate", "myUpdateFunction");
		args.Add("oncomplete", "myCompleteFunction");
		args.Add("easetype", iTween.EaseType.easeInCubic);

		iTween.ValueTo( gobj, args );
	}

	void OnGUI ()
	{
		// While the game is paused, the cursor is not drawn.
		if (active && !GlobalData.pauseState) {

			if (state == 1) {
				handcursor_rect.x = end_point.x - handcursor_rect.width / 2f;
				handcursor_rect.y = Screen.height - end_point.y - handcursor_rect.height / 2f;
			}

			GUI.DrawTexture (handcursor_rect, handcursor_tx);
		}
	}
}

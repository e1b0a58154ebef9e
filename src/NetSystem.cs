/*
 * Ripples the two goal nets when native logic reports the ball touching one. Each frame Update
 * counts down a timer per net and asks getNetTouchPos to fill data with a hit position and a
 * magnitude. It then maps the returned type to one of three plane vectors and passes the hit both
 * to setShoot, which writes the ripple parameters into that net's material, and to Replay so the
 * hit can be shown again. Materials and timers are static, so setShoot and stop act on whichever
 * nets the last Start found.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class NetSystem : MonoBehaviour
{
	private static Material porteria0;
	private static Material porteria1;

	//variable queytiene informacion de todo el codigo nativo de bola

	[DllImport ("StrikerLogic")]
	private static extern int getNetTouchPos(float[] data);
	//fin codigo nativo
	
	private static float timer0;
	private static float timer1;
	
	//estructura de datos necesaria para la comunicacion nativa
	private float[] data;//posicion + parametro extra
	private Vector4 center;
	/// <summary>
	/// Indexed by the collision type once it is folded into 0..2.
	/// </summary>
	private Vector4[] planes = new Vector4[3]{new Vector4(1,0,1,1), new Vector4(1,1,0,1), new Vector4(0,1,1,1)};
	//fin estructura de datos necesaria

	
	
	// Use this for initialization
	void Start ()
	{
		GameObject porteria_1 = GameObject.Find ("porteria_01");
		GameObject porteria_2 = GameObject.Find ("porteria_02");
		if (porteria_1!=null){
			Transform porteria0Transform = porteria_1.transform.Find ("porteria_xarxa_01");
			if(porteria0Transform != null) {
				porteria0 = porteria0Transform.renderer.material;
			}
		}
		if(porteria_2!=null){
			Transform porteria1Transform = porteria_2.transform.Find ("porteria_xarxa_01");
			if(porteria1Transform != null) {
				porteria1 = porteria1Transform.renderer.material;
			}
		}

		//inicializacion de data, contiene 4 datos
		data=new float[4];
		//fin inicializacion de data
		
		center = new Vector4 ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		timer0 -= Time.deltaTime;
		timer1 -= Time.deltaTime;
		if (timer0 < 0) {
			timer0=0;
			if (porteria0 != null) porteria0.SetFloat("use",0);
		}
		if (timer1 < 0) {
			timer1=0;
			if (porteria1 != null) porteria1.SetFloat("use",0);
		}
		// The shader's time runs from 0 at a hit up to 7 when the timer has run out. A net no Start
		// has found is skipped, and the touches are still polled.
		if (porteria0 != null) porteria0.SetFloat ("time", 7 - timer0);
		if (porteria1 != null) porteria1.SetFloat ("time", 7 - timer1);
		
		//Pregunta la colision
		int typeCollisionNet = getNetTouchPos (data);
		//-1 significa que no ha habido colision
		if (typeCollisionNet == -1) {
			return;
		}

		bool local = true;
		int planeIndex = typeCollisionNet;

		// Types from 4 up belong to the other net: 5 becomes 1 with local false, and anything
		// still above 2 is clamped to 2.
		if(planeIndex>3){
			planeIndex-=4;
			local=false;
		}
		if(planeIndex>2) planeIndex=2;

		Vector4 plane = planes[planeIndex];

		center.x = data [0];
		center.y = data [1];
		center.z = data [2];

		center.w = 1.0f;
		
		setShoot (local, center, plane, data [3]);

		//logica para el replay
		Replay.setColisionNet(local, center, plane, data [3]);
	}

	public static void stop(){
		if (porteria0 == null) {
			return;
		}
		porteria0.SetFloat("use",0);
		if (porteria1 != null) porteria1.SetFloat("use",0);
	}

	public static void setShoot (bool local, Vector4 center, Vector4 plane, float magnitude)
	{
		if ((local ? porteria1 : porteria0) == null) {
			return;
		}
		float timerN = 7;
		// A local hit ripples porteria1 and any other hit ripples porteria0; the timer restarts at
		// 7, so Update turns the ripple off seven seconds later.
		if(local){
			timer1=timerN;
			porteria1.SetVector("center",center);
			porteria1.SetFloat("use",1);
			porteria1.SetVector("planeDimensions",plane);
			porteria1.SetFloat("atenuation",magnitude);
			porteria1.SetFloat("time", 7 - timer1);
			porteria1.SetFloat("frequency",3.0f);
		}else{
			timer0=timerN;
			porteria0.SetVector("center",center);
			porteria0.SetFloat("use",1);
			porteria0.SetVector("planeDimensions",plane);
			porteria0.SetFloat("atenuation",magnitude);
			porteria0.SetFloat("time", 7 - timer0);
			porteria0.SetFloat("frequency",3.0f);
		}
	}
	
	
}

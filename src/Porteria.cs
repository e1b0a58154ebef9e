/*
 * Switches a cloth's simulation on and off from the ball's visits to this trigger. When the ball
 * enters, the cloth is enabled and the ball's sphere collider grows to radius 16; after it leaves,
 * a six-second timer runs, then the cloth is disabled and the radius set to 6.1. Start begins in
 * that same leaving state, so the cloth also simulates for the first six seconds.
 */
using UnityEngine;
using System;
[Serializable]
public class Porteria :  MonoBehaviour  {

	public GameObject clothObj;
	InteractiveCloth interactive;

	bool saliendo;
	float saliendo_time;

	SphereCollider ballc;

	bool balon_dentro;

	#region implemented abstract members
	
	public void Start(){
		interactive = clothObj.GetComponent<InteractiveCloth> ();
		interactive.enabled = false;
		saliendo = true;
		saliendo_time = Time.time;
		balon_dentro = false;
		interactive.enabled = true;
	}
	
	public void Update(){
		if (saliendo) {

			if (Time.time - saliendo_time > 6) {
				saliendo = false;
				interactive.enabled = false;
				// ballc is still null if the ball has never touched the trigger, hence the check.
				if (ballc)
					ballc.radius = 6.1f;
			}

		}else if (balon_dentro) {

		}

	}

	public void OnTriggerEnter(Collider other) {
		if (other.name == "ball") {
			// The cast expects the object named ball to carry a SphereCollider.
			ballc = (SphereCollider)other;
			ballc.radius = 16;
			interactive.enabled = true;
			balon_dentro = true;
		}
	}
	
	public void OnTriggerExit(Collider other) {		
		if (other.name == "ball") {
			ballc = (SphereCollider)other;
			saliendo = true;
			saliendo_time = Time.time;
			balon_dentro = false;
		}
	}
	


	
	public void Main(){}
	#endregion


}

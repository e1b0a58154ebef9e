/*
 * Moves a ball toward a fixed spot. It travels along negative z at 200 units a second until z
 * drops below 145, is then held at z 145, and is lowered at 40 units a second until y reaches 6.
 * Leaving any trigger freezes it.
 */
using UnityEngine;
using System;

[Serializable]
public class testball  : MonoBehaviour {

	private bool exitada;
	private bool cayendo;

	#region implemented abstract members
	
	public void Start(){
		// The force is applied once at start, on top of the position changes Update makes
		// directly.
		rigidbody.AddForce(0,0,-10000);
	}


	public void Update(){
		if (exitada) return;
		if (cayendo)
		{
			if (transform.position.y>6)
				transform.position = new Vector3(transform.position.x,transform.position.y-40*Time.deltaTime,transform.position.z);
			else
				transform.position = new Vector3(transform.position.x,6,transform.position.z);
		}else transform.position = new Vector3(transform.position.x,transform.position.y,(transform.position.z)-(200*Time.deltaTime));

		if (transform.position.z<145)
		{
			cayendo = true;
			transform.position = new Vector3(transform.position.x,transform.position.y,145);
		}

	}

	public void OnTriggerExit(Collider other) {
		exitada = true;
		Debug.Log("ball exit");
	}
	public void Main(){}
	#endregion

}

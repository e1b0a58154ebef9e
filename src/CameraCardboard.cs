/*
 * Each frame, puts the camera at height 20 directly above the object named arrow1 and eases its
 * rotation toward facing opposite the arrow's forward.
 */
using UnityEngine;

public class CameraCardboard : MonoBehaviour {
	
	public float damping = 10.0F;
	private Transform arrow;
	private float eulerX;
	private float eulerY;
	private bool resetCamera = false;
	
	
	void Start () {
		arrow = GameObject.Find("arrow1").transform;
	}

	void LateUpdate () {
		transform.position = new Vector3(arrow.position.x,20,arrow.position.z);
		Quaternion rotation = Quaternion.LookRotation(-arrow.forward);
		// The blend fraction is deltaTime times damping, so at 10 and 0.02 s the camera covers 20%
		// of the remaining turn per frame.
		transform.rotation = Quaternion.Lerp (transform.rotation, rotation, Time.deltaTime * damping);
	
	}
}

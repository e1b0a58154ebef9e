/*
 * Shows a trail object that follows the pointer while the mouse button is held. One instance is
 * created hidden in `Start`; a press reveals it and matches its rotation to the camera, and a
 * release hides it again.
 */
using System;
using UnityEngine;

public class FingerTrail : MonoBehaviour
{
	public GameObject trailObject;

	private GameObject internalObject;

	private Transform trailTransform;

	private Vector3 auxPosition;

	private bool clic;

	private void Start()
	{
		this.clic = false;
		this.internalObject = (GameObject)UnityEngine.Object.Instantiate(this.trailObject, base.camera.transform.position, base.camera.transform.localRotation);
		this.trailTransform = this.internalObject.transform;
		this.trailTransform.renderer.enabled = false;
	}

	private void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			this.trailTransform.renderer.enabled = true;
			this.trailTransform.rotation = base.camera.transform.rotation;
			this.clic = true;
		}
		else if (Input.GetMouseButtonUp(0))
		{
			this.trailTransform.renderer.enabled = false;
			this.clic = false;
		}
		if (this.clic)
		{
			this.auxPosition = Input.mousePosition;
			// The depth handed to `ScreenToWorldPoint` is ten times the camera's forward z, so it
			// equals 10 units only when the camera looks straight along +z.
			this.auxPosition.z = base.camera.transform.forward.z * 10f;
			this.auxPosition = base.camera.ScreenToWorldPoint(this.auxPosition);
			this.trailTransform.position = this.auxPosition;
		}
	}
}

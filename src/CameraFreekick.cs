/*
 * Runs a separate free-kick camera that takes over from the main camera, sits behind the ball on
 * the line away from the chosen goal, and turns one press-and-release into a shot vector passed to
 * the native library. `state` moves from 0 (waiting for a press) to 1 (press accepted) to 2
 * (released). One second after release, or ten seconds after enabling, the main camera is
 * restored. Every enabled frame sends side and goal-direction signs through `setInputsFK` and then
 * calls `updateStateFK`.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

public class CameraFreekick : MonoBehaviour
{
	[DllImport("StrikerLogic")]
	private static extern void setInputsFreeKick(float x, float y, float z);

	[DllImport("StrikerLogic")]
	private static extern int getHalfValue();

	[DllImport("StrikerLogic")]
	private static extern void updateStateFK();

	[DllImport("StrikerLogic")]
	private static extern void setInputsFK(float x, float y, bool push, bool push2);

	public float distanceFromBall = 140f;

	public float heightFromGoal = 40f;

	public float heightCamera = 65f;

	private const int forceMax = 280;

	private const int forceMin = 86;

	private const float maxAngle = 0.7853982f;

	private Vector3 initPoint = Vector3.zero;

	private Vector3 endPoint = Vector3.zero;

	private int state;

	private bool enabled;

	private Vector3 aux;

	private float initTime;

	private float endTime;

	private float maxTime;

	private RaycastHit hit;

	private Ray pointRay;

	private GameObject completeBall;

	private GameObject mainCamera;

	private float timeEnabled;

	private bool tutorial_first_time = true;

	private void Start()
	{
		this.completeBall = GameObject.Find("CompleteBall");
		this.mainCamera = GameObject.Find("Main Camera");
		this.tutorial_first_time = true;
		this.disableCameraFreeKick();
	}

	public void enableCameraFreeKick()
	{
		if (this.enabled)
		{
			return;
		}
		this.timeEnabled = Time.realtimeSinceStartup;
		this.mainCamera.camera.enabled = false;
		this.enabled = true;
		// A half value of 1 targets the goal at z = +707; any other value targets z = -707.
		if (CameraFreekick.getHalfValue() == 1)
		{
			GlobalData.destinationGoal = new Vector3(0f, 0f, 707f);
		}
		else
		{
			GlobalData.destinationGoal = new Vector3(0f, 0f, -707f);
		}
		// Places the camera `distanceFromBall` beyond the ball, on the side away from the goal.
		// For example, with the ball at (0,0,600) and the goal at (0,0,707): (0,0,-107) normalizes
		// to (0,0,-1), times 140 plus the ball gives (0,0,460), and y is then set to 65.
		this.aux = this.completeBall.transform.position - GlobalData.destinationGoal;
		this.aux = this.aux.normalized;
		this.aux = this.aux * this.distanceFromBall + this.completeBall.transform.position;
		this.aux.y = this.heightCamera;
		base.transform.position = this.aux;
		this.aux = this.completeBall.transform.position;
		this.aux.y = this.heightFromGoal;
		// Aiming is skipped only when the look target is exactly the world origin.
		if (this.aux != Vector3.zero)
		{
			base.transform.LookAt(this.aux);
		}
		base.camera.enabled = true;
		// The tutorial target is 50 units above the goal centre. The flag is cleared on the first
		// press in state 0, even if that press is then rejected.
		if (this.tutorial_first_time)
		{
			this.aux.x = GlobalData.destinationGoal.x;
			this.aux.y = GlobalData.destinationGoal.y + 50f;
			this.aux.z = GlobalData.destinationGoal.z;
			TouchShootTutorial.startTutorialAnimation(this.completeBall.transform.position, this.aux);
		}
	}

	private void Update()
	{
		if (!this.enabled)
		{
			return;
		}
		// The ten-second real-time limit closes the camera whatever `state` is.
		if (this.timeEnabled + 10f < Time.realtimeSinceStartup)
		{
			this.disableCameraFreeKick();
		}
		// `aux` is reused here as scratch. y is -1 or +1 by the ball's x side, and x is the sign
		// of the goal's z. This overwrites whatever `aux` held before.
		if (this.completeBall.transform.position.x < 0f)
		{
			this.aux.y = 1f;
		}
		else
		{
			this.aux.y = -1f;
		}
		if (GlobalData.destinationGoal.z < 0f)
		{
			this.aux.x = -1f;
		}
		else
		{
			this.aux.x = 1f;
		}
		CameraFreekick.setInputsFK(this.aux.x, this.aux.y, false, false);
		if (Input.GetMouseButtonDown(0) && this.state == 0)
		{
			TouchShootTutorial.stopTutorialAnimation();
			this.tutorial_first_time = false;
			this.state = 1;
			this.initPoint = Input.mousePosition;
			// A press is rejected unless its x lies between 30% and 70% of the screen width.
			if (this.initPoint.x > Screen.width * 0.8f && this.initPoint.y > Screen.height * 0.8f || this.initPoint.x > Screen.width * 0.7f || this.initPoint.x < Screen.width * 0.3f)
			{
				this.state = 0;
				return;
			}
			this.initTime = Time.realtimeSinceStartup;
			// Mouse y counts up from the bottom, so only presses in the lower half keep `state` at
			// 1.
			if (!(this.initPoint.y < Screen.height * 0.5f))
			{
				this.state = 0;
			}
		}
		if (Input.GetMouseButtonUp(0) && this.state == 1)
		{
			// After `setVectorAndForce`, `aux` holds the shot vector that is sent on the next
			// line.
			this.state = 2;
			this.endPoint = Input.mousePosition;
			this.endTime = Time.realtimeSinceStartup;
			this.setVectorAndForce();
			this.maxTime = Time.realtimeSinceStartup + 1f;
			CameraFreekick.setInputsFreeKick(this.aux.x, this.aux.y, this.aux.z);
		}
		if (this.state == 2 && this.maxTime < Time.realtimeSinceStartup)
		{
			this.disableCameraFreeKick();
		}
		CameraFreekick.updateStateFK();
	}

	/// <summary>
	/// Also called from `Start`, so the component begins with its own camera off and the main
	/// camera on.
	/// </summary>
	private void disableCameraFreeKick()
	{
		this.state = 0;
		this.enabled = false;
		base.camera.enabled = false;
		this.mainCamera.camera.enabled = true;
	}

	public bool isDisabled()
	{
		return !this.enabled;
	}

	/// <summary>
	/// Aims from the ball toward the world point under the cursor, raycasting up to 1000 units. On
	/// a miss it uses a point 1000 units along the camera's forward axis. Clamping y to zero keeps
	/// the shot from pointing downward.
	/// </summary>
	private Vector3 getCorrectedVector(Vector3 result)
	{
		this.pointRay = base.camera.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast(this.pointRay, out this.hit, 1000f))
		{
			result = this.hit.point;
		}
		else
		{
			result = base.transform.position + base.transform.forward * 1000f;
		}
		result -= this.completeBall.transform.position;
		if (result.y < 0f)
		{
			result.y = 0f;
		}
		return result;
	}

	private void setVectorAndForce()
	{
		// Force is 280 divided by the larger of (hold time + 0.5) and 1, with a floor of 86. Holds
		// of 0.5 s or less give 280, a 2 s hold gives 112, and a 3.5 s hold gives 70, which is
		// raised to 86.
		float force = this.max(forceMax / this.max(this.endTime - this.initTime + 0.5f, 1f), forceMin);
		Vector3 result = Vector3.zero;
		result = this.getCorrectedVector(result);
		result.Normalize();
		this.aux = result * force;
	}

	private float max(float a, float b)
	{
		if (a > b)
		{
			return a;
		}
		return b;
	}

	private float min(float a, float b)
	{
		if (a < b)
		{
			return a;
		}
		return b;
	}
}

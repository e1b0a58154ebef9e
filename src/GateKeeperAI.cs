/*
 * Moves the goalkeeper through a penalty. While `penaltyShoot` is false, it snaps back to its
 * start position facing -z and shows the arrow on keeper-controlled turns. Once a kick starts,
 * `updatePosition` picks one move: the player's `keeperDecision` when the keeper is controlled, or
 * `getCorrectJump` otherwise. A dive then slides x for 0.55 s, while `blocketTime` holds the
 * chosen move. After that the keeper chases the ball inside x −80..80, z 612..690, or plays the
 * goal or miss action from `GlobalData`.
 */
using System;
using UnityEngine;

public class GateKeeperAI : MonoBehaviour
{
	public const float speedStopped = 0f;

	public const float speedLateralSave = 70f;

	public const float speedRunning = 60f;

	public AnimationController animation;

	public float speed;

	private float timeStart;

	private float blocketTime;

	private float timeAtSpeed;

	public GameObject ball;

	private Vector3 initialPos;

	private float xDest;

	private float zDest;

	public GameObject arrow;

	private bool firstSelect;

	private int current_ronda;

	private Vector3 auxiliar = Vector3.zero;

	private Vector3 dir = Vector3.zero;

	private void setAction(int id)
	{
		this.animation.setStateKeeper(id);
	}

	private void setDestination(float x, float z)
	{
		// The destination is clamped to the goal area. For example, a ball at x = 120, z = 650
		// gives a destination of (80, 650). `dir` is the flat xz heading used by the running step.
		this.xDest = x;
		if (this.xDest < -80f)
		{
			this.xDest = -80f;
		}
		if (this.xDest > 80f)
		{
			this.xDest = 80f;
		}
		this.zDest = z;
		if (this.zDest < 612f)
		{
			this.zDest = 612f;
		}
		if (this.zDest > 690f)
		{
			this.zDest = 690f;
		}
		base.transform.LookAt(new Vector3(this.xDest, base.transform.position.y, this.zDest));
		this.dir.x = this.xDest - base.transform.position.x;
		this.dir.z = this.zDest - base.transform.position.z;
		this.dir.Normalize();
	}

	private void updatePosition()
	{
		// On controlled turns, the keeper does nothing until the player's swipe has set a
		// decision.
		if (GlobalData.keeperDecision == -1 && GlobalData.keeperControlled)
		{
			return;
		}
		if (GlobalData.keeperControlled && !this.firstSelect)
		{
			this.setAction(0);
			this.selectDecision(GlobalData.keeperDecision);
			this.firstSelect = true;
			return;
		}
		if (this.blocketTime < Time.realtimeSinceStartup && !this.firstSelect && !GlobalData.keeperControlled)
		{
			this.blocketTime = 0f;
			this.setAction(0);
			this.selectDecision(-1);
			this.firstSelect = true;
			return;
		}
		// While a dive's `timeAtSpeed` is running, only x moves, at `speed` (±70).
		if (this.timeAtSpeed > Time.realtimeSinceStartup && this.timeAtSpeed != 0f)
		{
			this.auxiliar = base.transform.position;
			this.auxiliar.x += this.speed * Time.deltaTime;
			base.transform.position = this.auxiliar;
			return;
		}
		if (this.blocketTime < Time.realtimeSinceStartup)
		{
			if (GlobalData.penaltyGoal)
			{
				this.setAction(12);
				return;
			}
			if (GlobalData.penaltyOut)
			{
				this.setAction(11);
				return;
			}
			// A ball past z = 690, the far edge of the keeper's range, stops the chase.
			if (this.ball.transform.position.z > 690f)
			{
				this.setAction(0);
				this.speed = speedStopped;
			}
			else if (this.getDistance(this.xDest, this.zDest) > 5f)
			{
				this.speed = speedRunning;
				this.setAction(2);
				this.setDestination(this.ball.transform.position.x, this.ball.transform.position.z);
			}
			else
			{
				this.speed = speedStopped;
				this.setAction(0);
			}
			this.auxiliar = base.transform.position;
			this.auxiliar.x += this.dir.x * this.speed * Time.deltaTime;
			this.auxiliar.z += this.dir.z * this.speed * Time.deltaTime;
			base.transform.position = this.auxiliar;
		}
	}

	private float getDistance()
	{
		return (this.ball.transform.position - base.transform.position).magnitude;
	}

	private float getDistance(float x, float z)
	{
		this.auxiliar = Vector3.zero;
		this.auxiliar.x = x;
		this.auxiliar.z = z;
		return (this.auxiliar - base.transform.position).magnitude;
	}

	private int getCorrectJump()
	{
		float keeperZ = base.transform.position.z;
		// Projects the ball's flat path to the keeper's z. For example, with the ball at x 0, z
		// 600, force (30, _, 150) and the keeper at (0, 680): slope 0.2, intercept −120, crossing
		// x = 16, offset 16 > 10, so the result is 6. Forward force near zero gives 4.
		float forceZ = GlobalData.penaltyForce.z;
		if (Mathf.Abs(forceZ) < 0.01f)
		{
			return 4;
		}
		float slope = GlobalData.penaltyForce.x / forceZ;
		float intercept = this.ball.transform.position.x - slope * this.ball.transform.position.z;
		float crossX = slope * keeperZ + intercept;
		float offset = crossX - base.transform.position.x;
		if (offset < -10f)
		{
			return 5;
		}
		if (offset > 10f)
		{
			return 6;
		}
		// A shot crossing within ±10 that is close and low makes the keeper run at the ball (0);
		// otherwise the result is 4.
		if (this.getDistance() < 60f && GlobalData.penaltyForce.y < 30f)
		{
			return 0;
		}
		return 4;
	}

	private void selectDecision(int result)
	{
		if (result == -1)
		{
			result = this.getCorrectJump();
		}
		if (result == 0)
		{
			// Running at the ball locks further decisions for 0.5 s, with no dive slide.
			this.blocketTime = Time.realtimeSinceStartup + 0.5f;
			this.setDestination(this.ball.transform.position.x, this.ball.transform.position.z);
			this.setAction(2);
			this.speed = speedRunning;
			this.timeAtSpeed = 0f;
			return;
		}
		if (result == 5)
		{
			this.setAction(result);
			this.speed = -speedLateralSave;
			this.blocketTime = Time.realtimeSinceStartup + 1.14f;
			this.timeAtSpeed = Time.realtimeSinceStartup + 0.55f;
		}
		else if (result == 6)
		{
			this.setAction(result);
			this.speed = speedLateralSave;
			this.blocketTime = Time.realtimeSinceStartup + 1.14f;
			this.timeAtSpeed = Time.realtimeSinceStartup + 0.55f;
		}
		else
		{
			this.setAction(result);
			this.speed = speedStopped;
			this.blocketTime = Time.realtimeSinceStartup + 1f;
			this.timeAtSpeed = 0f;
		}
	}

	private void Start()
	{
		this.initialPos = base.transform.position;
		this.current_ronda = 0;
	}

	private void Update()
	{
		if (GlobalData.keeperControlled && !GlobalData.penaltyShoot)
		{
			this.arrow.transform.renderer.enabled = true;
		}
		else
		{
			this.arrow.transform.renderer.enabled = false;
		}
		if (!GlobalData.penaltyShoot)
		{
			this.blocketTime = 0f;
			this.speed = speedStopped;
			this.setAction(0);
			this.firstSelect = false;
			base.transform.position = this.initialPos;
			base.transform.LookAt(new Vector3(this.initialPos.x, base.transform.position.y, this.initialPos.z - 10f));
			// This is re-armed every frame before the kick, so movement starts at least 0.05 s
			// after `penaltyShoot` turns true.
			this.timeStart = Time.realtimeSinceStartup + 0.05f;
			// The tutorial plays only on this component's first keeper-controlled wait.
			if (this.current_ronda == 0 && GlobalData.keeperControlled)
			{
				TouchShootTutorial.startTutorialAnimation(base.transform.position, GameObject.Find("tutorial_goal_" + UnityEngine.Random.Range(1, 3)).transform.position);
				this.current_ronda++;
			}
		}
		else
		{
			if (GlobalData.penaltyShoot && this.timeStart == 0f)
			{
				this.timeStart = Time.realtimeSinceStartup + 0.1f;
			}
			if (GlobalData.penaltyShoot && this.timeStart < Time.realtimeSinceStartup)
			{
				this.updatePosition();
			}
		}
	}
}

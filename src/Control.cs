/*
 * Runs a penalty shoot-out in which turns alternate between the player shooting (`teamTorn` 0) and
 * the player keeping goal against a random AI kick (`teamTorn` 1). Results are exchanged through
 * `GlobalData`: this code writes `penaltyForce`, `penaltyShoot` and `keeperDecision`, and reads
 * `penaltyGoal` and `penaltyOut` to learn when a kick has finished. `state` -1 waits for the
 * finger to lift, 0 waits for a press on the hit area, 1 tracks the swipe, and 2 means the kick is
 * underway. `reset` flips the turn and checks for a winner. Once a winner exists, a win or lose
 * banner shows and the match ends 1.2 s later.
 */
using System;
using UnityEngine;

public class Control : MonoBehaviour
{
	private const int forceMax = 240;

	private const int forceMin = 86;

	private const float maxAngle = 0.7853982f;

	public GameObject goal;

	public GameObject ball;

	public Texture2D you_win;

	public Texture2D you_lose;

	private int state = -1;

	private Vector3 initPoint = Vector3.zero;

	private Vector3 endPoint = Vector3.zero;

	private int count;

	private float initTime;

	private float endTime;

	private int teamTorn;

	private UnityEngine.Camera cam;

	private float timerEnd;

	private float maxTime;

	private float startTime;

	private bool ai_shoot;

	private float goalTime;

	private PlayerCustomization auxCustome;

	public GameObject portero;

	public GameObject textgen;

	private bool initialized;

	private int current_ronda;

	private void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			GlobalData.pauseState = true;
		}
	}

	private void Start()
	{
		MyUnitySingleton.pauseMusic();
		GlobalData.pauseState = false;
		this.cam = UnityEngine.Camera.main;
		Tracker.trackPageView(Application.loadedLevelName);
		Banners.showAd();
		Application.targetFrameRate = 30;
		GlobalData.resetPenaltyStats();
		this.timerEnd = 0f;
		this.auxCustome = new PlayerCustomization(this.textgen, this.portero);
		// `Random.Range` with integers excludes its upper bound, so this picks `tutorial_goal_1`
		// or `tutorial_goal_2`.
		TouchShootTutorial.startTutorialAnimation(GameObject.Find("CompleteBall").transform.position, GameObject.Find("tutorial_goal_" + UnityEngine.Random.Range(1, 3)).transform.position);
	}

	private void keeperChangeTexture(int t)
	{
		if (t == 1)
		{
			// The competition id is passed only while `GlobalData.state` is `STORE`; otherwise 0
			// is passed.
			this.auxCustome.setPlayerCostume(GlobalData.team1.goalkeeper, GlobalData.team1, GlobalData.team1.goalkeeper.botas_color, GlobalData.team1.goalkeeper.guants_color, (GlobalData.state != GameState.STORE) ? 0 : GlobalData.currentcompetition.id, false);
		}
		else
		{
			this.auxCustome.setPlayerCostume(GlobalData.team2.goalkeeper, GlobalData.team2, GlobalData.team2.goalkeeper.botas_color, GlobalData.team2.goalkeeper.guants_color, (GlobalData.state != GameState.STORE) ? 0 : GlobalData.currentcompetition.id, false);
		}
	}

	private void Update()
	{
		// The first frame dresses the keeper in `team2`'s kit, matching turn 0, where the player
		// shoots.
		if (!this.initialized)
		{
			this.keeperChangeTexture(0);
			this.initialized = true;
		}
		Banners.autoHideAd(15f);
		// A `timerEnd` of 0 means no end is pending. Once set, every frame returns early until it
		// passes, and then the match ends.
		if (this.timerEnd != 0f && this.timerEnd < Time.realtimeSinceStartup)
		{
			MyUnitySingleton.playMusic();
			GlobalData.EndMatch();
			return;
		}
		if (this.timerEnd > Time.realtimeSinceStartup)
		{
			return;
		}
		// `reset` sets `goalTime` back to 0, so the banner stays hidden until the next goal. The
		// `goalTime == 0` test below makes the animation start only once per kick.
		if (this.goalTime < Time.realtimeSinceStartup)
		{
			this.goal.transform.renderer.enabled = false;
		}
		if (GlobalData.penaltyGoal && this.goalTime == 0f)
		{
			this.goalTime = Time.realtimeSinceStartup + 1.2f;
			this.goal.transform.renderer.enabled = true;
			this.goal.animation.Stop();
			this.goal.animation.Play();
		}
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
		{
			GlobalData.pauseState = !GlobalData.pauseState;
		}
		if (GlobalData.pauseState)
		{
			return;
		}
		// Waiting for the button to be up stops the tap that closed the previous kick from
		// starting the next one.
		if (this.state == -1)
		{
			if (!Input.GetMouseButton(0))
			{
				this.state = 0;
			}
		}
		else if (this.state == 0)
		{
			if (Input.GetMouseButtonDown(0))
			{
				// Hit areas use GUI coordinates (y down), hence `Screen.height - y`. The shooter's
				// area is a square 0.24 screen widths wide, centred on the ball. The keeper's area
				// is as wide but 0.48 widths tall, rising from the keeper's screen point.
				Rect rect;
				if (this.teamTorn == 0)
				{
					Vector3 ballOnScreen = this.cam.WorldToScreenPoint(this.ball.transform.position);
					float radius = Screen.width * 0.12f;
					rect = new Rect(ballOnScreen.x - radius, Screen.height - ballOnScreen.y - radius, radius * 2f, radius * 2f);
				}
				else
				{
					Vector3 keeperOnScreen = this.cam.WorldToScreenPoint(this.portero.transform.position);
					float radius = Screen.width * 0.12f;
					rect = new Rect(keeperOnScreen.x - radius, Screen.height - keeperOnScreen.y - 4f * radius, radius * 2f, radius * 4f);
				}
				this.initPoint = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
				if (rect.Contains(this.initPoint))
				{
					TouchShootTutorial.stopTutorialAnimation();
					this.state = 1;
					// Converts back to mouse coordinates (y up) so the point matches `endPoint`
					// taken on release.
					this.initPoint.y = Screen.height - this.initPoint.y;
					this.initTime = Time.realtimeSinceStartup;
				}
			}
		}
		else if (this.state == 1 && Input.GetMouseButtonUp(0))
		{
			this.state = 2;
			this.endPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			this.endTime = Time.realtimeSinceStartup;
			if (this.teamTorn == 0)
			{
				this.setVectorAndForce();
			}
			else
			{
				// On keeper turns, the swipe picks the dive, and then the AI kick is generated if
				// it has not been already.
				this.setVectorForceAndKeeperDir();
				this.setVectorAndForceAI();
			}
			GlobalData.penaltyShoot = true;
			this.maxTime = Time.realtimeSinceStartup + 5f;
		}
		if (this.ai_shoot || this.state == 2)
		{
			// A kick ends once its result is known, either after the five-second window or on a
			// new tap.
			if (this.maxTime < Time.realtimeSinceStartup && (GlobalData.penaltyOut || GlobalData.penaltyGoal))
			{
				this.reset();
			}
			if (Input.GetMouseButtonDown(0) && (GlobalData.penaltyOut || GlobalData.penaltyGoal))
			{
				this.reset();
			}
		}
		// On keeper turns, the AI shoots by itself two seconds after `reset`. The `ai_shoot` flag
		// limits this to once per kick.
		if (this.teamTorn != 0 && this.startTime < Time.realtimeSinceStartup)
		{
			this.setVectorAndForceAI();
		}
	}

	private void reset()
	{
		// The finished kick is recorded for the team that took it, before the turn flips.
		GlobalData.updatePenaltyStatus(this.teamTorn);
		GlobalData.penaltyForce = Vector3.zero;
		GlobalData.penaltyShoot = false;
		this.state = -1;
		GlobalData.penaltyGoal = false;
		GlobalData.penaltyOut = false;
		this.teamTorn = (this.teamTorn + 1) % 2;
		GlobalData.keeperControlled = (this.teamTorn == 1);
		GlobalData.keeperDecision = -1;
		this.keeperChangeTexture(this.teamTorn);
		this.goalTime = 0f;
		// -1 means no winner yet. 0 is the player (the win texture), and anything else shows the
		// lose texture. `penalty_winner` is stored one-based.
		int winner = GlobalData.checkPenaltyResult();
		if (winner != -1)
		{
			GlobalData.penalty_winner = winner + 1;
			this.timerEnd = Time.realtimeSinceStartup + 1.2f;
			this.goal.transform.renderer.enabled = true;
			if (winner == 0)
			{
				this.goal.transform.renderer.material.mainTexture = this.you_win;
			}
			else
			{
				this.goal.transform.renderer.material.mainTexture = this.you_lose;
			}
			this.goal.animation.Stop();
			this.goal.animation.Play();
		}
		this.startTime = Time.realtimeSinceStartup + 2f;
		this.ai_shoot = false;
		this.current_ronda++;
	}

	private void setVectorForceAndKeeperDir()
	{
		// A horizontal swipe beyond 20 px picks 5 (toward negative x) or 6 (toward positive x).
		// Otherwise an upward swipe over 20 px picks 4, and anything shorter leaves 0. These are
		// the codes `GateKeeperAI.selectDecision` reads.
		float swipeX = this.endPoint.x - this.initPoint.x;
		GlobalData.keeperDecision = 0;
		if (swipeX < -20f)
		{
			GlobalData.keeperDecision = 5;
		}
		else if (swipeX > 20f)
		{
			GlobalData.keeperDecision = 6;
		}
		else if (this.endPoint.y - this.initPoint.y > 20f)
		{
			GlobalData.keeperDecision = 4;
		}
	}

	private void setVectorAndForceAI()
	{
		if (this.ai_shoot)
		{
			return;
		}
		GlobalData.penaltyShoot = true;
		// Gives whole degrees from 0 to 44; anything under 0.098 rad (0–5 degrees) is flattened.
		// For example, a random value of 0.7 gives 70 % 45 = 25°, so y = tan 25° ≈ 0.466 before
		// normalizing.
		float angle = (int)(UnityEngine.Random.value * 100f % 45f) * Mathf.PI / 180f;
		if (angle < 0.098174767f)
		{
			angle = 0f;
		}
		Vector3 direction = Vector3.zero;
		direction.x = UnityEngine.Random.value - 0.5f;
		direction.z = 1f;
		if (angle != 0f)
		{
			direction.y = direction.z * Mathf.Tan(angle);
		}
		else
		{
			direction.y = 0f;
		}
		direction.Normalize();
		// AI kicks range from 180 to 240 in force, with sideways x between -0.5 and 0.5 before
		// normalizing.
		float force = UnityEngine.Random.value * 60f + 180f;
		GlobalData.penaltyForce = direction * force;
		this.maxTime = Time.realtimeSinceStartup + 5f;
		this.ai_shoot = true;
	}

	private void setVectorAndForce()
	{
		// This uses the same hold-time formula as the free kick, but capped at 240.
		float force = this.max(forceMax / this.max(this.endTime - this.initTime + 0.5f, 1f), forceMin);
		float angle = 0f;
		// Lift is given only when the release is in the upper half, scaling up to 45°. For
		// example, with a screen height of 800 and a release at y = 600, angle = 0.785 × 400 / 800
		// ≈ 0.393 rad. Flat kicks lose 20% of their force.
		if (this.endPoint.y > Screen.height / 2)
		{
			angle = this.min(maxAngle, maxAngle * (this.endPoint.y * 2f - Screen.height) / Screen.height);
			if (angle < 0.098174767f)
			{
				angle = 0f;
			}
		}
		Vector3 direction = Vector3.zero;
		direction.x = (this.endPoint.x - this.initPoint.x) / Screen.width;
		direction.z = (this.endPoint.y - this.initPoint.y) / Screen.height;
		if (angle != 0f)
		{
			direction.y = direction.z * Mathf.Tan(angle);
		}
		else
		{
			force *= 0.8f;
			direction.y = 0f;
		}
		direction.Normalize();
		GlobalData.penaltyForce = direction * force;
		// Forward force is at least 80. Sideways force is then limited to ±205·z/(1+|x|). For
		// example, (150, 0, 100) gives a limit of 205 × 100 / 151 ≈ 135.8, so x becomes 135.8.
		GlobalData.penaltyForce.z = this.max(80f, GlobalData.penaltyForce.z);
		float maxSide = 205f * (GlobalData.penaltyForce.z / (1f + Mathf.Abs(GlobalData.penaltyForce.x)));
		GlobalData.penaltyForce.x = this.min(GlobalData.penaltyForce.x, maxSide);
		GlobalData.penaltyForce.x = this.max(-maxSide, GlobalData.penaltyForce.x);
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

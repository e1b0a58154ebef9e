/*
 * Moves a kicked penalty ball with its own per-frame integration and decides whether the shot
 * scored. Update waits until GlobalData.penaltyShoot is set and turns GlobalData.penaltyForce into
 * a launch velocity once. Each frame it then applies ground friction or air drag plus gravity,
 * tests the step against the posts, nets and walls built as plane objects in Start, handles floor
 * bounces, integrates velocity and moves the ball. checkStatus then sets GlobalData.penaltyGoal or
 * GlobalData.penaltyOut. Clearing penaltyShoot parks the ball at its spawn point and rearms the
 * launch.
 */
using UnityEngine;

public class ballPhysics : MonoBehaviour {

	const float weight = 0.43f ;
	const float gravity = 9.8f;
	const float weightForce = 4.214f;
	const float radius = 0.4f;
	const float PI = 3.1415926535897932384626433832795f;
	const float coefficientOfRestitution = 0.7f;

	/// <summary>
	/// Collision surfaces built in Start and tested each frame, in a fixed order, by
	/// checkCollisions2.
	/// </summary>
	plane net0, net1, net2, net3;
	plane spotWall;
	plane publicWall;
	plane pal_esq;
	plane pal_dret;
	plane travesser;
	
	/// <summary>
	/// Each row pairs a speed threshold with a drag magnitude; getDragForce picks the first row
	/// whose threshold exceeds the current speed.
	/// </summary>
	static float [,] dragForce = new float[,] 
	{
		{ 0f, 	0f },
		{ 5f, 	0.5f },
		{ 10f, 	1f },
		{ 15f, 	2f },
		{ 20f, 	4f },
		{ 25f, 	1f },
		{ 30f, 	2f },
		{ 35f, 	3f },
		{ 40f, 	4f }
	};

	Vector3 force = Vector3.zero;
	Vector3 magnusForce = Vector3.zero;
	Vector3 acceleration = Vector3.zero;
	Vector3 desacceleration = Vector3.zero;
	Vector3 velocity = Vector3.zero;
	Vector3 angularVelocity = Vector3.zero;

	Vector3 position = Vector3.zero;
	/// <summary>
	/// Spawn position and ground height, taken in Start; the ball counts as on the ground only
	/// while its y equals initialY exactly and velocity.y is zero.
	/// </summary>
	Vector3 reset = Vector3.zero;
	float initialY;

	public GameObject arrow;

	const float S = 0.0001763f;

	GameObject ball;
	GameObject shadowBall;
	Vector3 origin;
	Vector3 destination;
	public AudioController audioController;

	/// <summary>
	/// 0 until the launch velocity has been taken from GlobalData.penaltyForce, then 1; set back to
	/// 0 on every frame with no shot running.
	/// </summary>
	int start = 0;

	bool[] netTouch = new bool[4];
	bool[] barTouch = new bool[3];

	/// <summary>
	/// Finds the ball mesh and its shadow by path, records the spawn point and builds the posts,
	/// crossbar, nets and walls; a higher soft keeps more speed on a bounce.
	/// </summary>
	void Start () {
		GlobalData.keeperCollision = false;

		ball = GameObject.Find ("CompleteBall/ball");
		shadowBall = GameObject.Find ("CompleteBall/shadow_01");

		reset  = gameObject.transform.position;
		initialY = gameObject.transform.position.y;
		position = gameObject.transform.position;

		net0 = new plane( new Vector3(77,  60, 691), new Vector3(77,  60, 730), new Vector3(79,  0, 691), new Vector3(79,  0, 730));
		net1 = new plane( new Vector3(-77, 60, 691), new Vector3(-77, 60, 730), new Vector3(-79, 0, 691), new Vector3(-79, 0, 730));
		
		net2 = new plane( new Vector3(-77, 60, 730), new Vector3(-77, 0, 740), new Vector3(77, 60, 740), new Vector3(77, 0, 740));
		net3 = new plane( new Vector3(-77, 60, 720), new Vector3(-77, 60, 691), new Vector3(77, 62, 730), new Vector3(77, 62, 691));

		spotWall = new plane( new Vector3(-500, 21, 741), new Vector3(-500, 0, 746), new Vector3(500, 21, 741), new Vector3(500, 0, 746));
		spotWall.soft = 0.95f;
		
		publicWall = new plane( new Vector3(-500, 500, 850), new Vector3(-500, 0, 850), new Vector3(500, 500, 1850), new Vector3(500, 0, 1850));
		publicWall.soft = 0.5f;

		pal_esq = new plane( -81, -10, 686, -73, 63, 692);
		pal_esq.soft = 0.9f;

		pal_dret = new plane( 72, -10, 686, 80, 63, 692);
		pal_dret.soft = 0.9f;

		travesser = new plane( -81, 56, 686, 80, 63, 692);
		travesser.soft = 0.9f;

		float spin = 0f;
		angularVelocity = new Vector3( 0, 1, 0) * spin / radius;


	}

	void Update () {
		// The aiming arrow shows only while the keeper is not player-controlled and no shot is in
		// flight; this runs even when paused.
		if ((!GlobalData.keeperControlled)&&(!GlobalData.penaltyShoot)) {
			arrow.transform.renderer.enabled = true;
		}
		else{
			arrow.transform.renderer.enabled = false;
		}

		if ( GlobalData.pauseState)
			return;

		if ( !GlobalData.penaltyShoot)
		{
			// With no shot running, the ball is parked at its spawn point, its accelerations are
			// cleared and start is rearmed, so the next shot launches from scratch.
			gameObject.transform.position = reset;

			destination = reset;
			destination.y = initialY;
			gameObject.transform.position = destination;

			acceleration = Vector3.zero;
			desacceleration = Vector3.zero;
			position = shadowBall.transform.position;
			position.y = radius;
			shadowBall.transform.position = position;
			start = 0;
			return;
		}

		// Starting
		if ( start == 0)
		{
			// Launch happens once: velocity is force / weight * 0.075, so a force of (0, 0, 4.3)
			// gives acceleration (0, 0, 10) and velocity (0, 0, 0.75).
			force = GlobalData.penaltyForce;
			acceleration = force / weight;
			velocity = acceleration * 0.075f;
			start = 1;
		}
		
		origin = gameObject.transform.position;
		
		// On the ground only horizontal friction acts; both tests are exact comparisons, which
		// checkFloor satisfies by snapping y to initialY and zeroing velocity.y.
		if (velocity.y == 0 && transform.position.y == initialY)
		{
			// pilota a terra
			desacceleration = getFrictionForce() / weight;
		}
		else
		{
			// pilota a l'aire
			desacceleration.x = 0;
			desacceleration.z = 0;
		
			// Only x and z are cleared, so the y part keeps gaining drag and -gravity frame after
			// frame: ignoring drag, it goes from 0 to -9.8, then to -19.6, which the clamp below
			// holds at -17.64.
			desacceleration += getDragForce() / weight;
	
			desacceleration.y += -gravity;
		
			if ( desacceleration.y < -17.64f)
				desacceleration.y = -17.64f;
		}

		// Below a speed of 0.01 the ball is stopped, and the shot is marked out unless a goal was
		// already recorded.
		if ( velocity.sqrMagnitude < 0.0001f)
		{
			// ha parat
			velocity = Vector3.zero;
			acceleration = Vector3.zero;
			desacceleration = Vector3.zero;
			GlobalData.penaltyOut = ( GlobalData.penaltyGoal == true) ? false : true;
		}

		if (angularVelocity != Vector3.zero)
		{
			// Spin term: the cross product of spin and velocity, scaled by S and divided by the
			// mass like the other forces.
			magnusForce = Vector3.Cross(angularVelocity, velocity) * S;
			desacceleration += magnusForce / weight;
		}
		
		position = gameObject.transform.position;
		// A trial step from the current velocity, 10 world units per velocity unit per second,
		// gives the segment the surfaces are tested against.
		position.x += 10 * velocity.x * Time.deltaTime;
		position.z += 10 * velocity.z * Time.deltaTime;
		position.y += 10 * velocity.y * Time.deltaTime;

		destination = position;
		
		checkCollisions2(origin, destination, velocity);
		
		// checkFloor reads the position left by the previous frame, so a ball that sank below the
		// ground is bounced before velocity is integrated.
		checkFloor();
			
		// Velocity is integrated after collisions and the floor have changed it, and the final
		// move below uses this new velocity, not the trial destination.
		velocity += desacceleration * Time.deltaTime;

		// get final position and move
		position = gameObject.transform.position;
		position.x += 10 * velocity.x * Time.deltaTime;
		position.y += 10 * velocity.y * Time.deltaTime;
		position.z += 10 * velocity.z * Time.deltaTime;
	
		destination = position;

		gameObject.transform.position = position;


		position = shadowBall.transform.position;
		position.y = radius;
		shadowBall.transform.position = position;

		if (velocity.magnitude > 3)
		{
			rotateBall();
		}
		checkStatus();
	}

	/// <summary>
	/// Each check writes one flag as the negation of the other, so whichever of penaltyGoal and
	/// penaltyOut becomes true first keeps the other false from then on here.
	/// </summary>
	void checkStatus()
	{
		if (gameObject.transform.position.z > 690)
		{
			// Past z 690 the ball scores inside z < 721, -74 < x < 74 and y < 55; anywhere else
			// past 690 is out, and animation 6 is requested again on every such frame.
			if (gameObject.transform.position.z < 721 && gameObject.transform.position.x < 74 && gameObject.transform.position.x > -74 && gameObject.transform.position.y < 55)
			{
				GlobalData.penaltyGoal = ( GlobalData.penaltyOut == true) ? false : true;
			}
			else
			{
				GlobalData.penaltyOut = ( GlobalData.penaltyGoal == true) ? false : true;
				audioController.playAnimation(6);
			}
		}

		if (velocity.z < 0 && gameObject.transform.position.z < 680)
		{
			//Si hi ha cincumferencia externa no s'ha colat 
			GlobalData.penaltyOut = ( GlobalData.penaltyGoal == true) ? false : true;
		}

		// Any position with z below 535 or x beyond ±80 is out.
		if ( gameObject.transform.position.z < 535 || gameObject.transform.position.x < -80 || gameObject.transform.position.x > 80)
		{
			GlobalData.penaltyOut = ( GlobalData.penaltyGoal == true) ? false : true;		
		}
	}

	/// <summary>
	/// Constant 2.107 opposite the horizontal motion; after Update divides by the mass, that is
	/// about 4.9 units per second squared of slowing.
	/// </summary>
	Vector3 getFrictionForce()
	{
		float mrod = 2.107f;
		Vector3 dir = -velocity.normalized;
		dir.y = 0;

		return dir * mrod;
	}

	Vector3 getDragForce()
	{
		float a = 4;
		Vector3 dir = -velocity.normalized;

		for (int i = 0; i < dragForce.GetLength(0); i++) {
			// Find the segment to which v belongs
			a = dragForce[i, 1];

			// Squares are compared to avoid a square root. Speed 12 passes the 0, 5 and 10 rows
			// and stops at 15 (225 > 144), giving 2; speeds of 40 or more fall through with the
			// last row's 4.
			if (dragForce[i, 0] * dragForce[i, 0] > velocity.sqrMagnitude)
			{
				return dir * a;
			}
		}

		return dir * a;
	}

	/// <summary>
	/// Acts only while the ball has vertical speed and is below the ground; each contact takes 30%
	/// off the whole velocity.
	/// </summary>
	void checkFloor()
	{
		if (velocity.y == 0)
			return;

		//when i give the velocity maybe in the next frame it hits the ground, i need this extra collision
		if (transform.position.y < initialY)
		{
			velocity *= coefficientOfRestitution;
				
			// After the 0.7 scaling, a vertical speed over 1 bounces: y is reversed and the ball
			// is mirrored above the ground, so 0.2 below initialY becomes 0.2 above.
			if (Mathf.Abs(velocity.y) > 1)
			{
				// 0.7 perque rebote
				velocity.y = -velocity.y;
				//patch, new last position with respect floor collision
				position = transform.position;
				position.y = initialY - (position.y - initialY);
				transform.position = position;
			}
			else
			{
				// Slower contacts end the bouncing: zeroing velocity.y and snapping to initialY
				// switch Update to its ground branch.
				velocity.y = 0;
				desacceleration.y = 0;
				position = transform.position;
				position.y = initialY;
				transform.position = position;
			}
		}
	}

	void checkCollisions2(Vector3 origin, Vector3 destination, Vector3 vel)
	{
		// A keeper contact is consumed here; the angle math nets out to vx * 0.3 and -vz * 0.3, so
		// (2, 10) on x and z becomes (0.6, -3), and y is untouched.
		if (GlobalData.keeperCollision)
		{
			GlobalData.keeperCollision = false;

			Vector2 v;
			v.x = velocity.x;
			v.y = velocity.z;

			float m = v.magnitude;

			float a = angle(v.y, v.x);
			a += PI;

			velocity.x = -Mathf.Cos(a) * m * 0.3f;
			velocity.z =  Mathf.Sin(a) * m * 0.3f;
		}
		else
		{
			// Bor travesser vertical
			if ( travesser.checkCollision( origin, destination, vel))
			{
				// Surfaces are tried in order from the same origin; each hit passes its new
				// velocity and destination to the later tests, so bounces can chain within one
				// frame, and only velocity reaches Update.
				velocity = travesser.new_velocity;
				vel = travesser.new_velocity;
				destination = travesser.new_destination;
			}
			// Bor dret vertical
			if (pal_dret.checkCollision(origin, destination, vel))
			{
				velocity = pal_dret.new_velocity;
				vel = pal_dret.new_velocity;
				destination = pal_dret.new_destination;
			}
			// Bor esquerre vertical
			if (pal_esq.checkCollision(origin, destination, vel))
			{
				velocity = pal_esq.new_velocity;
				vel = pal_esq.new_velocity;
				destination = pal_esq.new_destination;
			}
			// Malla dreta
			if (net0.checkCollision(origin, destination, vel))
			{
				velocity = net0.new_velocity;
				vel = net0.new_velocity;
				destination = net0.new_destination;
			}
			// Malla esquerra
			if (net1.checkCollision(origin, destination, vel))
			{
				velocity = net1.new_velocity;
				vel = net1.new_velocity;
				destination = net1.new_destination;
			}
			// Malla base vertical
			if (net2.checkCollision(origin, destination, vel))
			{
				velocity = net2.new_velocity;
				vel = net2.new_velocity;
				destination = net2.new_destination;
			}
			// Malla base horizontal
			if (net3.checkCollision(origin, destination, vel))
			{
				velocity = net3.new_velocity;
				vel = net3.new_velocity;
				destination = net3.new_destination;
			}
			// Limite amb la grada/final del camp/inici de la grada
			if (spotWall.checkCollision(origin, destination, vel))
			{
				velocity = spotWall.new_velocity;
				vel = spotWall.new_velocity;
				destination = spotWall.new_destination;
			}
			// Limit grades
			if (publicWall.checkCollision(origin, destination, vel))
			{
				velocity = publicWall.new_velocity;
				vel = publicWall.new_velocity;
				destination = publicWall.new_destination;
			}
		}
	}

	void rotateBall()
	{
		if (Time.deltaTime <= 0)
			return;

		// The turn follows the way the ball goes this frame: at the game's 30 frames a second, |v| * 30 / 50 degrees a frame.
		float speed = velocity.magnitude * Time.deltaTime;

		ball.transform.Rotate(speed*18, 0.0f, 0.0f);
	}

	static float angle(float incy, float incx){
		return Mathf.Atan2(incy, incx);
	}
	
	static float angle(float y1, float x1, float y2, float x2){
		return angle(y2 - y1, x2 - x1);
	}
}

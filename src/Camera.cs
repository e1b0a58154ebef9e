/*
 * Moves the main camera horizontally to follow the first object tagged "ball", keeping the
 * ball-to-camera offset measured at start. Each frame it takes the gap between the ball and the
 * camera plus that offset, adds a shift behind the arrow when the game is offline, and smooths the
 * step by blending the current and previous distance. The new position is then clamped around the
 * ball and within fixed field bounds. The field of view narrows by up to one degree as the ball
 * nears either end. processForceBar raises the energyBarMask plane in proportion to
 * GlobalData.forceBall.
 */
using UnityEngine;
using System.Xml.Serialization;

public class Camera : UnityEngine.MonoBehaviour {

    private UnityEngine.Vector3 offset;
    private UnityEngine.GameObject camera;
    private UnityEngine.GameObject[] ball;    
	UnityEngine.Vector3 movement;
	UnityEngine.Vector3 auxiliar;
	private float lastSpeed;
	private float speed;
	private UnityEngine.GameObject arrow;
	private UnityEngine.GameObject planeMask;
	private float default_fov;
    /// <summary>
    /// Start position of the mask plane; each force update begins again from here, so the offsets
    /// never add up.
    /// </summary>
    UnityEngine.Vector3 translationInit = new UnityEngine.Vector3(0,0,0);
	UnityEngine.Vector3 translationMask = new UnityEngine.Vector3(0,0,0);

    private void Start () {

        this.arrow = UnityEngine.GameObject.Find("arrow1");
		camera = GameObject.Find("Main Camera");
        default_fov = camera.camera.fieldOfView;
   
        this.ball = UnityEngine.GameObject.FindGameObjectsWithTag("ball");
        
        if (GlobalData.cameraType == 0)
		{ //move in a radial movement
			this.offset = this.ball[0].transform.position - camera.transform.position;
        }
		else
		{ //move in a linear movement	
			this.offset.x = this.ball[0].transform.position.x - camera.transform.position.x;
			this.offset.y = this.ball[0].transform.position.y - camera.transform.position.y;
			this.offset.z = this.ball[0].transform.position.z - camera.transform.position.z;
		}
        
        this.lastSpeed = 0;
		this.planeMask = GameObject.Find("energyBarMask");
		this.translationInit = this.planeMask.transform.localPosition;
    }
	
	UnityEngine.Vector3 calculePlayerOffset(){
		
		auxiliar = this.ball[0].transform.position - this.arrow.transform.position;
		float magnitudArrow = auxiliar.magnitude;
		
		// Zero when the arrow is more than 100 or less than 20 units from the ball; otherwise a
		// vector opposite the arrow's forward whose length is 2000 divided by the distance, e.g.
		// 40 units gives a length of 50.
		if(magnitudArrow > 100 || UnityEngine.Mathf.Abs(magnitudArrow) < 20 ){
			this.auxiliar.x = this.auxiliar.y = this.auxiliar.z = 0;
		}else{
			this.auxiliar = this.arrow.transform.forward.normalized*(-2000) / (magnitudArrow);
		}
		
		return this.auxiliar;
	}
	
	private void processForceBar() {
		this.translationMask = this.translationInit;
		// forceBall 100 raises the mask by 54 units and 50 by 27.
		this.translationMask.y += GlobalData.forceBall*54/100;
		
		this.planeMask.transform.localPosition = this.translationMask;
	
	}

    private void Update () {
			
		// Gap between the ball and the point where the camera would sit if it kept its start
		// offset.
		this.movement = this.ball[0].transform.position - (camera.transform.position + this.offset);//ball
		
		
		if(GlobalData.ONLINE_GAME == 0){
			this.movement = this.movement + calculePlayerOffset();
		}
		

		// While the ball is within 72 units of x = 0 and between 688 and 724 units from z = 0
		// toward either end, the camera targets the arrow instead.
		if(this.ball[0].transform.position.x > -72 && this.ball[0].transform.position.x < 72 &&
			((this.ball[0].transform.position.z > 688 && this.ball[0].transform.position.z < 724) ||
			(this.ball[0].transform.position.z < -688 && this.ball[0].transform.position.z > -724))){

        	this.movement = this.arrow.transform.position - (camera.transform.position + this.offset);
		}

		
		
		this.movement.y = 0;//set no translation, only horizontal.
		
		//smoothing
		this.speed = this.movement.magnitude;
		this.movement = this.movement.normalized;
		// Step = 2.4 * deltaTime * (30% current distance + 70% previous distance); e.g. 100 now
		// and 50 before give 65, so at deltaTime 0.02 the step is 3.12 units.
		this.movement = 2.4f * UnityEngine.Time.deltaTime * (this.speed*0.3f + this.lastSpeed*0.7f)*this.movement;//smooth
		this.lastSpeed = this.speed;


		// Returns before the position or the field of view changes, but lastSpeed is already
		// updated for the next frame.
		if(UnityEngine.Mathf.Abs(this.movement.x)  < 0.1 && UnityEngine.Mathf.Abs(this.movement.z) < 0.1) return;
		
		this.movement = camera.transform.position + this.movement;

		float limitLateralCenter = 150;
		float limitLateralSides = 400;
		float limitLateralSidesLinear = 1000;
		float limitForwardBack = 580;
		
		// Keep the target within 150 units on x and z of the spot the start offset implies for the
		// ball.
		if(this.movement.x > (this.ball[0].transform.position.x - this.offset.x + limitLateralCenter)) 
			this.movement.x = (this.ball[0].transform.position.x - this.offset.x + limitLateralCenter);
		
		if(this.movement.x < ( this.ball[0].transform.position.x - this.offset.x - limitLateralCenter)) 
			this.movement.x =  (this.ball[0].transform.position.x - this.offset.x - limitLateralCenter);


		if(this.movement.z > (this.ball[0].transform.position.z - this.offset.z + limitLateralCenter)) 
			this.movement.z = (this.ball[0].transform.position.z - this.offset.z + limitLateralCenter);
		
		if(this.movement.z < (this.ball[0].transform.position.z - this.offset.z -  limitLateralCenter)) 
			this.movement.z =  (this.ball[0].transform.position.z - this.offset.z - limitLateralCenter);
	
		if(GlobalData.cameraType == 0)
		{ //move in a radial movement
			// Radial mode limits x to plus or minus 400; linear mode only caps x at 1000.
			if(this.movement.x > limitLateralSides) 
				this.movement.x = limitLateralSides;

			if(this.movement.x < -limitLateralSides) 
				this.movement.x = -limitLateralSides;
				
		}
		else
		{ //move in a linear movement
			if(this.movement.x > limitLateralSidesLinear) 
				this.movement.x = limitLateralSidesLinear;

		}
		
		// z stays within plus or minus 580, shifted by the start offset.
		if(this.movement.z >  limitForwardBack - this.offset.z)
			this.movement.z = limitForwardBack - this.offset.z;
		
		if(this.movement.z < -limitForwardBack - this.offset.z)
			this.movement.z = -limitForwardBack - this.offset.z;
		
		camera.transform.position = this.movement;
		// Field of view falls linearly below the default by up to 1 degree as the ball's distance
		// from z = 0 goes from 0 to 650; e.g. z = 325 removes 0.5.
		camera.camera.fieldOfView = this.default_fov - 1*UnityEngine.Mathf.Min(650, UnityEngine.Mathf.Abs(ball[0].transform.position.z)) / 650;
    }
}

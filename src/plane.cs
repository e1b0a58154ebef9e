/*
 * Represents a collision surface either as a four-corner quad with a unit normal and offset, or as
 * an axis-aligned box given by two opposite corners. Both forms keep per-axis min and max bounds
 * for checkCollision. checkCollision tests the segment from origin to destination against the box
 * faces on x, then y, then z. On the first crossing that lies inside a face, it reverses that
 * velocity component, scales all three by soft, and publishes new_velocity and new_destination.
 * Collide and comparePoints use the normal and offset instead, to find which side of the quad each
 * point lies on.
 */
using UnityEngine;

public class plane {
	private const int PlaneFront = 0;
	private const int OnPlane = 1;
	private const int PlaneBack = 2;

	private float xMin = -1000f;
	private float xMax = -1000f;
	private float yMin = -1000f;
	private float yMax = -1000f;
	private float zMin = -1000f;
	private float zMax = -1000f;
	
	Vector3 pointA;
	Vector3 pointB;
	Vector3 pointC;
	Vector3 pointD;
	Vector3 normalVector;
	float D;
	/// <summary>
	/// Set by selectWall to the face coordinate it picked; checkCollision reads it straight after
	/// the call.
	/// </summary>
	float wall_selected;
	
	public Vector3 new_velocity;
	public Vector3 new_destination;
	/// <summary>
	/// Factor applied to all three velocity components on a bounce.
	/// </summary>
	public float soft = 0.1f;

	/// <summary>
	/// The normal is cross(B - A, C - B), normalised, and D makes dot(normal, p) + D zero on the
	/// plane: A (0,0,0), B (1,0,0), C (1,1,0) give normal (0,0,1) and D 0.
	/// </summary>
	public plane(Vector3 point1, Vector3 point2, Vector3 point3, Vector3 point4){
		pointA = point1;
		pointB = point2;
		pointC = point3;
		pointD = point4;
		
		setValues();
		
		Vector3 side1 = point2 - point1; 
		Vector3 side2 = point3 - point2;

		normalVector = Vector3.Cross(side1, side2);
		normalVector = normalVector.normalized;

		D = -Vector3.Dot(pointA, normalVector);
	}

	/// <summary>
	/// Box form: the first triple is taken as the minimum corner and the second as the maximum,
	/// with no swap; the corners, normal and D stay zero.
	/// </summary>
	public plane(float x1, float y1, float z1, float x2, float y2, float z2){
		xMin = x1;
		xMax = x2;
		yMin = y1;
		yMax = y2;
		zMin = z1;
		zMax = z2;
	}

	void setValues(){
		xMin = pointA.x;
		if(xMin > pointB.x)
			xMin = pointB.x;
		if(xMin > pointC.x)
			xMin = pointC.x;
		if(xMin > pointD.x)
			xMin = pointD.x;
		
		xMax = pointA.x;
		if(xMax < pointB.x)
			xMax = pointB.x;
		if(xMax < pointC.x)
			xMax = pointC.x;
		if(xMax < pointD.x)
			xMax = pointD.x;
		
		yMin = pointA.y;
		if(yMin > pointB.y)
			yMin = pointB.y;
		if(yMin > pointC.y)
			yMin = pointC.y;
		if(yMin > pointD.y)
			yMin = pointD.y;
		
		yMax = pointA.y;
		if(yMax < pointB.y)
			yMax = pointB.y;
		if(yMax < pointC.y)
			yMax = pointC.y;
		if(yMax < pointD.y)
			yMax = pointD.y;
		
		zMin = pointA.z;
		if(zMin > pointB.z)
			zMin = pointB.z;
		if(zMin > pointC.z)
			zMin = pointC.z;
		if(zMin > pointD.z)
			zMin = pointD.z;
		
		zMax = pointA.z;
		if(zMax < pointB.z)
			zMax = pointB.z;
		if(zMax < pointC.z)
			zMax = pointC.z;
		if(zMax < pointD.z)
			zMax = pointD.z;
	}

	public void drawDebug(){
		
		Debug.DrawLine(pointA, pointB);
		Debug.DrawLine(pointB, pointC);
		Debug.DrawLine(pointC, pointD);
		Debug.DrawLine(pointD, pointA);

	}

	/// <summary>
	/// Compares the sign of dot(normal, p) + D for both points; the same side, including both
	/// exactly on the plane, means no crossing, and otherwise comparePoints checks the bounds.
	/// </summary>
	public bool Collide(Vector3 origin, Vector3 destination)
	{
		// Determine the planeBack for the origin point
		int orig = 0;
		float dotProduct = Vector3.Dot(normalVector, origin) + D;
	
		if ( dotProduct > 0)
			orig = PlaneFront;
		else if ( dotProduct < 0)
			orig = PlaneBack;
		else
			orig = OnPlane;
		
		// Determine the planeBack for the destination point
		int dest = 0;
		dotProduct = Vector3.Dot(normalVector, destination) + D;
		
		if ( dotProduct > 0)
			dest = PlaneFront;
		else if ( dotProduct < 0)
			dest = PlaneBack;
		else
			dest = OnPlane;
		
		//if front to back (or vice versa)
		if ( orig == dest)
			return false;
		else
			return comparePoints(origin, destination);
	}

	/// <summary>
	/// Only the max face on each axis is tested: the origin must lie within the open range of the
	/// other two axes, and the segment must cross that max value.
	/// </summary>
	bool comparePoints(Vector3 origin, Vector3 destination){

		if( origin.x < xMax && origin.x > xMin && origin.y < yMax && origin.y > yMin){
			
			if(origin.z < zMax && destination.z > zMax  ||  origin.z > zMax && destination.z < zMax)
				return true;
		}

		if( origin.x < xMax && origin.x > xMin && origin.z < zMax && origin.z > zMin ){

			if(origin.y < yMax && destination.y > yMax  ||  origin.y > yMax && destination.y < yMax)
				return true;
		}

		if( origin.y < yMax && origin.y > yMin && origin.z < zMax && origin.z > zMin){

			if(origin.x < xMax && destination.x > xMax  ||  origin.x > xMax && destination.x < xMax)
				return true;
		}

		return false;
	}

	/// <summary>
	/// Moving up the axis tests the min face w1, otherwise the max face w2, and succeeds when the
	/// face lies between p1 and p2 inclusive: p1 70, p2 75 and w1 72 select 72. Equal p1 and p2
	/// take the second branch.
	/// </summary>
	bool selectWall(float p1, float p2, float w1, float w2)
	{
		wall_selected = 0f;
		
		if ( p2 > p1)
		{
			// going to the right
			wall_selected = w1;	// closest left
			
			if ( wall_selected < p1) // origin at the right of the post (positive)
				return false;
			else if ( wall_selected > p2)// destination at the left of the post (negative =  collision)
				return false;
		}
		else
		{
			// going to the left
			wall_selected = w2;	// closest right
			
			if ( wall_selected > p1) // origin at the left of the post (negative)
				return false;
			else if ( wall_selected < p2)// destination at the right of the post (positive =  collision)
				return false;
		}
		
		return true;
	}

	public bool checkCollision(Vector3 origin, Vector3 destination, Vector3 velocity)
	{
		float xo = origin.x;
		float xd;
		float yo = origin.y;
		float yd;
		float zo = origin.z;
		float zd;
		float xv = velocity.x;
		float yv = velocity.y;
		float zv = velocity.z;

		xd = destination.x;
		yd = destination.y;
		zd = destination.z;

		//****** X BALL COMPROVATIONS ************************************************

		//check if ball cross the posttEsq
		if (selectWall(xo, xd, xMin, xMax))
		{
			// The other coordinates are interpolated at the face: origin x 70, y 10 and
			// destination x 75, y 20 with the face at 72 give y = 10 + 2 * 2 = 14.
			float x = wall_selected;
			//ball cross posttEsq but, is the ball at the Y and Z coordinates of the post?
			float y = ((yd - yo) / (xd - xo)*(x - xo)) + yo;
			if (y >= yMin && y <= yMax)
			{
				float z = ((zd - zo) / (xd - xo)*(x - xo)) + zo;
				// z is range-tested by its absolute value, so -690 is treated as 690.
				if (z < 0) z = -z;
				// With soft 0.9, velocity (10, 2, 5) becomes (-9, 1.8, 4.5), and the destination x
				// is clamped to the face.
				if (z >= zMin && z <= zMax)
				{
					// empieza a bajar la velocidad

					xv = -xv * soft;
					yv = yv * soft;
					zv = zv * soft;
					xd = x;

					velocity.x = xv;
					velocity.y = yv;
					velocity.z = zv;
					
					destination.x = xd;
					destination.y = yd;
					destination.z = zd;
					
					new_velocity = velocity;
					new_destination = destination;
					
					return true;
				}
			}
		}

		//**** Y BALL COMPROVATIONS *************************************************

		if (selectWall(yo, yd, yMin, yMax))
		{
			// Same test for the y faces, interpolating x and z against y.
			float y = wall_selected;
			float x = ((xd - xo) / (yd - yo)*(y - yo)) + xo;
			if (x >= xMin && x <= xMax)
			{
				float z = ((zd - zo) / (yd - yo)*(y - yo)) + zo;
				if (z < 0) z = -z;
				if (z >= zMin && z <= zMax)
				{
					// empieza a bajar la velocidad
					yv = -yv * soft;
					xv = xv * soft;
					zv = zv * soft;
					yd = y;

					velocity.x = xv;
					velocity.y = yv;
					velocity.z = zv;

					destination.x = xd;
					destination.y = yd;
					destination.z = zd;

					new_velocity = velocity;
					new_destination = destination;

					return true;
				}
			}

		}

		//*** Z BALL COMPROVATIONS ************************************************
		if (selectWall(zo, zd, zMin, zMax))
		{
			// For the z faces the face value itself is made non-negative before interpolating.
			float z = wall_selected;
			if (z < 0)
				z = -z;

			float y = ((yd - yo) / (zd - zo) * (z - zo)) + yo;
			if (y >= yMin && y <= yMax)
			{

				float x = ((xd - xo) / (zd - zo) * (z - zo)) + xo;
				if (x >= xMin && x <= xMax)
				{
					zv = -zv * soft;
					xv = xv * soft;
					yv = yv * soft;
					zd = z;
					
					velocity.x = xv;
					velocity.y = yv;
					velocity.z = zv;
					destination.x = xd;
					destination.y = yd;
					destination.z = zd;
					
					new_velocity = velocity;
					new_destination = destination;
					
					return true;
				}


			}

		}

		// No face was crossed; new_velocity and new_destination keep the values from an earlier
		// hit, so callers read them only after a true result.
		return false;
	}
}

/*
 * Draws a tapering ribbon behind the object named by goName, using immediate-mode GL. Update keeps
 * timestamped positions, newest first. It drops positions older than maxTime and adds one when the
 * target moves far enough. generateTriangleVertex turns neighbouring positions into vertical
 * quads. OnPostRender, which Unity calls on camera scripts, submits those quads. The static active
 * flag is shared by every instance.
 */
using UnityEngine;
using System.Collections.Generic; 

class TronTrailSection {
		public Vector3 point;
		public Vector3 upDir;
		public float time;
}

public class trailOpenGL : MonoBehaviour 
{
		public float maxTime = 0.65f;
		public float heightTrail = 4.5f;
		/// <summary>
		/// Distances are compared squared: 16 adds a point after 4 units of movement, and 225
		/// clears the trail after a jump of more than 15 units.
		/// </summary>
		public float squaredDistBetweenPoints = 16;
		public float squaredTeleportLenght = 225;
		public Material trailMaterial;
		public string goName = "ball";

		private GameObject target;

		private List<TronTrailSection> wayPoints = null;
		private Vector3 upDir = new Vector3(0,1,0);
		
		private Vector3[] vertexPoints = null;
		private List<int> indexToErase;
		private TronTrailSection auxSection;
		private Vector3 aux;
		private int maxIndex;
		
		//in an unity3d game, there is only one glTrail at the same time with a valid reference to ball, and its active (is a singleton)
		private static int vertexMaxSize = 1020;
		/// <summary>
		/// vertexPoints is allocated in Awake, so a new size only affects instances that wake after
		/// this call.
		/// </summary>
		public  static void setVertexMaxSize(int newSize)
		{
			vertexMaxSize = newSize; //sense us a un sol glTrail, no hi ha problemes amb la estática
		}

		private static bool active=true;
		public void enableTrail()
		{
			if(active)
			{
				return;
			}
			active = true;
			aux = target.transform.position;
			auxSection.point = aux;
			auxSection.upDir = upDir;
			auxSection.time = Time.realtimeSinceStartup;
			wayPoints.Insert(0,auxSection);
			// Collapsing every point onto the current position keeps a re-enabled trail from
			// drawing a band across the gap.
			foreach(TronTrailSection section in wayPoints)
			{
				section.point = aux;
				section.upDir = upDir;
				section.time = Time.realtimeSinceStartup;
			}
		}
		public static void disableTrail()
		{
			active = false;
		}			
		
		void Awake()
		{
			target = GameObject.Find (goName);
			auxSection = new TronTrailSection();
			wayPoints = new List<TronTrailSection>();
			vertexPoints = new Vector3[vertexMaxSize];
			indexToErase = new List<int>();
			enableTrail();
			trailMaterial.SetPass(0);
		}	

		void Update()
		{		
			if (!target) 
			{
				return;
			}
			aux = target.transform.position;
			//remove old points
			for(int i = wayPoints.Count - 1; i > -1 ;i--)
			{
				// Indexes are collected from the end backwards, so removing them in that order
				// never shifts an index still waiting to be removed.
				if(wayPoints[i].time + maxTime < Time.realtimeSinceStartup)
				{
					indexToErase.Add(i);
				}
			}
			for(int i = 0; i < indexToErase.Count;i++)
			{
				wayPoints.RemoveAt(indexToErase[i]);
			}
			
			indexToErase.Clear();
			
			//follow game object
			float dist = 0;
			
			if (wayPoints.Count > 0) {
				dist = (aux - wayPoints[0].point).sqrMagnitude;
			}
			
			if (dist > squaredTeleportLenght) {
				//teleportat
				wayPoints.Clear();
			}
			
			if (wayPoints.Count > 0 && dist < squaredDistBetweenPoints) {
				generateTriangleVertex();
			} else {
				auxSection = new TronTrailSection();
				auxSection.point = aux;
				auxSection.upDir = upDir;
				auxSection.time = Time.realtimeSinceStartup;
				wayPoints.Insert(0,auxSection);
				generateTriangleVertex();
				
			}
		}	
			
		
		
	private void generateTriangleVertex()
	{
		int adjustIndex = 0;
		maxIndex = wayPoints.Count * 6; 
		// The buffer caps the trail at vertexMaxSize/6 points. With the default 1020 that is 170
		// points, 169 quads and 1014 vertices.
		if (maxIndex > vertexMaxSize) {
			maxIndex = (vertexMaxSize / 6);
		}else{
			maxIndex = wayPoints.Count;
		}
		
		float interpolatedDist = heightTrail;

		
		for(int i = 0; i < maxIndex -1; i++)
		{
			aux = wayPoints[i].point;
			vertexPoints[i*6] = aux;
			vertexPoints[i*6] .y += interpolatedDist;
			vertexPoints[i*6 + 3] = vertexPoints[i*6 ];
			vertexPoints[i*6 + 4] = aux;
			vertexPoints[i*6 + 4] .y -= interpolatedDist;
			interpolatedDist = heightTrail;
			// The half-height tapers with age. With 3 points and heightTrail 4.5, the first quad
			// is 4.5 at both ends and the second goes from 4.5 to 3. Each quad's newer end reuses
			// the previous value, so adjacent quads meet.
			float factor = ((float)maxIndex - (float)i )/maxIndex;
			interpolatedDist *= factor;
			aux = wayPoints[i+1].point;
			vertexPoints[i*6 + 2] = aux;
			vertexPoints[i*6 + 2] .y += interpolatedDist;
			vertexPoints[i*6 + 1] = aux;
			vertexPoints[i*6 + 1] .y -= interpolatedDist;
			vertexPoints[i*6 + 5] = vertexPoints[i*6 + 1];
		}
		maxIndex--;
		// maxIndex becomes the vertex count, six per quad.
		maxIndex*=6;


	  }
	void OnPostRender() 
	{	
        
    	trailMaterial.SetPass(0);
			if(GlobalData.anyOneControllingBall)
			{
				return;
			}
		if (!active)
        {
        	return;
        }
		
		GL.PushMatrix(); 
        GL.Begin(GL.TRIANGLES);
        	for(int i = 0; i < maxIndex;i++)
        	{
        		GL.Vertex3(vertexPoints[i].x, vertexPoints[i].y, vertexPoints[i].z);
        	}
        	
        GL.End();
        GL.PopMatrix();
    }
}

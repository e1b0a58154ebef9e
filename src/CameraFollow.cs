/// <summary>
/// Each LateUpdate copies the follow transform's position and rotation onto this camera, starting
/// from arrow1/campos until setFollow retargets it, and sets the near clip plane to 5.
/// </summary>
public class CameraFollow : UnityEngine.MonoBehaviour {
	
	private UnityEngine.Transform follow;
	
   
	private void Start () {
    	this.follow = UnityEngine.GameObject.Find("arrow1/campos").transform;
    }
	
	private void LateUpdate () {

       this.camera.nearClipPlane = 5;
       this.transform.position = this.follow.position;
       this.transform.rotation= this.follow.rotation;

    }
	
	public void setFollow(UnityEngine.Transform t)
	{
		this.follow = t;
	}

}

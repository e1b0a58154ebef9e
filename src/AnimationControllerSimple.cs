/// <summary>
/// Plays this object's looping base animation, preferring the selectionScreen01 clip and otherwise
/// idle, and each frame pins the ball object to ballRoot's position and rotation.
/// </summary>
public class AnimationControllerSimple : UnityEngine.MonoBehaviour {
	public UnityEngine.Transform ballRoot;
	public UnityEngine.GameObject ball;
    private void Start () {
		this.animation.wrapMode = UnityEngine.WrapMode.Once;
		if (this.animation["selectionScreen01"] != null)
		{			
			this.animation["selectionScreen01"].wrapMode = UnityEngine.WrapMode.Loop;
			// Layer -1 keeps this looping clip beneath clips played on higher layers, which take
			// precedence over it.
			this.animation["selectionScreen01"].layer = -1;
			this.animation.CrossFade("selectionScreen01");
		}else{
			this.animation["idle"].wrapMode = UnityEngine.WrapMode.Loop;
			this.animation["idle"].layer = -1;
			this.animation.CrossFade("idle");
		}
	}
	
	public void Update () {
		if(ball != null){
			this.ball.transform.position = this.ballRoot.position;
			this.ball.transform.rotation = this.ballRoot.rotation;
		}
	}
	

}

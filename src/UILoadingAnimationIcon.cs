/// <summary>
/// Rotates this object about its local z axis at -200 degrees per second.
/// </summary>
public class UILoadingAnimationIcon : UnityEngine.MonoBehaviour {
	
	
	private void Update () {
	    this.transform.Rotate(0, 0, -200 * UnityEngine.Time.deltaTime, UnityEngine.Space.Self);
    }
}

using UnityEngine;

public class getrans : MonoBehaviour {

	public GameObject gk;
	public Transform getTransform(Transform obj, string mesh){
		return obj.FindChild (mesh);

	}
	// Use this for initialization
	void Start () {
		
		Transform ball = getTransform (gk.transform, "player_root__CA/ball_root");
		Debug.Log (ball.name);
	}
	
	// Update is called once per frame
	void Update () {	

	}
}

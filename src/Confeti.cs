using UnityEngine;

// Confetti burst of the reward screens (objects "Confeti" and "explosion"): CumShot fires its particles once.
public class Confeti : MonoBehaviour
{
	public void CumShot() {
		GetComponent<ParticleSystem>().Play();
	}
}

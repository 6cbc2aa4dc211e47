/*
 * Hides the tree and turns off its collider when Broken is called, then restores both once
 * timeLeft counts down to zero.
 */
using UnityEngine;

public class Tree : MonoBehaviour {
	bool timeTicking;
	public float timeLeft = 15.0f;
	
	public void Broken(){
		gameObject.GetComponent<MeshRenderer> ().enabled = false;
		gameObject.GetComponent<BoxCollider> ().enabled = false;
		timeTicking = true;
		UnityEngine.Analytics.Analytics.CustomEvent ("cutTree");
	}

	
	void Update () {
		if (timeTicking) {
			timeLeft -= Time.deltaTime;
			if (timeLeft <= 0.0f) {
				timeTicking = false;
				// The timer is reset to 10, not the initial 15, so only the first regrowth takes
				// 15 seconds.
				timeLeft = 10.0f;
				gameObject.GetComponent<MeshRenderer> ().enabled = true;
				gameObject.GetComponent<BoxCollider> ().enabled = true;
			}
		}
	}
}

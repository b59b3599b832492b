/*
 * Destroys its own GameObject when a tween finishes or it is disabled.
 */
using UnityEngine;

public class SelfDestroyer : MonoBehaviour {
	public void OnFinishedTween(){
		DestroyObject (this.gameObject);
	}

	private void OnDisable(){
		DestroyObject (this.gameObject);
	}
}

using UnityEngine;

public class RetryLevel : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	void OnClick () {
		// Reloads the current scene, resetting all level state.
		Application.LoadLevel(Application.loadedLevel);
	}
}

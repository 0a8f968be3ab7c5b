using UnityEngine;

public class NextLevel : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	void OnClick () {
		// Loads the next scene by build index, so levels must be consecutive in build order.
		Application.LoadLevel(Application.loadedLevel + 1);
	}
}

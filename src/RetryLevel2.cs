using UnityEngine;

/// <summary>
/// Reloads the current scene on click, but only when the stored end flag is 1.
/// </summary>
public class RetryLevel2 : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	void OnClick () {
		if(PlayerPrefs.GetInt("end") == 1){
		Application.LoadLevel(Application.loadedLevel);
		}
	}
}

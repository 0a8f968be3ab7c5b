using UnityEngine;

public class OpenURL : MonoBehaviour {
	public string url;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnClick () {
		// Opens the url set in the inspector.
		Application.OpenURL(url);
	}
}

using UnityEngine;

/// <summary>
/// Opens url on click, but only when the stored end flag is 1.
/// </summary>
public class OpenURL2 : MonoBehaviour {
	public string url;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnClick () {
		if(PlayerPrefs.GetInt("end") == 1){
		Application.OpenURL(url);
		}
	}
}

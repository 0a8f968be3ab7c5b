using UnityEngine;

/// <summary>
/// On click, resets the stored end flag to 0 and loads scene level.
/// </summary>
public class SelectLevel : MonoBehaviour {
	public int level;
	// Use this for initialization
	void Start () {
	}
	
	void OnClick () {
		PlayerPrefs.SetInt("end", 0);
		Application.LoadLevel(level);
	}
}

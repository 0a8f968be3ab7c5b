using UnityEngine;

public class mainmenuad : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Setting 1 lets adscript2 draw its buttons until UIController resets the flag.
		PlayerPrefs.SetInt("end",1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

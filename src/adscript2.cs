/*
 * Makes the same random pick of three promoted games as adscript, but draws the two buttons only
 * while the "end" preference is 1. mainmenuad sets that preference to 1 on start and UIController
 * clears it to 0. This class has no Escape handling.
 */
using UnityEngine;

public class adscript2 : MonoBehaviour {

	public int adno;
	public GUIStyle ad1;
	public GUIStyle ad2;
	public GUIStyle ad3;
	public GUIStyle sign;
	
	// Use this for initialization
	void Start () {
	// Rolled once per object, so the same game stays shown for as long as this component lives.
	adno = Random.Range(1,4);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnGUI () {
		// GetInt returns 0 for a key that was never saved, so nothing is drawn until something
		// stores 1.
		if (PlayerPrefs.GetInt("end") == 1) {
         		if (adno == 1) {
					if(GUI.Button(new Rect(Screen.width/10*7,Screen.height/20*8,Screen.width/24*5,Screen.height/10*3), "",sign)){
						Application.OpenURL("market://details?id=com.ZalneTor.animalhunter3d");
						}
					// The layout matches adscript: at 1280×720 the sign spans 896, 288, 265 by 216
					// and this button 940, 342, 170 by 144.
					if(GUI.Button(new Rect(Screen.width/120*94,Screen.height/80*38,Screen.width/72*10,Screen.height/10*2), "",ad1)){
						Application.OpenURL("market://details?id=com.ZalneTor.animalhunter3d");
						}
					} else if (adno == 2) {
					if(GUI.Button(new Rect(Screen.width/10*7,Screen.height/20*8,Screen.width/24*5,Screen.height/10*3), "",sign)){
						Application.OpenURL("market://details?id=com.ZalneTor.RunDinoRun");
						}
					if(GUI.Button(new Rect(Screen.width/120*94,Screen.height/80*38,Screen.width/72*10,Screen.height/10*2), "",ad2)){
						Application.OpenURL("market://details?id=com.ZalneTor.RunDinoRun");
						}
				} else {
					if(GUI.Button(new Rect(Screen.width/10*7,Screen.height/20*8,Screen.width/24*5,Screen.height/10*3), "",sign)){
						Application.OpenURL("market://details?id=com.ZalneTor.ForkliftSim3");
						}
					if(GUI.Button(new Rect(Screen.width/120*94,Screen.height/80*38,Screen.width/72*10,Screen.height/10*2), "",ad3)){
						Application.OpenURL("market://details?id=com.ZalneTor.ForkliftSim3");
						}
				}
			}
 	}
}

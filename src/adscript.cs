/*
 * Picks one of three promoted games at random on Start and, on every GUI event, draws two buttons
 * for it: a sign and that game's own style. Both buttons open the same store page. Update quits
 * the application when Escape is pressed.
 */
using UnityEngine;

public class adscript : MonoBehaviour {
	

	public int adno;
	public GUIStyle ad1;
	public GUIStyle ad2;
	public GUIStyle ad3;
	public GUIStyle sign;
	
	// Use this for initialization
	void Start () {
	// The upper bound of the integer Random.Range is exclusive, so adno is 1, 2 or 3; any other
	// value falls through to the third ad.
	adno = Random.Range(1,4);
	}
	
	// Update is called once per frame
	void Update () {
	
		if (Input.GetKeyDown(KeyCode.Escape)) {
            // this will close desktop application (or app on windows mobile)
            Application.Quit();
        }
	}
	
	void OnGUI () {
		
		if (adno == 1) {
			// Integer division runs before multiplication, so sizes round down. At 1280×720 this
			// button is 896, 288, 265 by 216, because 1280/24 gives 53.
			if(GUI.Button(new Rect(Screen.width/10*7,Screen.height/20*8,Screen.width/24*5,Screen.height/10*3), "",sign)){
				Application.OpenURL("market://details?id=com.ZalneTor.animalhunter3d");
				}
			// The same screen gives 940, 342, 170 by 144, which lies inside the sign's area.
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

/*
 * Each GUI pass scales the GUI to an 800x480 virtual screen, applies skin and calls MainMenu;
 * Start also keeps the screen awake.
 */
using UnityEngine;

public class Main : MonoBehaviour {
	private int randomNumber;
	public GUISkin skin;
	public Texture2D logo;
	
	float menuSpeed = 0.3f;
	
	void Start(){
		Helper.ResizeGUI(800,480);
		Screen.sleepTimeout = (SleepTimeout.NeverSleep);
		
	}
	
	void MainMenu(){
		
	}
	
	void OnGUI() {
		Helper.ResizeGUI(800,480);
       	GUI.skin = skin;
		GUI.depth = 2;
		
		MainMenu();
			
	}
}

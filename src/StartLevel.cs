/*
 * Starts play from the pre-level screen: Start caches the PreLevelGUI object and the
 * GameController, and a click hides the pre-level panel, switches from the objective camera to the
 * player cameras, shows the HUD panels and locks the cursor.
 */
using UnityEngine;

public class StartLevel : MonoBehaviour {
	// Use this for initialization
	private GameController game;
	private GameObject ui;
	void Start () {
		ui = GameObject.Find("PreLevelGUI");
		game = GameObject.Find("GameController").GetComponent<GameController>();
	}
	void OnClick () {
		GameObject.Find("PreLevelGUI").GetComponent<UIPanel>().enabled = false;
		GameObject.Find("FPSCamera").camera.enabled = true;
		GameObject.Find("GunView").camera.enabled = true;
		GameObject.Find("ObjectiveCamera").camera.enabled = false;
		GameObject.Find("TimerPanel").GetComponent<UIPanel>().enabled = true;
		GameObject.Find("LevelObjectivePanel").GetComponent<UIPanel>().enabled = true;
		GameObject.Find("Bottom Left Anchor").GetComponentInChildren<UIPanel>().enabled = true;
		GameObject.Find("Bottom Right Anchor").GetComponentInChildren<UIPanel>().enabled = true;
		
		Collider[] elements = ui.GetComponentsInChildren<BoxCollider>();
		foreach (Collider e in elements)
		    e.enabled = false;
			
		Screen.lockCursor = true;
		// levelStarted turns true half a second after the click; AnimalController.Update returns
		// early until then.
		Invoke("StartTimeout", 0.5f);
		
	}
	
	void StartTimeout(){
		game.levelStarted = true;
	}
}

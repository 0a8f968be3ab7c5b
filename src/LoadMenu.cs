/*
 * Returns from level select to the main menu: Start turns off the level select colliders if that
 * object exists, and a click reverses the panel and collider swap made by LoadLevelSelect.
 */
using UnityEngine;

public class LoadMenu : MonoBehaviour {
	// Use this for initialization
	void Start () {
		if (GameObject.Find("LevelSelect")) {
			Collider [] itemsInLayer = GameObject.Find("LevelSelect").GetComponentsInChildren<Collider>();
			foreach (Collider s in itemsInLayer) {
				if (s.enabled == true) {
					s.enabled = false;
				}
			}
		}
	}
	
	void OnClick () {
		if (GameObject.Find("MainMenu")) {
			GameObject.Find("MainMenu").GetComponent<UIPanel>().enabled = true;
			GameObject.Find("LevelSelect").GetComponent<UIPanel>().enabled = false;
			
			Collider [] itemsInLayer = GameObject.Find("MainMenu").GetComponentsInChildren<Collider>();
			foreach (Collider s in itemsInLayer) {
				if (s.enabled == false) {
					s.enabled = true;
				}
			}
			Collider [] itemsInLayer2 = GameObject.Find("LevelSelect").GetComponentsInChildren<Collider>();
			foreach (Collider s in itemsInLayer2) {
				if (s.enabled == true) {
					s.enabled = false;
				}
			}
		}else{
			// With no MainMenu object in this scene, loads scene 0 instead.
			Application.LoadLevel(0);
		}
	}
}

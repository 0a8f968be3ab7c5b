/*
 * On click, hides the main menu panel and shows the level select panel, then disables every main
 * menu collider and enables every level select collider so only level select buttons take clicks.
 */
using UnityEngine;

public class LoadLevelSelect : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	void OnClick () {
		GameObject.Find("MainMenu").GetComponent<UIPanel>().enabled = false;
		GameObject.Find("LevelSelect").GetComponent<UIPanel>().enabled = true;
		
		Collider [] itemsInLayer = GameObject.Find("MainMenu").GetComponentsInChildren<Collider>();
		foreach (Collider s in itemsInLayer) {
			if (s.enabled == true) {
				s.enabled = false;
			}
		}
		Collider [] itemsInLayer2 = GameObject.Find("LevelSelect").GetComponentsInChildren<Collider>();
		foreach (Collider s in itemsInLayer2) {
			if (s.enabled == false) {
				s.enabled = true;
			}
		}
	}
}

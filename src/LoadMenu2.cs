/*
 * Behaves like LoadMenu, returning to the main menu or loading scene 0, but the click only acts
 * when the stored end flag is 1.
 */
using UnityEngine;

public class LoadMenu2 : MonoBehaviour {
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
		// SelectLevel sets this flag to 0 when it loads a level, so clicks are ignored until the
		// flag becomes 1 again.
		if(PlayerPrefs.GetInt("end") == 1){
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
			Application.LoadLevel(0);
		}
		}
	}
}

/*
 * Persists across scene loads and, while Unity reports that a level is loading, draws
 * loadingTexture stretched over the whole screen.
 */
using UnityEngine;

public class Loading : MonoBehaviour {
 
	 public Texture loadingTexture;
	 bool loading = true;
	
	    void Awake(){
	    DontDestroyOnLoad (gameObject);
	
	}
	
	void Update () {
		if(Application.isLoadingLevel){
			loading = true;
		}else{
			loading = false;
		}
	}
	
	void OnGUI(){
		GUI.depth = 1;
		if(loading == true){
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), loadingTexture, ScaleMode.StretchToFill);
		}
	}
}

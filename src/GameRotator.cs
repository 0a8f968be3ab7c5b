/*
 * Shows one randomly chosen image as a clickable button over an optional background, opening the
 * market details page for the link at the same index.
 */
using UnityEngine;

public class GameRotator : MonoBehaviour {
	public Texture2D[] images;
	public string[] links;
	
	public Texture2D backgroundTexture;
	
	public GUIStyle freeStyle;
	public GUIStyle imageStyle;
	
	private int randomNumber;
	
	// Use this for initialization
	void Start () {
		// The index is drawn from links.Length, so images must have at least as many entries as
		// links.
		randomNumber = Random.Range(0, links.Length);
	}
	
	void Awake(){
		randomNumber = Random.Range(0, links.Length);
	}
	public void Show(int x, int y,int width,int height){
		if(backgroundTexture){
			Rect bgcRect = Helper.OffsetRect(x, y, width, height);
			GUI.DrawTexture(bgcRect, backgroundTexture);
		}
		
		Rect iRect = Helper.OffsetRect(x+25, y+13, width-50, 180);
		bool clicked = GUI.Button(iRect, images[randomNumber], imageStyle);
		
		if(clicked){
			Application.OpenURL("market://details?id=com."+links[randomNumber]);
		}
	}
}

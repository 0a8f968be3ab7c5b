/*
 * Static GUI scaling helpers: ResizeGUI maps a virtual resolution onto the real screen and stores
 * the ratio that CenterRect and OffsetRect divide by, so it must run first.
 */
using UnityEngine;

public class Helper : MonoBehaviour {
	
	public static Vector2 resizeRatio;
	static Matrix4x4 defaultMatrix;
	
	public static Rect CenterRect(int width, int height){
		return new Rect(Screen.width/resizeRatio.x/2-width/2, Screen.height/resizeRatio.y/2-height/2, width, height);
	}
	
	/// <summary>
	/// Offsets from the virtual screen centre: on a 1600x960 screen after ResizeGUI(800,480), x is
	/// 400 plus offsetX.
	/// </summary>
	public static Rect OffsetRect(int offsetX, int offsetY, int width, int height){
		return new Rect(Screen.width/resizeRatio.x/2+offsetX, Screen.height/resizeRatio.y/2+offsetY, width, height);
	}
	
	public static void ResizeGUI(int width, int height){
		defaultMatrix = GUI.matrix;
		resizeRatio = new Vector2((float)Screen.width/width, (float)Screen.height/height);
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(resizeRatio.x, resizeRatio.y, 1));
	}
	
	public static void ResetGUI(){
		GUI.matrix = defaultMatrix;
	}
	
	public static void Setup(){
		Screen.sleepTimeout=(SleepTimeout.NeverSleep);
	}
}

using UnityEngine;

/// <summary>
/// Relays a click to Zoom on the Player object's GunHanddle component.
/// </summary>
public class Zoom : MonoBehaviour {
	private GunHanddle gunHandle;
	
	void Start(){
		gunHandle = GameObject.Find("Player").GetComponent<GunHanddle>();
	}
	
	void OnClick(){
		gunHandle.Zoom();
	}
}

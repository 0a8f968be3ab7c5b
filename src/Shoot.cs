using UnityEngine;

/// <summary>
/// Relays a click to Shoot on the Player object's GunHanddle component.
/// </summary>
public class Shoot : MonoBehaviour {
	private GunHanddle gunHandle;
	
	void Start(){
		gunHandle = GameObject.Find("Player").GetComponent<GunHanddle>();
	}
	
	void OnClick(){
		gunHandle.Shoot();
	}
}

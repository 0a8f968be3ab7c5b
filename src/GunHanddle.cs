using UnityEngine;

/// <summary>
/// The player's gun: shoots along the FPS camera's aim and zooms its scope.
/// </summary>
public class GunHanddle : MonoBehaviour {
	public Gun CurrentGun = new Gun();
	Camera fpsCamera;
	
	void Start () {
		fpsCamera = GameObject.Find("FPSCamera").camera;
	}
	
	void Update () {
		fpsCamera.fieldOfView = CurrentGun.Zooming ? CurrentGun.zoomFieldOfView : 60;
	}
	
	public void Shoot () {
		RaycastHit hit;
		if (Physics.Raycast(fpsCamera.transform.position, fpsCamera.transform.forward, out hit, CurrentGun.range)) {
			AnimalController animal = hit.collider.GetComponent<AnimalController>();
			if (animal != null) {
				animal.Hit(CurrentGun.damage);
			}
		}
	}
	
	public void Zoom () {
		CurrentGun.Zooming = !CurrentGun.Zooming;
	}
	
	/// <summary>
	/// Steps the scope's field of view, within UIController's pinch range of 10 to 30.
	/// </summary>
	public void ZoomAdjust (int step) {
		CurrentGun.zoomFieldOfView = Mathf.Clamp(CurrentGun.zoomFieldOfView + step, 10f, 30f);
	}
}

public class Gun {
	public bool Zooming;
	public int damage = 1;
	public float zoomFieldOfView = 20f;
	public float range = 1000f;
}

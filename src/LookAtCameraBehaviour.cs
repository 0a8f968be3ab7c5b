#region Namespaces

using UnityEngine;

#endregion

public class LookAtCameraBehaviour : MonoBehaviour
{
    
	// Use this for initialization
	void Start ()
	{
	    
	}

    // Update is called once per frame
    void Update()
    {
        if (Camera.main == null) return;
        // Using its own height keeps the object upright, turning only around the vertical axis.
        transform.LookAt(new Vector3(Camera.main.transform.position.x, transform.position.y, Camera.main.transform.position.z));
    }
}

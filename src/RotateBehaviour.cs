#region Namespaces

using UnityEngine;

#endregion

public class RotateBehaviour : MonoBehaviour
{
    public Vector3 RotationAmount;
    
	// Use this for initialization
	void Start ()
	{
	    
	}

    // Update is called once per frame
    void Update()
    {
        // Degrees per second on each axis; deltaTime keeps speed independent of frame rate.
        transform.Rotate(RotationAmount*Time.deltaTime);
    }
}

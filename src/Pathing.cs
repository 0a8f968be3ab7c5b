using UnityEngine;

/// <summary>
/// Declares a component type that has no members of its own.
/// </summary>
public class Pathing : MonoBehaviour {	
}

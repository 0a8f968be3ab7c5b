/*
 * Marks a numbered waypoint and draws a red editor sphere when selected.
 */
#region Namespaces

using UnityEngine;

#endregion

public class Waypoint : MonoBehaviour
{
	public int num;
	void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(transform.position, 0.5f);
	}
}

using UnityEngine;

/// <summary>
/// Attach a prefab where you put this script.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	public InvBaseItem.Slot slot;

	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Attach a new child game object using the specified prefab.
	/// </summary>

	public GameObject Attach (GameObject prefab)
	{
		// Passing the prefab that is already attached does nothing and returns the existing child.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;

			// Only one child is kept. A new or null prefab removes the old one.
			if (mChild != null) Destroy(mChild);

			if (mPrefab != null)
			{
				Transform t = transform;
				mChild = Instantiate(mPrefab, t.position, t.rotation) as GameObject;

				Transform ct = mChild.transform;
				ct.parent = t;
				// Reset after parenting so the model sits exactly on the point, with its rotation
				// and unit scale.
				ct.localPosition = Vector3.zero;
				ct.localRotation = Quaternion.identity;
				ct.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}

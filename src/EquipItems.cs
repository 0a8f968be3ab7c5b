using UnityEngine;

/// <summary>
/// Equips the specified list of items on the player.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment ei = GetComponent<InvEquipment>();
			// Adds the equipment component if the object has none, so the items always have a
			// target.
			if (ei == null) ei = gameObject.AddComponent<InvEquipment>();

			int max = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem bi = InvDatabase.FindByID(id);

				if (bi != null)
				{
					InvGameItem gi = new InvGameItem(id, bi);
					// The int overload of Random.Range excludes the max, so quality is 0–11.
					gi.quality = (InvGameItem.Quality)Random.Range(0, max);
					gi.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
					ei.Equip(gi);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}

		// Destroy this component as it's no longer needed
		Destroy(this);
	}
}

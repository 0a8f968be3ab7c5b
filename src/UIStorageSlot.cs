using UnityEngine;

/// <summary>
/// Example script showing how to set up a storage slot.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	public int slot = 0;

	/// <summary>
	/// Retrieve the item from the storage's slot.
	/// </summary>

	override protected InvGameItem observedItem
	{
		get
		{
			// With no storage assigned, the slot reads as empty.
			if (storage != null) return storage.GetItem(slot);
			return null;
		}
	}

	/// <summary>
	/// Replace the storage's slot item.
	/// </summary>

	override protected InvGameItem Replace (InvGameItem item)
	{
		// Without storage the item is returned unchanged, so the caller keeps holding it.
		if (storage != null) return storage.Replace(slot, item);
		return item;
	}
}

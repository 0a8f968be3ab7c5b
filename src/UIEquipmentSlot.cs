using UnityEngine;

/// <summary>
/// Example script showing how to set up an equipment slot.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	/// <summary>
	/// Get the inventory item by querying the equipment.
	/// </summary>

	override protected InvGameItem observedItem
	{
		get
		{
			// With no equipment assigned, the slot shows as empty.
			if (equipment != null) return equipment.GetItem(slot);
			return null;
		}
	}

	/// <summary>
	/// Replace the currently equipped item.
	/// </summary>

	override protected InvGameItem Replace (InvGameItem item)
	{
		// Without equipment the offered item is handed straight back, so the caller keeps it and
		// nothing is lost.
		if (equipment != null) return equipment.Replace(slot, item);
		return item;
	}
}

// Small working replacement for the NGUI classes the scripts use, written from their callers:
// labels, panels, and the inventory example's items, database, equipment, storage and slots.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

/// <summary>Shown while enabled.</summary>
public class UIPanel : MonoBehaviour { }

public static class NGUITools
{
	/// <summary>Both ends included.</summary>
	public static int RandomRange (int min, int max) => Random.Range(min, max + 1);
}

public class InvBaseItem
{
	public enum Slot { None, Weapon }

	public string name;
	public Slot slot;
	public int minItemLevel = 1;
	public int maxItemLevel = 1;
	public GameObject attachment;
}

public class InvGameItem
{
	public enum Quality { Junk, Poor, Plain, Fair, Good, Fine, Superior, Rare, Epic, Heroic, Mythic, Legendary }

	public int id;
	public InvBaseItem baseItem;
	public Quality quality;
	public int itemLevel;

	public InvGameItem (int id, InvBaseItem baseItem)
	{
		this.id = id;
		this.baseItem = baseItem;
	}

	public override string ToString () => baseItem.name + " (" + quality + ", level " + itemLevel + ")";
}

public class InvDatabase : MonoBehaviour
{
	static readonly List<InvDatabase> mList = new List<InvDatabase>();

	public List<InvBaseItem> items = new List<InvBaseItem>();

	/// <summary>The databases awake in the scene.</summary>
	public static List<InvDatabase> list
	{
		get
		{
			mList.RemoveAll(db => !db);
			return mList;
		}
	}

	void Awake () { mList.Add(this); }

	/// <summary>The ID is the item's index in the first database.</summary>
	public static InvBaseItem FindByID (int id)
	{
		List<InvDatabase> dbs = list;
		return dbs.Count > 0 && id >= 0 && id < dbs[0].items.Count ? dbs[0].items[id] : null;
	}
}

public class InvEquipment : MonoBehaviour
{
	public InvGameItem[] equippedItems = new InvGameItem[System.Enum.GetValues(typeof(InvBaseItem.Slot)).Length];

	public InvGameItem Equip (InvGameItem item) => Replace(item.baseItem.slot, item);

	/// <summary>Stores the item in the slot, shows its prefab there, and returns the one it displaces.</summary>
	public InvGameItem Replace (InvBaseItem.Slot slot, InvGameItem item)
	{
		InvGameItem previous = equippedItems[(int)slot];
		equippedItems[(int)slot] = item;
		foreach (InvAttachmentPoint point in gameObject.GetComponentsInChildren<InvAttachmentPoint>())
			if (point.slot == slot) point.Attach(item != null ? item.baseItem.attachment : null);
		return previous;
	}

	public InvGameItem GetItem (InvBaseItem.Slot slot) => equippedItems[(int)slot];
}

public class UIItemStorage : MonoBehaviour
{
	public int maxItemCount = 8;
	public InvGameItem[] items;

	void Awake () { items = new InvGameItem[maxItemCount]; }

	public InvGameItem GetItem (int slot) => slot < items.Length ? items[slot] : null;

	/// <summary>Returns the item displaced, or the one offered when there is no such place.</summary>
	public InvGameItem Replace (int slot, InvGameItem item)
	{
		if (slot >= items.Length) return item;
		InvGameItem previous = items[slot];
		items[slot] = item;
		return previous;
	}
}

public abstract class UIItemSlot : MonoBehaviour
{
	/// <summary>The one item held in hand, shared by all slots.</summary>
	public static InvGameItem held;

	abstract protected InvGameItem observedItem { get; }

	abstract protected InvGameItem Replace (InvGameItem item);

	void OnClick () { held = Replace(held); }
}

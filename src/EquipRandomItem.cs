/*
 * Picks a random item from the first item database and equips it when clicked, giving it a random
 * quality from 0 to 11 and a level within the item's own range.
 */
using UnityEngine;

/// <summary>
/// Equips a random item on the player.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;
		var items = InvDatabase.list[0].items;
		if (items.Count == 0) return;

		int max = 12;
		int itemIndex = Random.Range(0, items.Count);
		var baseItem = items[itemIndex];
		var item = new InvGameItem(itemIndex, baseItem);

		item.quality = (InvGameItem.Quality)Random.Range(0, max);
		item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);

		equipment.Equip(item);
	}
}

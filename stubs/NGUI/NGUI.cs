// Stands in for the UI toolkit add-on: labels, item slots and its small inventory example (equipment, items, databases).
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public static class NGUITools
{
	// Both bounds included.
	public static int RandomRange(int min, int max)
	{
		return min >= max ? min : Random.Range(min, max + 1);
	}
}

// A slot showing an item; a click swaps the item held by the pointer with the slot's.
public abstract class UIItemSlot : MonoBehaviour
{
	public static InvGameItem held;
	public UILabel label;

	static UIItemSlot() { Player.Resetting += delegate { held = null; }; }

	protected abstract InvGameItem observedItem { get; }
	protected abstract InvGameItem Replace(InvGameItem item);

	public void Update()
	{
		InvGameItem item = observedItem;
		if (label != null) label.text = item != null ? item.name : "";
	}

	public void OnClick() { held = Replace(held); }
}

[System.Serializable]
public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield, Body, Shoulders, Bracers, Boots, Trinket }

	public int id16;
	public string name;
	public Slot slot;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
}

public class InvGameItem
{
	public enum Quality { Broken, Cracked, Worn, Plain, Sturdy, Fine, Polished, Superior, Rare, Enchanted, Epic, Legendary }

	public int id;
	public InvBaseItem baseItem;
	public Quality quality = Quality.Sturdy;
	public int itemLevel = 1;

	public InvGameItem(int id, InvBaseItem bi) { this.id = id; baseItem = bi; }

	public string name { get { return baseItem != null ? baseItem.name : null; } }
}

public class InvEquipment : MonoBehaviour
{
	public InvGameItem[] items = new InvGameItem[8];

	// Puts the item into its base item's slot; returns what was there.
	public InvGameItem Equip(InvGameItem item)
	{
		return item != null && item.baseItem != null ? Replace(item.baseItem.slot, item) : item;
	}

	// An item for another slot is refused (given back).
	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
	{
		if (slot == InvBaseItem.Slot.None || (item != null && (item.baseItem == null || item.baseItem.slot != slot))) return item;
		InvGameItem prev = items[(int)slot];
		items[(int)slot] = item;
		return prev;
	}

	public InvGameItem GetItem(InvBaseItem.Slot slot) { return items[(int)slot]; }
}

public class InvDatabase : MonoBehaviour
{
	public int databaseID;
	public List<InvBaseItem> items = new List<InvBaseItem>();

	// The databases on active objects.
	public static InvDatabase[] list { get { return FindObjectsOfType<InvDatabase>(); } }

	// id = (databaseID << 16) | the item's id16.
	public static InvBaseItem FindByID(int id)
	{
		foreach (InvDatabase db in list)
			if (db.databaseID == (id >> 16))
				foreach (InvBaseItem bi in db.items)
					if (bi.id16 == (id & 0xFFFF)) return bi;
		return null;
	}
}

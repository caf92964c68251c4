using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Slightly modified version of the EquipItems script that equips a completely random item every time you click on the object it's attached to.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		// Clicks do nothing until equipment is assigned.
		if (equipment == null) return;

		// Items are drawn only from the first database.
		List<InvBaseItem> items = InvDatabase.list[0].items;
		if (items.Count == 0) return;

		// The int overload of Random.Range excludes 12, so quality is 0 to 11.
		int itemQualityCount = 12;

		// Find a random item
		int index = Random.Range(0, items.Count);
		InvBaseItem bi = items[index];

		// Create this item
		InvGameItem gi = new InvGameItem(index, bi);

		// Assign a random quality and item level to it
		gi.quality = (InvGameItem.Quality)Random.Range(0, itemQualityCount);
		gi.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);

		// Equip it
		equipment.Equip(gi);
	}
}

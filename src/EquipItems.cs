using UnityEngine;

/// <summary>
/// Simple example script that equips a predetermined set of items.
/// This script is designed to let you see how some of them would look all at once.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		// An empty or unset list still reaches Destroy, so the component removes itself after
		// Start either way.
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment equipment = GetComponent<InvEquipment>();
			// Added when missing so the items always have equipment to go on.
			if (equipment == null) equipment = gameObject.AddComponent<InvEquipment>();

			// The int overload of Random.Range excludes its upper bound, so quality is 0 to 11.
			int itemQualityCount = 12;

			// Go through the entire list of items
			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem bi = InvDatabase.FindByID(id);

				if (bi != null)
				{
					// Create this item
					InvGameItem gi = new InvGameItem(id, bi);

					// Assign a random quality and item level to it
					gi.quality = (InvGameItem.Quality)Random.Range(0, itemQualityCount);
					gi.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);

					// Equip the item
					equipment.Equip(gi);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}

		// No need for this script once the items have been equipped
		Destroy(this);
	}
}

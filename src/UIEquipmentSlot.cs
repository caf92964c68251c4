using UnityEngine;

/// <summary>
/// Specialized version of UIItemSlot designed to show a specific equipment slot.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	/// <summary>
	/// Read from the equipment each time, so the slot follows changes made elsewhere. With no
	/// equipment it shows nothing.
	/// </summary>
	protected override InvGameItem observedItem { get { return equipment != null ? equipment.GetItem(slot) : null; } }

	/// <summary>
	/// Convenience function that swaps the specified item with whatever's in this slot.
	/// </summary>

	protected override InvGameItem Replace (InvGameItem item) { return (equipment != null) ? equipment.Replace(slot, item) : item; }
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// An example script showing how to add a contraption to the character.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	// Just a quick example -- when the user clicks on this object, a random
	// item is selected from database #0 and added to the character's inventory.
	void OnClick ()
	{
		if (equipment == null) return;
		List<InvBaseItem> items = InvDatabase.list[0].items;
		// Random.Range(0, 0) returns 0, so without this guard items[0] would throw on an empty
		// list.
		if (items.Count == 0) return;

		// Integer Random.Range excludes 12, giving qualities 0 to 11.
		int maxQuality = 12;
		int id = Random.Range(0, items.Count);
		InvBaseItem template = items[id];
		InvGameItem item = new InvGameItem(id, template);
		item.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);
		item.itemLevel = NGUITools.RandomRange(template.minItemLevel, template.maxItemLevel);
		equipment.Equip(item);
	}
}

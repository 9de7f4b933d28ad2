/*
 * Equips the character with one item for each ID in itemIDs when the scene starts, then removes
 * this component. IDs that resolve to a database template become game items with a random quality
 * and a level inside the template's range. IDs that don't resolve only log a warning.
 */
using UnityEngine;

/// <summary>
/// Example script showing how to use several items at once.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment equip = GetComponent<InvEquipment>();
			// An equipment component is added when none exists, so Equip always has a target.
			if (equip == null) equip = gameObject.AddComponent<InvEquipment>();

			int maxQuality = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem template = InvDatabase.FindByID(id);

				if (template != null)
				{
					InvGameItem item = new InvGameItem(id, template);
					// Integer Random.Range excludes its upper bound, so quality is an index from 0
					// through 11.
					item.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);
					item.itemLevel = NGUITools.RandomRange(template.minItemLevel, template.maxItemLevel);
					equip.Equip(item);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}
		// This removes only this script, not the GameObject, and it runs even when itemIDs is
		// empty.
		Destroy(this);
	}
}

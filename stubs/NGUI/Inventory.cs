// Stand-in for NGUI's inventory example: item databases, item templates, items and equipment.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class InvBaseItem
{
    public enum Slot { None, Weapon, Shield, Body, Shoulders, Bracers, Boots, Trinket }
    public int id;
    public Slot slot;
    public int minItemLevel = 1;
    public int maxItemLevel = 50;
}

public class InvGameItem
{
    public enum Quality { Broken, Cursed, Damaged, Worn, Sturdy, Polished, Improved, Crafted, Superior, Enchanted, Epic, Legendary }
    public int id;
    public InvBaseItem baseItem;
    public Quality quality = Quality.Sturdy;
    public int itemLevel = 1;

    public InvGameItem(int id, InvBaseItem template) { this.id = id; baseItem = template; }
}

/// <summary>A database of item templates; every one in the scene is listed.</summary>
public class InvDatabase : MonoBehaviour
{
    public List<InvBaseItem> items = new List<InvBaseItem>();

    public static InvDatabase[] list { get { return FindObjectsOfType(typeof(InvDatabase)).Cast<InvDatabase>().ToArray(); } }

    public static InvBaseItem FindByID(int id)
    {
        return list.SelectMany(db => db.items).FirstOrDefault(item => item.id == id);
    }
}

/// <summary>What a character wears: one item per slot.</summary>
public class InvEquipment : MonoBehaviour
{
    public Dictionary<InvBaseItem.Slot, InvGameItem> equipped = new Dictionary<InvBaseItem.Slot, InvGameItem>();

    public InvGameItem Equip(InvGameItem item)
    {
        equipped.TryGetValue(item.baseItem.slot, out InvGameItem previous);
        equipped[item.baseItem.slot] = item;
        return previous;
    }
}

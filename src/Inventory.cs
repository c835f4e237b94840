/*
 * Counts items by kind in a dictionary, where a kind never added reads as zero, and adds or
 * removes by changing that count. Save writes the counts through TerrainGenerator's per-seed file
 * helpers. Start reloads them when the GameStarted pref is 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class Inventory : MonoBehaviour
{
    public Dictionary<Item, int> Bag = new Dictionary<Item, int>();

    public static string filename_inventory = "inventory.txt";

    void Start()
    {
        if (PlayerPrefs.GetInt("GameStarted") == 1)
        {
            Load();
        }
    }

    public void AddToBag(Item item, int quantity)
    {
        // Adding 2 Stone to 1 gives 3; a missing kind goes in as the quantity.
        Bag[item] = GetNumItemsOfType(item) + quantity;
    }

    public void RemoveFromBag(Item item, int quantity)
    {
        Bag[item] = GetNumItemsOfType(item) - quantity;
    }

    public int GetNumItemsOfType(Item item)
    {
        int quantity;
        // TryGetValue leaves quantity at 0 when the kind is absent.
        Bag.TryGetValue(item, out quantity);
        return quantity;
    }

    /// <summary>
    /// Each entry is two lines: the item's enum integer, then its count.
    /// </summary>
    public void Save()
    {
        List<float> values = new List<float>();
        foreach (var pair in Bag)
        {
            values.Add((int)pair.Key);
            values.Add(pair.Value);
        }
        TerrainGenerator.SaveValues(filename_inventory, values);
    }

    public void Load()
    {
        List<float> values = TerrainGenerator.LoadValues(filename_inventory);
        for (int i = 0; i + 1 < values.Count; i += 2)
        {
            // Load adds to whatever the bag already holds.
            AddToBag((Item)(int)values[i], (int)values[i + 1]);
        }
    }
}

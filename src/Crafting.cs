/*
 * Checks a recipe against the player's Inventory, spends its ingredients, then either bags an
 * arrow or places a building prefab loaded from Resources. Each placed building records its
 * Craftable, so Save can collect every object tagged Building into eight floats a building through
 * TerrainGenerator.SaveValues. Load rebuilds them from the same per-seed file, and Start calls it
 * only when the GameStarted pref is 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class Crafting : MonoBehaviour
{
    /// <summary>
    /// None means no blueprint is chosen; Craft returns at once on it.
    /// </summary>
    public Craftable CurrentBlueprint = Craftable.None;

    /// <summary>
    /// Craft reads this with the indexer, so a craftable with no entry throws KeyNotFoundException.
    /// </summary>
    public Dictionary<Craftable, List<Ingredient>> RecipeList = new Dictionary<Craftable, List<Ingredient>>
    {
        { Craftable.Arrow, new List<Ingredient> { new Ingredient(Item.Stick, 1), new Ingredient(Item.Stone, 1) } },
        { Craftable.TriceratopsSkull, new List<Ingredient> { new Ingredient(Item.Log, 2), new Ingredient(Item.Stone, 2) } }
    };

    public static string filename_buildings = "buildings.txt";

    void Start()
    {
        if (PlayerPrefs.GetInt("GameStarted") == 1)
        {
            Load();
        }
    }

    /// <summary>
    /// Uses nothing unless the bag holds every ingredient. Arrows go into the bag; any other
    /// craftable is a building placed 5 units in front of the player, on the ground.
    /// </summary>
    public void Craft(Craftable craftable)
    {
        if (craftable == Craftable.None)
        {
            return;
        }
        Inventory inventory = GetComponent<Inventory>();
        HUDMessage hud = GameObject.Find("HUD Message").GetComponent<HUDMessage>();
        string needed = "";
        bool enough = true;
        // This first pass only checks and builds the text, giving "TriceratopsSkull needs 2 Log 2
        // Stone" when short.
        foreach (Ingredient ingredient in RecipeList[craftable])
        {
            needed += " " + ingredient.Quantity + " " + ingredient.Item;
            enough &= inventory.GetNumItemsOfType(ingredient.Item) >= ingredient.Quantity;
        }
        if (!enough)
        {
            hud.ShowMessage(craftable + " needs" + needed);
            return;
        }
        foreach (Ingredient ingredient in RecipeList[craftable])
        {
            inventory.RemoveFromBag(ingredient.Item, ingredient.Quantity);
        }

        if (craftable == Craftable.Arrow)
        {
            inventory.AddToBag(Item.Arrow, 1);
        }
        else
        {
            // Yaw only, so the building stands upright whatever the pitch.
            Quaternion rotation = Quaternion.Euler(0, transform.eulerAngles.y, 0);
            // Five units along the flat forward: with yaw 90 the building lands 5 units along +x.
            Vector3 position = transform.position + rotation * Vector3.forward * 5;
            // y is set to 0, where a tile's ground top lies.
            Build(craftable, new Vector3(position.x, 0, position.z), rotation);
        }
        hud.ShowMessage("You made " + craftable);
    }

    private void Build(Craftable craftable, Vector3 position, Quaternion rotation)
    {
        GameObject building = Instantiate(Resources.Load("Buildings/" + craftable), position, rotation) as GameObject;
        // The stored blueprint is what Save writes back.
        building.GetComponent<Building>().OriginalBlueprint = craftable;
    }

    /// <summary>
    /// Eight lines a building: its craftable's integer, position x y z, rotation x y z w.
    /// </summary>
    public void Save()
    {
        List<float> values = new List<float>();
        foreach (GameObject building in GameObject.FindGameObjectsWithTag("Building"))
        {
            BuildingInfo info = new BuildingInfo(building.GetComponent<Building>().OriginalBlueprint, building.transform.position, building.transform.rotation);
            values.AddRange(new float[] { (int)info.Craftable, info.Loc.x, info.Loc.y, info.Loc.z, info.Rotation.x, info.Rotation.y, info.Rotation.z, info.Rotation.w });
        }
        TerrainGenerator.SaveValues(filename_buildings, values);
    }

    public void Load()
    {
        List<float> v = TerrainGenerator.LoadValues(filename_buildings);
        // The i + 7 test drops an incomplete last group: 17 values give two buildings.
        for (int i = 0; i + 7 < v.Count; i += 8)
        {
            Build((Craftable)(int)v[i], new Vector3(v[i + 1], v[i + 2], v[i + 3]), new Quaternion(v[i + 4], v[i + 5], v[i + 6], v[i + 7]));
        }
    }
}

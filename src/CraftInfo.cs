/*
 * Two plain value types: BuildingInfo holds a Craftable with a position and rotation, and
 * Ingredient holds an Item with a quantity.
 */
using UnityEngine;

public struct BuildingInfo
{
    public Craftable Craftable;
    public Vector3 Loc;
    public Quaternion Rotation;

    public BuildingInfo(Craftable craftable, Vector3 loc, Quaternion rotation)
    {
        Craftable = craftable;
        Loc = loc;
        Rotation = rotation;
    }
}

public struct Ingredient
{
    public Item Item;
    public int Quantity;

    public Ingredient(Item item, int quantity)
    {
        Item = item;
        Quantity = quantity;
    }
}

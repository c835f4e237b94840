/*
 * Holds a building's health and the craftable it came from.
 */
using UnityEngine;

public class Building : MonoBehaviour
{
    public int Health = 3;
    public Craftable OriginalBlueprint;
}

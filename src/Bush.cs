/*
 * A choppable bush. Each Chop subtracts damage from Health and plays a chop sound 0.4 s later.
 * When Health reaches zero, the bush is marked Felled, and Fell runs half a second later: it gives
 * random sticks and leaves to the Player's Inventory, records the position with the terrain
 * generator and destroys the bush.
 */
using UnityEngine;

public class Bush : MonoBehaviour
{
    public bool Felled = false;

    public float Health = 3;
    
    public void Chop(float damage)
    {
        Health -= damage;

        Invoke("ChopSound", 0.4f);

        if (Health <= 0)
        {
            Felled = true;

            Invoke("Fell", 0.5f);
        }
    }

    private void ChopSound()
    {
        GameObject.Find("Sound - Chop Bush").GetComponent<AudioSource>().Play();
    }

    private void Fell()
    {
        // Integer Random.Range excludes its maximum, so this gives 2–5 sticks and 4–7 leaves.
        int sticks = Random.Range(2, 6);
        int leaves = Random.Range(4, 8);
        GameObject.Find("HUD Message").GetComponent<HUDMessage>().ShowMessage(string.Format("You find {0} sticks and {1} leaves", sticks, leaves));
        Inventory inv = GameObject.Find("Player").GetComponent<Inventory>();
        inv.AddToBag(Item.Stick, sticks);
        inv.AddToBag(Item.Leaf, leaves);

        TerrainGenerator terrain = GameObject.Find("Terrain Generator").GetComponent<TerrainGenerator>();
        if (!terrain.IsVectorInList(transform.position))
        {
            terrain.FelledTrees.Add(transform.position);
        }

        Destroy(gameObject);
    }
}

/*
 * A mineable rock pile that mirrors the bush flow. Mine subtracts damage and queues a sound. At
 * zero Health, Finish runs after 0.5 s: it adds stones to the Player's Inventory, records the
 * position with the terrain generator and destroys the object.
 */
using UnityEngine;

public class Rocks : MonoBehaviour
{
    public bool Mined = false;

    public GameObject RockPrefab;
    
    public float Health = 3;
    
    public void Mine(float damage)
    {
        Health -= damage;

        Invoke("MineSound", 0.4f);

        if (Health <= 0)
        {
            Mined = true;

            Invoke("Finish", 0.5f);
        }
    }

    private void MineSound()
    {
        GameObject.Find("Sound - Chop").GetComponent<AudioSource>().Play();
    }

    private void Finish()
    {
        // The integer range excludes 8, so this gives 3–7 stones.
        int stones = Random.Range(3, 8);
        GameObject.Find("HUD Message").GetComponent<HUDMessage>().ShowMessage(string.Format("You gain {0} stones", stones));
        Inventory inv = GameObject.Find("Player").GetComponent<Inventory>();
        inv.AddToBag(Item.Stone, stones);
        
        TerrainGenerator terrain = GameObject.Find("Terrain Generator").GetComponent<TerrainGenerator>();
        // The position goes into the same FelledTrees list that trees and bushes use.
        if (!terrain.IsVectorInList(transform.position))
        {
            terrain.FelledTrees.Add(transform.position);
        }

        Destroy(gameObject);
    }
}

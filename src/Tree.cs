/*
 * A choppable tree with a falling animation. Chop reduces Health, and at zero it schedules Fall,
 * which sets isFalling so Update tips and sinks TreeObject each frame. Fall also plays a sound,
 * records the position with the terrain generator and schedules SpawnLogs six seconds later.
 * SpawnLogs places a log at each child marked "Log Spawn" and then destroys the tree.
 */
using UnityEngine;

public class Tree : MonoBehaviour
{
    public bool Felled = false;

    public GameObject LogPrefab;
    public Transform TreeObject;
    private bool isFalling = false;

    public float Health = 3;

    void Update()
    {
        if (isFalling)
        {
            // t is deltaTime*0.5, so at 60 fps about 0.8% of the remaining gap to a 60° z tilt
            // closes per frame. The x and y angles stay as they are.
            TreeObject.rotation = Quaternion.Lerp(TreeObject.rotation, Quaternion.Euler(TreeObject.transform.eulerAngles.x, TreeObject.transform.eulerAngles.y, 60), Time.deltaTime * 0.5f);
            // Lerping 0.05 of the way to a point 0.025 lower drops the trunk 0.00125 units per
            // frame, independent of deltaTime.
            TreeObject.position = Vector3.Lerp(TreeObject.position, new Vector3(TreeObject.position.x, TreeObject.position.y - 0.025f, TreeObject.position.z), 0.05f);
        }
    }
    
    public void Chop(float damage)
    {
        // Once Felled is set, further chops do nothing, so Fall is scheduled only once.
        if (Felled) return;

        Health -= damage;
        
        Invoke("ChopSound", 0.4f);

        if (Health <= 0)
        {
            Felled = true;
            
            Invoke("Fall", 0.5f);
        }
    }

    private void ChopSound()
    {
        GameObject.Find("Sound - Chop").GetComponent<AudioSource>().Play();
    }

    private void Fall()
    {
        Felled = true;
        isFalling = true;

        GameObject.Find("Sound - Fall").GetComponent<AudioSource>().Play();

        // The six-second delay lets the fall animation play before logs replace the tree.
        Invoke("SpawnLogs", 6);

        TerrainGenerator terrain = GameObject.Find("Terrain Generator").GetComponent<TerrainGenerator>();
        if (!terrain.IsVectorInList(transform.position))
        {
            terrain.FelledTrees.Add(transform.position);
        }
    }

    private void SpawnLogs()
    {
        for (int i = 0; i < TreeObject.childCount; i++)
        {
            Transform child = TreeObject.GetChild(i);
            // Only direct children of TreeObject with exactly this name spawn a log, each 2 units
            // above its marker.
            if (child.name == "Log Spawn")
            {
                Vector3 spawnLoc = new Vector3(child.position.x, child.position.y + 2, child.position.z);
                GameObject log = Instantiate(LogPrefab, spawnLoc, Quaternion.identity) as GameObject;
                log.transform.eulerAngles = new Vector3(90, 0, 90);
            }
        }

        Destroy(gameObject);
    }
}

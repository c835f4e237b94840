using UnityEngine;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// Keeps the tiles within TileRange of the player's tile, each filled from the seed and its
/// coordinates alone, so one seed always gives the same world.
/// </summary>
public class TerrainGenerator : MonoBehaviour
{
    public GameObject TreePrefab;
    public GameObject RockPrefab;
    public GameObject BushPrefab;
    public GameObject BerriesPrefab;
    public GameObject FlaxPrefab;

    public int TileSize = 50;
    public int TileRange = 2;

    /// <summary>
    /// Every cleared spot: felled trees, mined rocks, chopped bushes, eaten berries, picked flax.
    /// </summary>
    public List<Vector3> FelledTrees = new List<Vector3>();

    public static string filename_felledtrees = "felledtrees.txt";

    private List<Tile> tiles = new List<Tile>();
    private Transform player;
    private int playerTileX;
    private int playerTileZ;
    private System.Random random;
    private List<Vector3> spots = new List<Vector3>();

    void Start()
    {
        if (PlayerPrefs.GetInt("GameStarted") == 1)
        {
            List<float> values = LoadValues(filename_felledtrees);
            for (int i = 0; i + 2 < values.Count; i += 3)
            {
                FelledTrees.Add(new Vector3(values[i], values[i + 1], values[i + 2]));
            }
        }
        player = GameObject.Find("Player").transform;
        UpdateTiles();
    }

    void Update()
    {
        if (Mathf.RoundToInt(player.position.x / TileSize) != playerTileX || Mathf.RoundToInt(player.position.z / TileSize) != playerTileZ)
        {
            UpdateTiles();
        }
    }

    private void UpdateTiles()
    {
        playerTileX = Mathf.RoundToInt(player.position.x / TileSize);
        playerTileZ = Mathf.RoundToInt(player.position.z / TileSize);
        tiles.RemoveAll(tile =>
        {
            bool far = Mathf.Abs(tile.tileX - playerTileX) > TileRange || Mathf.Abs(tile.tileZ - playerTileZ) > TileRange;
            if (far)
            {
                Destroy(tile.gameObject);
            }
            return far;
        });
        for (int x = playerTileX - TileRange; x <= playerTileX + TileRange; x++)
        {
            for (int z = playerTileZ - TileRange; z <= playerTileZ + TileRange; z++)
            {
                if (!tiles.Exists(tile => tile.tileX == x && tile.tileZ == z))
                {
                    tiles.Add(MakeTile(x, z));
                }
            }
        }
    }

    /// <summary>
    /// The tile's centre is at (x, 0, z) * TileSize and its ground's top at y 0.
    /// </summary>
    private Tile MakeTile(int x, int z)
    {
        Tile tile = new Tile();
        tile.tileX = x;
        tile.tileZ = z;
        tile.gameObject = new GameObject("Tile " + x + " " + z);
        tile.gameObject.tag = "Terrain";
        tile.gameObject.layer = 3;
        tile.gameObject.transform.position = new Vector3(x * TileSize, 0, z * TileSize);
        BoxCollider ground = tile.gameObject.AddComponent<BoxCollider>();
        ground.center = new Vector3(0, -0.5f, 0);
        ground.size = new Vector3(TileSize, 1, TileSize);

        random = new System.Random(PlayerPrefs.GetInt("Seed") + x * 73856093 + z * 19349663);
        spots.Clear();
        Place(tile.gameObject.transform, TreePrefab, 5);
        Place(tile.gameObject.transform, RockPrefab, 2);
        Place(tile.gameObject.transform, BushPrefab, 2);
        Place(tile.gameObject.transform, BerriesPrefab, 1);
        Place(tile.gameObject.transform, FlaxPrefab, 1);
        return tile;
    }

    /// <summary>
    /// Spots are whole numbers, distinct within the tile, and drawn whether or not they were
    /// cleared, so the spots left keep their places.
    /// </summary>
    private void Place(Transform ground, GameObject prefab, int count)
    {
        for (int i = 0; i < count; i++)
        {
            Vector3 spot;
            do
            {
                spot = ground.position + new Vector3(random.Next(TileSize) - TileSize / 2, 0, random.Next(TileSize) - TileSize / 2);
            } while (spots.Contains(spot));
            spots.Add(spot);
            if (!IsVectorInList(spot))
            {
                GameObject thing = Instantiate(prefab, spot, Quaternion.identity) as GameObject;
                thing.transform.parent = ground;
            }
        }
    }

    public bool IsVectorInList(Vector3 vector)
    {
        return FelledTrees.Exists(felled => felled == vector);
    }

    public void Save()
    {
        List<float> values = new List<float>();
        foreach (Vector3 felled in FelledTrees)
        {
            values.AddRange(new float[] { felled.x, felled.y, felled.z });
        }
        SaveValues(filename_felledtrees, values);
    }

    public static string GetDocumentsPath()
    {
        // Each seed keeps its own save files.
        return Application.persistentDataPath + "/" + PlayerPrefs.GetInt("Seed");
    }

    /// <summary>
    /// Writes one value a line to this seed's file, as WeaponManager does.
    /// </summary>
    public static void SaveValues(string filename, List<float> values)
    {
        using (StreamWriter writer = new StreamWriter(File.Create(GetDocumentsPath() + "_" + filename)))
        {
            foreach (float value in values)
            {
                writer.WriteLine(value);
            }
        }
    }

    /// <summary>
    /// A missing file reads as empty; reading stops at the first blank line.
    /// </summary>
    public static List<float> LoadValues(string filename)
    {
        List<float> values = new List<float>();
        using (StreamReader reader = new StreamReader(new FileStream(GetDocumentsPath() + "_" + filename, FileMode.OpenOrCreate)))
        {
            string line;
            while (!string.IsNullOrEmpty(line = reader.ReadLine()))
            {
                values.Add(float.Parse(line));
            }
        }
        return values;
    }
}

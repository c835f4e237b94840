using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the host's own scenes as the host does, each test in a save folder of its own.</summary>
public abstract class Play : IDisposable
{
    protected string SaveFolder = Path.Combine(Path.GetTempPath(), "survival-tests", Guid.NewGuid().ToString());

    protected Play() { Host.Start(SaveFolder); }

    public void Dispose()
    {
        Time.timeScale = 1;
        Directory.Delete(SaveFolder, true);
    }

    protected static string Run(string command) { return Host.Run(command); }

    protected static void NewGame(int seed = 7)
    {
        Run("click New Game");
        Run("type Seed Input " + seed);
        Run("click Start");
    }

    protected static GameObject Find(string name) { return GameObject.Find(name); }
    protected static GameObject Player { get { return Find("Player"); } }
    protected static Inventory Bag { get { return Player.GetComponent<Inventory>(); } }
    protected static WeaponManager Weapons { get { return Player.GetComponent<WeaponManager>(); } }
    protected static PlayerController Controller { get { return Player.GetComponent<PlayerController>(); } }
    protected static TerrainGenerator Terrain { get { return Find("Terrain Generator").GetComponent<TerrainGenerator>(); } }
    protected static string Hud { get { return Find("HUD Message").GetComponent<UILabel>().text; } }
    protected static GameObject[] Tagged(string tag) { return GameObject.FindGameObjectsWithTag(tag); }

    /// <summary>Runs game time faster, for what the scripts time on the game clock.</summary>
    protected static void Fast(float gameSeconds)
    {
        Time.timeScale = 10;
        Run("wait " + gameSeconds / 10);
        Time.timeScale = 1;
    }

    /// <summary>Stands the player the distance before the target, facing it, with nothing else near;
    /// the creatures, which roam at random, go unless one is the target.</summary>
    protected static GameObject Approach(GameObject target, float distance = 2.5f, float pitch = 0)
    {
        Vector3 spot = target.transform.position;
        foreach (string tag in new[] { "Tree", "Rocks", "Bush", "Berries", "Flax", "Log", "Building" })
            foreach (GameObject other in Tagged(tag).Where(o => o != target && Vector3.Distance(o.transform.position, spot) < distance + 3))
                UnityEngine.Object.Destroy(other);
        if (target.tag != "Mob")
            foreach (GameObject mob in Tagged("Mob")) UnityEngine.Object.Destroy(mob);
        Player.transform.position = new Vector3(spot.x, 0, spot.z - distance);
        Player.transform.rotation = Quaternion.identity;
        Camera.main.transform.localRotation = Quaternion.Euler(pitch, 0, 0);
        Run("wait 0.02");
        return target;
    }

    /// <summary>One use of the held tool, after the attack cooldown.</summary>
    protected static void Hit()
    {
        Run("wait " + (Player.GetComponent<WeaponManager>().GetWeaponInfo().Speed / 1000 + 0.05f));
        Run("touch Action 0.05");
    }
}

/*
 * Tracks the weapons the player owns and which one is shown. Start optionally loads the saved
 * list, guarantees at least one entry and selects a weapon, and the N key cycles through the list.
 * SelectWeapon hides every child of WeaponsObject and activates the one matching the chosen
 * weapon. Static lookups map each weapon to fixed stats and an animation name. Save and Load store
 * the list as one enum number per line in a file beside the terrain generator's documents path.
 */
using UnityEngine;
using System.IO;
using System.Text;
using System.Collections.Generic;

public class WeaponManager : MonoBehaviour
{
    public Transform WeaponsObject;
    public Weapon SelectedWeapon;
    public List<Weapon> Weapons = new List<Weapon>();

    public static string filename_weapons = "weapons.txt";
    
    /// <summary>
    /// This index only ever increases. It is reduced modulo the list length when used, and
    /// SelectWeapon and AddWeapon do not change it.
    /// </summary>
    private int selectedWeaponIndex = 0;

    void Start ()
    {
        // The saved file is read only when the GameStarted preference is 1. Otherwise the list
        // keeps its inspector contents.
        if (PlayerPrefs.GetInt("GameStarted") == 1)
        {
            Load();
        }

        // Keeping the list non-empty makes Weapons[0] valid and prevents a modulo by zero in
        // NextWeapon.
        if (Weapons.Count == 0)
        {
            Weapons.Add(Weapon.None);
        }
        SelectWeapon(Weapons[0]);

        // This raises the index to 1, so the weapon actually shown is Weapons[1 % Count]. With
        // only None it stays None, and with [None, Axe] the Axe is shown.
        NextWeapon();
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.N))
        {
            NextWeapon();
        }
    }

    public void NextWeapon()
    {
        selectedWeaponIndex++;

        // For example, with three weapons and the index at 4, 4 % 3 selects Weapons[1].
        SelectWeapon(Weapons[selectedWeaponIndex % Weapons.Count]);
    }

    public WeaponInfo GetWeaponInfo()
    {
        return GetWeaponInfo(SelectedWeapon);
    }

    /// <summary>
    /// Each weapon has fixed stats. None and any unlisted value get all zeros.
    /// </summary>
    public static WeaponInfo GetWeaponInfo(Weapon weapon)
    {
        switch (weapon)
        {
            case Weapon.Bow:
                return new WeaponInfo(40, 1, 1, 1, 1000, 100);
            case Weapon.Spear:
                return new WeaponInfo(20, 1, 1, 10, 1250, 10);
            case Weapon.Flint:
                return new WeaponInfo(4, 2, 8, 20, 1000, 6);
            case Weapon.Axe:
                return new WeaponInfo(10, 20, 8, 20, 1000, 6);
            case Weapon.Machete:
                return new WeaponInfo(12, 5, 0, 34, 800, 6);
            case Weapon.PickAxe:
                return new WeaponInfo(5, 5, 25, 0, 1500, 6);
            default:
                return new WeaponInfo(0, 0, 0, 0, 0, 0);
        }
    }

    public void AddWeapon(Weapon weapon)
    {
        // Duplicates are skipped, but an already-owned weapon is still selected and the sound
        // still plays.
        if (!Weapons.Contains(weapon))
        {
            Weapons.Add(weapon);
        }

        SelectWeapon(weapon);

        GameObject.Find("Sound - Chop Bush").GetComponent<AudioSource>().Play();
    }

    public void SelectWeapon(Weapon weapon)
    {
        SelectedWeapon = weapon;

        // Every child is deactivated first, so at most one weapon model stays visible. None leaves
        // all of them hidden.
        for (int i = 0; i < WeaponsObject.childCount; i++)
        {
            WeaponsObject.GetChild(i).gameObject.SetActive(false);
        }
        if (weapon != Weapon.None)
        {
            GetWeaponObject(weapon).SetActive(true);
        }
    }
    
    /// <summary>
    /// Looks up a direct child by name. Unlisted weapons return null, which SelectWeapon avoids by
    /// skipping None.
    /// </summary>
    private GameObject GetWeaponObject(Weapon weapon)
    {
        switch (weapon)
        {
            case Weapon.Bow:
                return WeaponsObject.FindChild("Bow").gameObject;
            case Weapon.Spear:
                return WeaponsObject.FindChild("Spear").gameObject;
            case Weapon.Flint:
                return WeaponsObject.FindChild("Flint").gameObject;
            case Weapon.Axe:
                return WeaponsObject.FindChild("Axe").gameObject;
            case Weapon.Machete:
                return WeaponsObject.FindChild("Machete").gameObject;
            case Weapon.PickAxe:
                return WeaponsObject.FindChild("PickAxe").gameObject;
            default:
                return null;
        }
    }

    public void Save()
    {
        // File.Create overwrites any previous save. Each weapon is written as its integer enum
        // value on its own line.
        using (FileStream fs = File.Create(TerrainGenerator.GetDocumentsPath() + "_" + filename_weapons))
        {
            foreach (Weapon weapon in Weapons)
            {
                WriteToFile(fs, ((int)weapon).ToString());
                WriteToFile(fs, "\n");
            }
        }
        Debug.Log("Saved weapons.");
    }

    private void WriteToFile(FileStream fs, string val)
    {
        // GetBytes does not emit the byte-order mark, so only the text's UTF-8 bytes are written.
        byte[] info = new UTF8Encoding(true).GetBytes(val);
        fs.Write(info, 0, info.Length);
    }

    public void Load()
    {
        FileStream fStream = null;
        StreamReader sr = null;
        try
        {
            // OpenOrCreate creates an empty file if none exists, so a first load just reads
            // nothing.
            fStream = new FileStream(TerrainGenerator.GetDocumentsPath() + "_" + filename_weapons, FileMode.OpenOrCreate);
            sr = new StreamReader(fStream);

            while (true)
            {
                string line = sr.ReadLine();
                // Reading stops at end of file or at the first blank line. Any entries after a
                // blank line are ignored.
                if (string.IsNullOrEmpty(line))
                {
                    break;
                }
                if (line != string.Empty)
                {
                    // A non-numeric line makes int.Parse throw. The finally block still closes the
                    // reader and the stream.
                    int weaponNumber = int.Parse(line);
                    // Loaded weapons are appended to the existing list without clearing it or
                    // checking for duplicates.
                    Weapons.Add((Weapon)weaponNumber);
                }
            }
        }
        finally
        {
            if (sr != null)
            {
                sr.Close();
            }
            if (fStream != null)
            {
                fStream.Close();
            }
        }
    }

    public string GetWeaponAnimation()
    {
        return GetWeaponAnimation(SelectedWeapon);
    }

    /// <summary>
    /// Bow and Spear have their own animation names. Every other weapon, including None, uses
    /// MeleeAttack.
    /// </summary>
    public static string GetWeaponAnimation(Weapon weapon)
    {
        switch (weapon)
        {
            case Weapon.Bow:
                return "Shoot";
            case Weapon.Spear:
                return "Stab";
            default:
                return "MeleeAttack";
        }
    }

}

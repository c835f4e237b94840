// The host's part of Unity's editor: the two scenes and the prefabs, built in code with the names
// that the scripts look up. Art is a blank placeholder: objects with colliders and no meshes.
using System;
using UnityEngine;

/// <summary>
/// Builds each level's objects in code, using the names scripts and Host look up, and registers the
/// prefabs scripts load by path.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The position is local to the parent; with no parent the object sits at the root.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// UIButton is added before the script, so Host's click finds it and honours isEnabled; the
    /// script is returned for its fields to be set.
    /// </summary>
    static T Button<T>(string name, Transform parent) where T : Component
    {
        GameObject go = Make(name, parent);
        go.AddComponent<UIButton>();
        return go.AddComponent<T>();
    }

    /// <summary>
    /// The GUITexture's pixelInset is the screen rectangle whose centre Host's touch command
    /// presses; these get no UIButton.
    /// </summary>
    static T TouchButton<T>(string name, Transform parent, float x, float y, float width, float height) where T : Component
    {
        GameObject go = Make(name, parent);
        go.AddComponent<GUITexture>().pixelInset = new Rect(x, y, width, height);
        return go.AddComponent<T>();
    }

    static UILabel Label(string name, Transform parent, string text)
    {
        UILabel label = Make(name, parent).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    /// <summary>A prefab: a tagged object with a box collider standing on its pivot.</summary>
    static GameObject Prop(string name, string tag, float width, float height)
    {
        GameObject go = Make(name);
        go.tag = tag;
        BoxCollider box = go.AddComponent<BoxCollider>();
        // The centre is half the height up, so the box rests on the pivot: width 4 and height 3
        // span y 0 to 3.
        box.center = new Vector3(0, height / 2, 0);
        box.size = new Vector3(width, height, width);
        return PlayerLoop.MakePrefab(go);
    }

    public static void RegisterPrefabs()
    {
        // The arrow has no collider; Projectile moves it and destroys it on arrival.
        GameObject arrow = Make("Arrow");
        arrow.AddComponent<Projectile>();
        Resources.Register("Projectiles/Arrow", arrow);
        // Each Craftable but None and Arrow gets a prefab at Buildings/ plus its name, the path
        // Crafting.Build loads.
        foreach (Craftable craftable in Enum.GetValues(typeof(Craftable)))
        {
            if (craftable == Craftable.None || craftable == Craftable.Arrow) continue;
            // Crafting.Save finds buildings by this Building tag.
            GameObject building = Prop(craftable.ToString(), "Building", 4, 3);
            building.AddComponent<Building>();
            Resources.Register("Buildings/" + craftable, building);
        }
    }

    public static void MainMenu()
    {
        // Host.Show and CraftScreen look up UI Root by this name.
        GameObject root = Make("UI Root");
        MainMenuManager manager = root.AddComponent<MainMenuManager>();
        manager.MenuPanel = Make("Menu Panel", root.transform);
        Button<NewGame>("New Game", manager.MenuPanel.transform);
        Button<Continue>("Continue", manager.MenuPanel.transform);
        Button<Options>("Options", manager.MenuPanel.transform);
        Button<RemoveAds>("Remove Ads", manager.MenuPanel.transform);
        manager.SeedPanel = Make("Seed Panel", root.transform);
        // Host's type command finds the seed field by this name.
        Make("Seed Input", manager.SeedPanel.transform).AddComponent<UIInput>();
        Button<StartGame>("Start", manager.SeedPanel.transform);
        Button<BackButton>("Back", manager.SeedPanel.transform);
        manager.OptionsPanel = Make("Options Panel", root.transform);
        // One button per OptionsMeasure, named as in "Sensitivity Low".
        foreach (OptionsMeasure measure in Enum.GetValues(typeof(OptionsMeasure)))
            Button<SetSensitivity>("Sensitivity " + measure, manager.OptionsPanel.transform).Sensitivity = measure;
        // Two objects share the name Back, so which one a click by name reaches depends on which
        // panel is active.
        Button<BackButton>("Back", manager.OptionsPanel.transform);
        // Disabled at first, so Show skips it until it is enabled.
        Label("Loading Label", root.transform, "Loading...").enabled = false;
        Make("Store Manager").AddComponent<StoreManager>();
        Make("Ads").AddComponent<CallAds>();
    }

    public static void GameScene()
    {
        TerrainGenerator terrain = Make("Terrain Generator").AddComponent<TerrainGenerator>();
        terrain.TreePrefab = TreePrefab();
        terrain.RockPrefab = Prop("Rocks", "Rocks", 2, 2.5f);
        terrain.RockPrefab.AddComponent<Rocks>();
        terrain.BushPrefab = Prop("Bush", "Bush", 2, 2.5f);
        terrain.BushPrefab.AddComponent<Bush>();
        terrain.BerriesPrefab = Prop("Berries", "Berries", 1, 1);
        terrain.FlaxPrefab = Prop("Flax", "Flax", 1, 1);

        // CraftScreen and TerrainGenerator find the player by the name Player.
        GameObject player = Make("Player");
        player.tag = "Player";
        player.AddComponent<CharacterController>();
        player.AddComponent<AudioSource>();
        PlayerController controller = player.AddComponent<PlayerController>();
        WeaponManager weapons = player.AddComponent<WeaponManager>();
        player.AddComponent<Inventory>();
        player.AddComponent<Crafting>();
        player.AddComponent<MouseLook>();
        // The body turns on the X axis while the camera below pitches on Y.
        player.AddComponent<TouchLook>().axes = TouchLook.RotationAxes.MouseX;
        // The camera stands 2 units up as the player's child, so it moves and turns with the body.
        GameObject view = Make("Main Camera", player.transform, 0, 2, 0);
        view.tag = "MainCamera";
        view.AddComponent<Camera>();
        view.AddComponent<TouchLook>().axes = TouchLook.RotationAxes.MouseY;
        view.AddComponent<MouseLook>();
        view.AddComponent<HeadBob>().PlayerTransform = player.transform;
        // Show reports "Screen: grey" only while this effect is enabled.
        view.AddComponent<GrayscaleEffect>().enabled = false;
        controller.ArmsModel = Make("Arms", view.transform);
        controller.ArmsModel.AddComponent<Animation>();
        // One child per Weapon but None, named after it.
        weapons.WeaponsObject = Make("Weapons", view.transform).transform;
        foreach (Weapon weapon in Enum.GetValues(typeof(Weapon)))
            if (weapon != Weapon.None) Make(weapon.ToString(), weapons.WeaponsObject);
        Make("Projectile Source", player.transform, 0.3f, 1.8f, 0.5f);
        controller.ChoppingWoodChips = PlayerLoop.MakePrefab(Make("Wood Chips"));
        controller.ChoppingBushLeaves = PlayerLoop.MakePrefab(Make("Leaves"));
        controller.Blood = PlayerLoop.MakePrefab(Make("Blood"));
        controller.SwooshClip = new AudioClip { name = "Swoosh" };
        controller.BowClip = new AudioClip { name = "Bow" };

        // Sea sets Underwater once the camera's y is below this object's -5.
        Make("Sea", null, 0, -5, 0).AddComponent<Sea>().SeaColour = new Color(0, 0.3f, 0.4f);
        GameObject sun = Make("Sun", null, 0, 100, 0);
        DayNightCycle cycle = sun.AddComponent<DayNightCycle>();
        cycle.sun = sun.AddComponent<Light>();
        cycle.FogNight = new Color(0.05f, 0.05f, 0.15f);
        cycle.FogDay = new Color(0.6f, 0.75f, 0.9f);
        cycle.Sunbrightness = 0.5f;
        cycle.Modifier = 600;
        foreach (string sound in new[] { "Sound - Chop", "Sound - Chop Bush", "Sound - Fall" })
            Make(sound).AddComponent<AudioSource>();

        GameUI();
        Creature("Raptor", true, Item.None);
        Creature("Boar", false, Item.Flax);
        // Four drops, 5 units from the origin, one in each direction.
        Drop(Weapon.Axe, 0, 5);
        Drop(Weapon.PickAxe, 5, 0);
        Drop(Weapon.Bow, -5, 0);
        Drop(Weapon.Machete, 0, -5);
        Make("Interstitial").AddComponent<CallInterstitial>();
    }

    static GameObject TreePrefab()
    {
        // The tree's box is 1.5 wide and 6 tall; its two Log Spawn points sit 1 and 3 up the
        // trunk.
        GameObject tree = Prop("Tree", "Tree", 1.5f, 6);
        GameObject trunk = Make("Trunk", tree.transform);
        Make("Log Spawn", trunk.transform, 0, 1, 0);
        Make("Log Spawn", trunk.transform, 0, 3, 0);
        Tree script = tree.AddComponent<Tree>();
        script.TreeObject = trunk.transform;
        // A log is a 1 by 1 prop and keeps on the ground without tilting to it.
        script.LogPrefab = Prop("Log", "Log", 1, 1);
        KeepOnTopOfTerrain ground = script.LogPrefab.AddComponent<KeepOnTopOfTerrain>();
        ground.AlignWithNormal = false;
        return PlayerLoop.MakePrefab(tree);
    }

    /// <summary>The touch buttons' rectangles don't overlap; the right of the screen is left free for looking.
    /// Next Weapon comes before Action, since both clear the player's Attacking each frame.</summary>
    static void GameUI()
    {
        GameObject root = Make("UI Root");
        UIManager manager = root.AddComponent<UIManager>();
        manager.InventoryWindow = Make("Inventory Window", root.transform);
        manager.InventoryWindow.AddComponent<InventoryScreen>().BagLabel = Label("Bag", manager.InventoryWindow.transform, "");
        manager.RecipesWindow = Make("Recipes Window", root.transform);
        // Unlike the prefabs, Arrow gets a recipe here, with a button named as in "Craft Arrow".
        foreach (Craftable craftable in Enum.GetValues(typeof(Craftable)))
        {
            if (craftable == Craftable.None) continue;
            GameObject recipe = Make("Recipe " + craftable, manager.RecipesWindow.transform);
            recipe.AddComponent<CraftScreen>().Craftable = craftable;
            Button<CraftButton>("Craft " + craftable, recipe.transform);
        }
        manager.MenuWindow = Make("Menu Window", root.transform);
        Button<ResumeButton>("Resume", manager.MenuWindow.transform);
        Button<SaveButton>("Save", manager.MenuWindow.transform);
        Button<QuitButton>("Quit", manager.MenuWindow.transform);
        manager.DeathWindow = Make("Death Window", root.transform);
        Label("Death Message", manager.DeathWindow.transform, "You died");
        Button<TryAgainButton>("Try Again", manager.DeathWindow.transform);
        Button<ToggleInventory>("Inventory", root.transform);
        Button<ToggleRecipes>("Recipes", root.transform);
        Button<ToggleMenu>("Menu", root.transform);
        // The four rectangles form a cross with an empty middle: Left spans x 20 to 100, Forward
        // and Backwards x 100 to 180, Right x 180 to 260.
        TouchButton<MoveButton>("Forward", root.transform, 100, 200, 80, 80).Direction = MoveDirection.Forward;
        TouchButton<MoveButton>("Backwards", root.transform, 100, 40, 80, 80).Direction = MoveDirection.Backwards;
        TouchButton<MoveButton>("Left", root.transform, 20, 120, 80, 80).Direction = MoveDirection.Left;
        TouchButton<MoveButton>("Right", root.transform, 180, 120, 80, 80).Direction = MoveDirection.Right;
        // Next Weapon spans y 180 to 260 above Action's 40 to 160; Create spans x 1000 to 1120,
        // left of them.
        TouchButton<NextWeaponButton>("Next Weapon", root.transform, 1140, 180, 120, 80);
        TouchButton<ActionButton>("Action", root.transform, 1140, 40, 120, 120);
        TouchButton<CreateButton>("Create", root.transform, 1000, 40, 120, 120);
        Make("Health Bar", root.transform).AddComponent<UISlider>();
        Make("Energy Bar", root.transform).AddComponent<UISlider>();
        Label("HUD Message", root.transform, "").gameObject.AddComponent<HUDMessage>();
        // The flash texture covers the whole screen at its size when built.
        TouchButton<DamageIndicator>("DamageIndicator", root.transform, 0, 0, Screen.width, Screen.height);
    }

    /// <summary>An aggressive one is a carnivore; a peaceful one drops an item.</summary>
    static void Creature(string name, bool aggressive, Item drop)
    {
        GameObject go = Make(name);
        // The Mob tag puts creatures in Show's nearby list.
        go.tag = "Mob";
        Mob mob = go.AddComponent<Mob>();
        go.AddComponent<Animation>();
        go.GetComponent<CharacterController>().height = 3;
        go.GetComponent<KeepOnTopOfTerrain>().radius = 1.5f;
        go.GetComponent<KeepOnTopOfTerrain>().Continuous = true;
        mob.Aggressive = mob.Carnivore = aggressive;
        mob.Drop = drop;
        mob.Animation_Idle = "Idle";
        mob.Animation_Walk = "Walk";
        mob.Animation_Attack = "Attack";
        mob.Animation_Hit = "Hit";
        mob.Animation_Death = "Death";
    }

    static void Drop(Weapon weapon, float x, float z)
    {
        // Named as in "Axe Drop"; Show lists drops by their WeaponDrop, whatever the tag.
        GameObject go = Make(weapon + " Drop", null, x, 0, z);
        BoxCollider box = go.AddComponent<BoxCollider>();
        // A trigger 1 by 2 by 1, standing on the ground.
        box.isTrigger = true;
        box.center = new Vector3(0, 1, 0);
        box.size = new Vector3(1, 2, 1);
        go.AddComponent<WeaponDrop>().Weapon = weapon;
    }
}

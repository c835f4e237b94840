/*
 * Checks the game scene through the shared Play helpers. Each test begins with its own constructor
 * call to NewGame, sends text commands to Run, and then asserts on the player, the camera, the
 * bag, the HUD text or the screen text that Run("show") returns. xUnit makes a new instance of the
 * class for every test, so no test follows on from the state of another. The tests cover walking
 * and looking, gathering and felling, energy, tools, crafting and buildings, creatures, death and
 * retry, the pause menu, day and night, world generation and windows.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameSceneTests : Play
{
    public GameSceneTests() { NewGame(); }

    [Fact]
    public void Job07_MoveButtonsWalkAndTheCameraBobs()
    {
        // Records the camera's local height after each of 20 forward touches. Any height above
        // 2.01 shows the bob, because 2 is the resting height that the last assertion expects once
        // walking stops.
        var heights = Enumerable.Range(0, 20).Select(i => { Run("touch Forward"); return Camera.main.transform.localPosition.y; }).ToList();
        Assert.True(Player.transform.position.z > 1);
        Assert.Contains(heights, h => h > 2.01f);
        Run("touch Right 0.2");
        Assert.True(Player.transform.position.x > 1);
        // With no touch during the wait, the camera must be back at a local height of exactly 2.
        Run("wait 0.1");
        Assert.Equal(2, Camera.main.transform.localPosition.y);
    }

    [Fact]
    public void Job08_DraggingOnTheRightTurnsAndTilts()
    {
        // 15 is the starting horizontal sensitivity. MainMenuTests shows that the High option
        // doubles it to 30.
        Assert.Equal(15, Player.GetComponent<TouchLook>().sensitivityX);
        // eulerAngles always lie in 0 to 360, so these ranges also require a positive turn and a
        // positive tilt rather than a wrap below zero.
        Run("drag 20 -20 0.3");
        Assert.InRange(Player.transform.eulerAngles.y, 5, 120);
        Assert.InRange(Camera.main.transform.localEulerAngles.x, 5, 60.5f);
        float pitch = Camera.main.transform.localEulerAngles.x;
        // A drag whose vertical part is only 0.5 must leave the pitch exactly as it was.
        Run("drag 20 0.5 0.2");
        Assert.Equal(pitch, Camera.main.transform.localEulerAngles.x);
        float heading = Player.transform.eulerAngles.y;
        // DeltaAngle gives the shortest signed difference across the 360 wrap. Below -5, it means
        // this vertical drag of +20 lowered the pitch by more than 5 degrees, the opposite way
        // from the earlier drag of -20. The heading must not change.
        Run("drag 0 20 0.2");
        Assert.True(Mathf.DeltaAngle(pitch, Camera.main.transform.localEulerAngles.x) < -5);
        Assert.Equal(heading, Player.transform.eulerAngles.y);
    }

    [Fact]
    public void Job09_ChoppedTreeFallsAndItsLogsArePickedUp()
    {
        Weapons.AddWeapon(Weapon.Axe);
        GameObject tree = Approach(Tagged("Tree")[0]);
        Vector3 spot = tree.transform.position;
        Hit();
        Assert.True(tree.GetComponent<Tree>().Felled);
        // One axe hit costs 5 energy, so the player drops from a full 100 to 95.
        Assert.Equal(95, Controller.Energy);
        Fast(8);
        // The variable still refers to the tree, so this passes only if a destroyed object
        // compares equal to null.
        Assert.True(tree == null);
        Assert.True(Terrain.IsVectorInList(spot));
        GameObject log = Tagged("Log").First();
        // Puts a log 1.2 units ahead of the player and tilts the camera 45 degrees down, so that
        // the next hit is aimed at the log.
        log.transform.position = Player.transform.position + new Vector3(0, 0, 1.2f);
        Camera.main.transform.localRotation = Quaternion.Euler(45, 0, 0);
        Hit();
        Assert.Equal(1, Bag.GetNumItemsOfType(Item.Log));
        Assert.Equal("Picked up log", Hud);
    }

    [Fact]
    public void GatheringRocksBushesBerriesAndFlax()
    {
        // With no tool, attacking only shows the hint text.
        Controller.Attack();
        Assert.Equal("You should find something\nto use as a tool", Hud);
        Weapons.AddWeapon(Weapon.PickAxe);
        Approach(Tagged("Rocks")[0]);
        Hit();
        Run("wait 0.6");
        // Only a range of stones is checked, since the count is not fixed.
        Assert.InRange(Bag.GetNumItemsOfType(Item.Stone), 3, 7);
        Weapons.AddWeapon(Weapon.Machete);
        Approach(Tagged("Bush")[0]);
        Hit();
        Run("wait 0.6");
        Assert.InRange(Bag.GetNumItemsOfType(Item.Stick), 2, 5);
        Assert.InRange(Bag.GetNumItemsOfType(Item.Leaf), 4, 7);
        // Eating the berries from 12 energy must reach exactly 100, the full value.
        Controller.Energy = 12;
        GameObject berries = Approach(Tagged("Berries")[0], 1.2f, 45);
        Hit();
        Assert.Equal(100, Controller.Energy);
        // The eaten bush's position is now in the Terrain list, just as a felled tree's is.
        Assert.True(Terrain.IsVectorInList(berries.transform.position));
        Approach(Tagged("Flax")[0], 1.2f, 45);
        Hit();
        Assert.Equal(1, Bag.GetNumItemsOfType(Item.Flax));
    }

    [Fact]
    public void EnergyRunsLowWarnsAndAtZeroBlocksWork()
    {
        Weapons.AddWeapon(Weapon.Axe);
        GameObject tree = Approach(Tagged("Tree")[0]);
        // Gives the tree 1000 health so that it cannot fall during this test.
        tree.GetComponent<Tree>().Health = 1000;
        Controller.Energy = 12;
        Hit();
        // 12 minus the 5 energy a hit costs gives 7, and the low-energy warning shows at that
        // level.
        Assert.Equal(7, Controller.Energy);
        Assert.Equal("You are low on energy\nEat something or rest by a fire", Hud);
        Controller.Energy = 0;
        Hit();
        // The first hit took 20 health. At zero energy the second hit takes none, so health stays
        // at 980.
        Assert.Equal(1000 - 20, tree.GetComponent<Tree>().Health);
    }

    [Fact]
    public void Job10_WalkingOverADropPicksTheToolAndButtonsCycleThem()
    {
        Run("touch Forward 0.7");
        // The weapon list starts with None, and the Axe is added when it is picked up.
        Assert.Equal(new[] { Weapon.None, Weapon.Axe }, Weapons.Weapons);
        Assert.Null(Find("Axe Drop"));
        Assert.Contains("Holding: Axe", Run("show"));
        // From Axe, N wraps round to None, the first entry.
        Run("key N");
        Assert.Equal(Weapon.None, Weapons.SelectedWeapon);
        Assert.Contains("Holding: nothing", Run("show"));
        Run("touch Next Weapon");
        Assert.Equal(Weapon.Axe, Weapons.SelectedWeapon);
    }

    [Fact]
    public void Job11_TheBowSpendsAnArrowAndOneFliesOrSaysThereAreNone()
    {
        Weapons.AddWeapon(Weapon.Bow);
        Hit();
        Assert.Equal("You must craft some arrows", Hud);
        Bag.AddToBag(Item.Arrow, 2);
        Hit();
        // One of the two arrows is spent.
        Assert.Equal(1, Bag.GetNumItemsOfType(Item.Arrow));
        GameObject arrow = Find("Arrow(Clone)");
        float start = arrow.transform.position.z;
        Run("wait 0.1");
        // Moving more than 2 units along z in a 0.1 second wait means the arrow travels faster
        // than 20 units a second.
        Assert.True(arrow.transform.position.z > start + 2);
        Fast(3);
        Assert.True(arrow == null);
    }

    [Fact]
    public void Job12_InventoryWindowListsTheBagOrEmpty()
    {
        Run("click Inventory");
        // The inventory window shows "Empty" both before anything is added and after the bag is
        // emptied again.
        Assert.Contains("Bag: Empty", Run("show"));
        Bag.AddToBag(Item.Stick, 2);
        Assert.Contains("Bag: Stick x 2", Run("show"));
        Bag.RemoveFromBag(Item.Stick, 2);
        Assert.Contains("Bag: Empty", Run("show"));
        Run("click Inventory");
        Assert.Contains("Open: \n", Run("show"));
    }

    [Fact]
    public void Job13_CraftingArrowsAndABuildingThatIsTakenDownAgain()
    {
        Run("click Recipes");
        Run("click Craft Arrow");
        // Picking a recipe closes the window and offers Create.
        Assert.Contains("Open: \n", Run("show"));
        Assert.Contains("Create", Run("show"));
        Bag.AddToBag(Item.Stick, 1);
        Run("key V");
        // With 1 Stick and no Stone, V only reports the recipe and uses nothing up.
        Assert.Equal("Arrow needs 1 Stick 1 Stone", Hud);
        Assert.Equal(1, Bag.GetNumItemsOfType(Item.Stick));
        Bag.AddToBag(Item.Stone, 3);
        Run("key V");
        // With 1 Stick and 3 Stones, V makes 1 arrow and uses up the stick.
        Assert.Equal(1, Bag.GetNumItemsOfType(Item.Arrow));
        Assert.Equal(0, Bag.GetNumItemsOfType(Item.Stick));
        Run("click Recipes");
        Run("click Craft TriceratopsSkull");
        Bag.AddToBag(Item.Log, 2);
        Approach(Tagged("Tree")[0], 8);
        Run("touch Create");
        GameObject building = Tagged("Building").Single();
        // The building stands 5 units ahead of the player along z, within 0.01.
        Assert.True(Vector3.Distance(building.transform.position, Player.transform.position + new Vector3(0, 0, 5)) < 0.01f);
        Assert.Equal(0, Bag.GetNumItemsOfType(Item.Log));
        Weapons.AddWeapon(Weapon.Axe);
        // Three axe hits take the building down and give back both logs.
        for (int i = 0; i < 3; i++) Hit();
        Assert.True(building == null);
        Assert.Equal(2, Bag.GetNumItemsOfType(Item.Log));
        Assert.Equal("Reclaimed materials", Hud);
    }

    [Fact]
    public void Job14_CreaturesChaseBiteFightDieDropAndComeBack()
    {
        GameObject raptor = Find("Raptor"), boar = Find("Boar");
        // Puts the raptor 4 units ahead of the player and 1.5 units up, then aims it at the
        // player.
        raptor.transform.position = Player.transform.position + new Vector3(0, 1.5f, 4);
        raptor.GetComponent<Mob>().SetTarget(Player);
        // Waits in steps of 0.02, at most 100 of them, until the first bite. One bite takes
        // exactly 10 health.
        for (int i = 0; i < 100 && Controller.Health == 100; i++) Run("wait 0.02");
        Assert.Equal(90, Controller.Health);
        Assert.Contains("DamageIndicator", Run("show"));
        boar.GetComponent<Mob>().Wander = false;
        // Stops the boar wandering and sets the raptor fighting it at (40, 40), away from the
        // player, so that both take damage.
        boar.transform.position = new Vector3(40, 1.5f, 40);
        raptor.transform.position = new Vector3(42, 1.5f, 40);
        raptor.GetComponent<Mob>().SetTarget(boar);
        Run("wait 2");
        Assert.True(boar.GetComponent<Mob>().Health < 100);
        Assert.True(raptor.GetComponent<Mob>().Health < 100);
        raptor.GetComponent<Mob>().SetTarget(Player);
        raptor.transform.position = new Vector3(140, 1.5f, 140);
        boar.GetComponent<Mob>().SetTarget(Player);
        // At 10 health, the boar dies from one axe hit and leaves a single Flax after about a
        // second.
        boar.GetComponent<Mob>().Health = 10;
        Weapons.AddWeapon(Weapon.Axe);
        Approach(boar, 3);
        Hit();
        Assert.True(boar.GetComponent<Mob>().Dead);
        Run("wait 1.1");
        Assert.Equal(1, Bag.GetNumItemsOfType(Item.Flax));
        Assert.Equal("Gained Flax x 1", Hud);
        // After one short wait, a raptor moved out to (400, 400) is placed between 89 and 100
        // units from the player on both x and z, at a height of 1.5.
        raptor.transform.position = new Vector3(400, 1.5f, 400);
        Run("wait 0.02");
        Vector3 back = raptor.transform.position - Player.transform.position;
        Assert.InRange(Mathf.Abs(back.x), 89, 100);
        Assert.InRange(Mathf.Abs(back.z), 89, 100);
        Assert.Equal(1.5f, raptor.transform.position.y);
        // Lifted 3.5 units, the raptor must be back at a height of exactly 1.5 within 1.1 seconds.
        raptor.transform.position += Vector3.up * 3.5f;
        Run("wait 1.1");
        Assert.Equal(1.5f, raptor.transform.position.y);
    }

    [Fact]
    public void Job15_BarsRegenerationAndDeathThenTryAgain()
    {
        Controller.Health = 50;
        Controller.Energy = 40.5f;
        // Health rises from 50 to 51 and energy from 40.5 to 41. The bars show each value divided
        // by 100.
        Fast(10.5f);
        Assert.Equal(51, Controller.Health);
        Assert.Equal(41, Controller.Energy);
        Assert.Contains("Health Bar: 0.51\nEnergy Bar: 0.41", Run("show"));
        // 60 damage against 51 health kills the player, and a dead player cannot walk.
        Player.SendMessage("TakeDamage", 60f);
        Assert.True(Controller.Dead);
        string screen = Run("show");
        Assert.Contains("Open: Death Window", screen);
        Assert.Contains("Screen: grey", screen);
        Run("touch Forward 0.2");
        Assert.Equal(0, Player.transform.position.z);
        Run("click Try Again");
        Run("wait 0.05");
        // Trying again after death sets GameStarted to 1.
        Assert.Equal(1, PlayerPrefs.GetInt("GameStarted"));
        Assert.False(Controller.Dead);
        Assert.DoesNotContain("Screen: grey", Run("show"));
    }

    [Fact]
    public void Job16_PauseMenuStopsTheClockResumesSavesAndQuits()
    {
        DayNightCycle cycle = Find("Sun").GetComponent<DayNightCycle>();
        Run("click Menu");
        // While the menu is open, the day-night slider must not move.
        float slider = cycle.slider;
        Run("wait 0.2");
        Assert.Equal(slider, cycle.slider);
        Run("touch Forward 0.2");
        Assert.Equal(0, Player.transform.position.z);
        Run("click Resume");
        Run("wait 0.1");
        Assert.True(cycle.slider > slider);
        Run("click Menu");
        Run("click Save");
        Assert.Equal("Saved successfully", Hud);
        // After Save, the time scale is back at 1.
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("GameStarted"));
        Run("click Menu");
        Run("click Quit");
        Assert.Equal("Main Menu", Application.loadedLevelName);
        // Quitting to the main menu also leaves the time scale at 1.
        Assert.Equal(1, Time.timeScale);
        Run("click Options");
        Assert.Contains("Open: Options Panel\n", Run("show"));
    }

    [Fact]
    public void Job17_DayAndNightFollowTheHourAndTheSeaKeepsItsColour()
    {
        DayNightCycle cycle = Find("Sun").GetComponent<DayNightCycle>();
        cycle.Modifier = 1;
        cycle.SetHour(0);
        Run("wait 0.1");
        Assert.True(cycle.sun.intensity < 0.7f);
        Color night = Camera.main.backgroundColor;
        cycle.SetHour(12);
        Run("wait 0.02");
        Assert.True(cycle.sun.intensity > 0.9f);
        // At noon, the blue part of the background is more than 0.3 above its night value, and the
        // fog matches the background.
        Assert.True(Camera.main.backgroundColor.b > night.b + 0.3f);
        Assert.Equal(Camera.main.backgroundColor, RenderSettings.fogColor);
        // Putting the player at a height of -10 counts as underwater, and the fog then takes the
        // sea colour.
        Player.transform.position = new Vector3(0, -10, 0);
        Run("wait 0.1");
        Assert.True(Find("Sea").GetComponent<Sea>().Underwater);
        Assert.Equal(Find("Sea").GetComponent<Sea>().SeaColour, RenderSettings.fogColor);
    }

    [Fact]
    public void OneSeedGivesOneWorldAndTilesFollowThePlayer()
    {
        // Sorting by x and then z lets two worlds be compared whatever order their trees were made
        // in.
        var trees = Tagged("Tree").Select(t => t.transform.position).OrderBy(p => p.x).ThenBy(p => p.z).ToList();
        Host.Start(SaveFolder);
        // Restarting with the same default seed must give the same trees. Seed 8 must give
        // different ones.
        NewGame();
        Assert.Equal(trees, Tagged("Tree").Select(t => t.transform.position).OrderBy(p => p.x).ThenBy(p => p.z));
        Host.Start(SaveFolder);
        NewGame(8);
        Assert.NotEqual(trees, Tagged("Tree").Select(t => t.transform.position).OrderBy(p => p.x).ThenBy(p => p.z));
        // Moving the player to x = 300 unloads tile 0 0 and loads tile 8 2.
        Player.transform.position = new Vector3(300, 0, 0);
        Run("wait 0.05");
        Assert.Null(Find("Tile 0 0"));
        Assert.NotNull(Find("Tile 8 2"));
        RaycastHit hit;
        // The mask 1 << 3 selects layer 3 only, so the downward ray must hit ground on that layer
        // below (399, 99).
        Assert.True(Physics.Raycast(new Vector3(399, 100, 99), Vector3.down, out hit, 200, 1 << 3));
    }

    [Fact]
    public void WindowsOpenOneAtATimeAndBlockMovement()
    {
        Run("click Inventory");
        // Opening Recipes replaces Inventory, since only one window can be open at a time.
        Run("click Recipes");
        Assert.Contains("Open: Recipes Window\n", Run("show"));
        Run("touch Forward 0.2");
        Assert.Equal(0, Player.transform.position.z);
        Run("click Recipes");
        Assert.Contains("Open: \n", Run("show"));
    }
}

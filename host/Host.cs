// The host does Unity's part: it registers the two scenes and the prefabs, loads the Main Menu, runs
// the frames in real time and takes one typed command a line (see README.md).
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;

/// <summary>
/// Turns text commands into game input: Main feeds each line to Run, Run runs frames through
/// Frames, and Show reads the scene back as text.
/// </summary>
public static class Host
{
    public static void Main(string[] args)
    {
        // Float writing and parsing in the save files pass no culture, so an invariant default
        // keeps them from depending on the machine's locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        // With no argument the saves go to a folder named save, which Start resolves against the
        // working directory.
        Start(args.Length > 0 ? args[0] : "save");
        string line;
        // The quit check comes first, so once the game asks to quit no further line is read; end
        // of input also ends the loop.
        while (!PlayerLoop.QuitRequested && (line = Console.ReadLine()) != null)
            Console.Write(Run(line));
    }

    /// <summary>A fresh engine whose saves go to the folder given, on the Main Menu.</summary>
    public static void Start(string savePath)
    {
        PlayerLoop.Reset();
        // TerrainGenerator.GetDocumentsPath builds every save file's name from this path plus the
        // seed.
        Application.persistentDataPath = Path.GetFullPath(savePath);
        // CreateDirectory does nothing when the folder exists, so reusing a save folder keeps its
        // files.
        Directory.CreateDirectory(Application.persistentDataPath);
        PlayerLoop.RegisterLevel("Main Menu", Scenes.MainMenu);
        PlayerLoop.RegisterLevel("Game Scene", Scenes.GameScene);
        // Prefabs are registered before any level loads, so Crafting's Resources.Load of
        // Buildings/ paths can find them.
        Scenes.RegisterPrefabs();
        Application.LoadLevel("Main Menu");
        PlayerLoop.Step();
        PlayerLoop.Step();
    }

    /// <summary>Runs one command and at least one frame; returns what it prints.</summary>
    public static string Run(string line)
    {
        // Empty entries are dropped, so extra spaces between or around words change nothing.
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        float seconds = 0;
        int last = words.Length;
        // A trailing number counts as seconds only with three or more words: "touch Forward 2"
        // gives seconds 2 and name Forward, while "click New Game" keeps Game in the name.
        if (words.Length > 2 && float.TryParse(words[last - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) last--;
        // Words 1 to last-1 are joined by single spaces; a one-word line gives an empty name.
        string name = string.Join(" ", words, 1, last - 1);
        // The lookup happens for every command, and commands that need no target ignore it; Find
        // only returns active objects.
        GameObject target = GameObject.Find(name);
        switch (words[0])
        {
            case "click":
                if (target == null) return Missing(name);
                UIButton button = target.GetComponent<UIButton>();
                // A disabled UIButton takes no click, but the frame still runs; objects without a
                // UIButton always get OnClick.
                if (button == null || button.isEnabled) target.SendMessage("OnClick");
                // Frames checks the time only after its first step, so Frames(0) still runs one
                // frame.
                Frames(0);
                return "";
            case "touch":
                if (target == null || target.GetComponent<GUITexture>() == null) return Missing(name);
                Rect inset = target.GetComponent<GUITexture>().pixelInset;
                // The touch lands at the centre of the pixel inset: for Forward, at (100, 200, 80,
                // 80), that is (140, 240).
                var touch = new Touch { position = new Vector2(inset.x + inset.width / 2, inset.y + inset.height / 2), phase = TouchPhase.Began };
                // Both lambdas capture the same local touch, so the phase changed after the first
                // frame is what later frames add: Began once, then Stationary until the seconds
                // run out.
                Frames(seconds, () => PlayerLoop.Touches.Add(touch), () => touch.phase = TouchPhase.Stationary);
                return "";
            case "drag":
                float dx, dy;
                if (words.Length < 3 || !float.TryParse(words[1], out dx) || !float.TryParse(words[2], out dy)) return Say("Usage: drag DX DY [SECONDS]");
                // The drag starts at 70% across and 60% up, right of the touch buttons.
                var drag = new Touch { position = new Vector2(Screen.width * 0.7f, Screen.height * 0.6f), deltaPosition = new Vector2(dx, dy), phase = TouchPhase.Moved };
                // "drag 5 3" has three words, so the trailing parse above took 3 as seconds; only
                // a fourth word counts as seconds here, otherwise the drag lasts one frame.
                Frames(words.Length > 3 ? seconds : 0, () => PlayerLoop.Touches.Add(drag), null);
                return "";
            case "key":
                KeyCode key;
                // Enum.TryParse here is case-sensitive, so the key must match a KeyCode name such
                // as Escape.
                if (!Enum.TryParse(name, out key)) return Say("Unknown key: " + name);
                PlayerLoop.Keys.Add(key);
                Frames(seconds);
                // After the held frames, one more frame runs with the key released, so the release
                // is seen.
                PlayerLoop.Keys.Remove(key);
                Frames(0);
                return "";
            case "type":
                if (words.Length < 3) return Say("Usage: type NAME TEXT");
                // For type the last word is the text, not seconds, so the name is rebuilt from the
                // words before it: "type Seed Input 42" sets Seed Input to 42; the text is a
                // single word.
                name = string.Join(" ", words, 1, words.Length - 2);
                target = GameObject.Find(name);
                if (target == null || target.GetComponent<UIInput>() == null) return Missing(name);
                target.GetComponent<UIInput>().value = words[words.Length - 1];
                Frames(0);
                return "";
            case "wait":
                // Two-word lines skip the trailing parse, so seconds is parsed here from words[1].
                if (words.Length != 2 || !float.TryParse(words[1], out seconds)) return Say("Usage: wait SECONDS");
                Frames(seconds);
                return "";
            case "show":
                // One frame first, so the report reflects the latest state.
                Frames(0);
                return Show();
            default:
                return Say("Unknown command: " + words[0]);
        }
    }

    static string Missing(string name) { return Say("No active object named " + name); }

    /// <summary>
    /// Every reply, errors included, runs a frame, keeping Run's rule of at least one frame a
    /// command.
    /// </summary>
    static string Say(string line)
    {
        Frames(0);
        return line + "\n";
    }

    /// <summary>Frames in real time, about 60 a second, for the seconds given (one at least); a touch
    /// given is held on each of them and lifted after.</summary>
    static void Frames(float seconds, Action holdTouch = null, Action afterFirst = null)
    {
        Stopwatch clock = Stopwatch.StartNew();
        do
        {
            if (holdTouch != null) holdTouch();
            PlayerLoop.Step();
            // Touches are cleared after each step, so a touch lasts one frame unless holdTouch
            // adds it again.
            PlayerLoop.Touches.Clear();
            if (afterFirst != null) afterFirst();
            // Time, not frame count, ends the loop, so slow steps mean fewer frames for the same
            // seconds.
            Thread.Sleep(15);
        } while (clock.Elapsed.TotalSeconds < seconds && !PlayerLoop.QuitRequested);
    }

    /// <summary>What the screen shows, as text.</summary>
    public static string Show()
    {
        var s = new StringBuilder("Scene: " + Application.loadedLevelName + "\n");
        GameObject root = GameObject.Find("UI Root");
        if (root != null)
        {
            // Only direct children of UI Root that are themselves active and end in Panel or
            // Window count as open.
            var open = Enumerable.Range(0, root.transform.childCount).Select(i => root.transform.GetChild(i).gameObject)
                .Where(g => g.activeSelf && (g.name.EndsWith("Panel") || g.name.EndsWith("Window"))).Select(g => g.name);
            s.AppendLine("Open: " + string.Join(", ", open));
        }
        // Reused for labels, textures and the nearby list, so each only sees objects active in the
        // hierarchy.
        var shown = PlayerLoop.Objects.Where(g => g.activeInHierarchy).ToList();
        foreach (GameObject go in shown)
        {
            UILabel label = go.GetComponent<UILabel>();
            // Empty or disabled labels are skipped; newlines become " / " to keep each label on
            // one line.
            if (label != null && label.enabled && label.text != "") s.AppendLine(go.name + ": " + label.text.Replace("\n", " / "));
            if (go.GetComponent<UISlider>() != null) s.AppendLine(go.name + ": " + go.GetComponent<UISlider>().sliderValue.ToString("0.00"));
            if (go.GetComponent<UIInput>() != null) s.AppendLine(go.name + ": " + go.GetComponent<UIInput>().value);
            if (go.GetComponent<UIButton>() != null && !go.GetComponent<UIButton>().isEnabled) s.AppendLine(go.name + ": disabled");
        }
        // The query is lazy and runs twice, once for Any and once for Join, with the same result
        // since nothing changes between.
        var textures = shown.Where(g => g.GetComponent<GUITexture>() != null && g.GetComponent<GUITexture>().enabled).Select(g => g.name);
        if (textures.Any()) s.AppendLine("On screen: " + string.Join(", ", textures));
        if (StoreManager.TopBanner != null) s.AppendLine("Ad banner: " + (StoreManager.TopBanner.IsVisible ? "shown" : "hidden"));
        Camera view = Camera.main;
        // The menu scene builds no camera, so the report ends here there.
        if (view == null) return s.ToString();
        // Weapons is the camera child that Scenes.GameScene fills with one object a weapon; the
        // first active one is reported as held.
        Transform weapons = view.transform.FindChild("Weapons");
        if (weapons != null)
        {
            var held = Enumerable.Range(0, weapons.childCount).Select(i => weapons.GetChild(i)).FirstOrDefault(t => t.gameObject.activeSelf);
            s.AppendLine("Holding: " + (held == null ? "nothing" : held.name));
        }
        Vector3 eye = view.transform.position, angles = view.transform.eulerAngles;
        // DeltaAngle turns pitch into -180 to 180, so an eulerAngles.x of 350 reads as -10.
        s.AppendLine(string.Format("Camera: {0}, heading {1:0}, pitch {2:0}", eye, angles.y, Mathf.DeltaAngle(0, angles.x)));
        RaycastHit hit;
        s.AppendLine(Physics.Raycast(view.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0)), out hit, 10)
            ? string.Format("Looking at: {0} ({1}), {2:0.0} away", hit.transform.name, hit.transform.tag, hit.distance) : "Looking at: nothing within 10");
        // Lists weapon drops and objects with any tag but these four, within 30 units measured
        // flat, nearest first, at most 15.
        var near = shown.Where(g => g.GetComponent<WeaponDrop>() != null || !new[] { "Untagged", "Terrain", "Player", "MainCamera" }.Contains(g.tag))
            .Select(g => new { g, d = Vector3.Distance(new Vector3(eye.x, 0, eye.z), new Vector3(g.transform.position.x, 0, g.transform.position.z)) })
            .Where(n => n.d <= 30).OrderBy(n => n.d).Take(15);
        foreach (var n in near)
        {
            Vector3 to = n.g.transform.position - eye;
            // Atan2(x, z) gives the world yaw to the object, and DeltaAngle makes it relative to
            // heading: with heading 90 and the object due +x, the bearing is 0, and positive
            // bearings are to the right.
            float bearing = Mathf.DeltaAngle(angles.y, Mathf.Atan2(to.x, to.z) * Mathf.Rad2Deg);
            s.AppendLine(string.Format("  {0} ({1}): {2:0.0} away, bearing {3:0}", n.g.name, n.g.tag, n.d, bearing));
        }
        s.AppendLine("Sky: " + view.backgroundColor + ", fog: " + RenderSettings.fogColor);
        if (view.GetComponent<GrayscaleEffect>() != null && view.GetComponent<GrayscaleEffect>().enabled) s.AppendLine("Screen: grey");
        return s.ToString();
    }
}

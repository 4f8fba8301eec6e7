/*
 * Runs the game from typed console input. Main wires Build in as the scene builder, loads scene 0
 * and then hands each input line to Play until Application.Quit sets Engine.quit or input ends.
 * Play turns the words of a line into axis values, key presses, menu-button calls or an object
 * listing, steps the frames, and prints a status line. Build makes a lone menu object for every
 * scene but 1, and the whole game world for scene 1. The static menu and sky fields are reset by
 * each Build, and Play reads them.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the host's part: builds each scene in code and plays frames of 0.02 s from typed input, one line a frame.
/// </summary>
public static class Program
{
    /// <summary>
    /// The current scene's menu script, or null in scene 1, where button words fall through to "not
    /// understood here".
    /// </summary>
    public static CSHARP menu;
    /// <summary>
    /// Set only when scene 1 is built; Play reads its exposure only while a Player exists, which in
    /// these scenes means scene 1.
    /// </summary>
    static DA sky;

    public static void Main()
    {
        // This must be set before Load, because Load calls sceneLoaded at once to build the scene.
        Engine.sceneLoaded = Build;
        Engine.Load(0);
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Play(line);
        }
    }

    /// <summary>
    /// Axes (Horizontal=V), keys, menu buttons and list act in the first frame; a closing xN plays N frames.
    /// </summary>
    public static void Play(string line)
    {
        // float.Parse and the status formatting follow the current culture, so this makes
        // "Horizontal=0.5" parse and numbers print with a dot.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
        int frames = 1;
        // A last word such as "x20" gives frames = 20 and is dropped from the word list; "x0"
        // plays no frame at all.
        if (words.Count > 0 && words[^1].StartsWith('x') && int.TryParse(words[^1][1..], out frames))
        {
            words.RemoveAt(words.Count - 1);
        }
        foreach (var word in words)
        {
            var axis = word.Split('=');
            // The lookup is by exact, case-sensitive name and only among CSHARP's own public
            // instance methods, so inherited methods such as StartCoroutine never count as
            // buttons.
            MethodInfo button = typeof(CSHARP).GetMethod(word, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (axis.Length == 2)
            {
                // Input.axes keeps this value for later lines until the same name is set again.
                Input.axes[axis[0]] = float.Parse(axis[1]);
            }
            else if (Enum.TryParse(word, out KeyCode key))
            {
                // Engine.Step clears keysDown after each frame, so the key is down only in the
                // first frame of the line.
                Input.keysDown.Add(key);
            }
            else if (button != null && menu != null)
            {
                // The button runs before any frame; a scene it loads is built at the end of the
                // next Step.
                button.Invoke(menu, null);
            }
            else if (word == "list")
            {
                foreach (var g in Engine.objects.Where(g => g.activeSelf))
                {
                    Console.WriteLine($"  {g.name} [{g.tag}] {g.transform.position} {g.transform.rotation}");
                }
            }
            else
            {
                Console.WriteLine("not understood here: " + word);
            }
        }
        // Stops early once a frame has quit the game.
        for (int i = 0; i < frames && !Engine.quit; i++)
        {
            Engine.Step(0.02f);
        }
        var player = GameObject.FindWithTag("Player");
        var status = $"t={Time.time:F2} scene={UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex}";
        if (player != null)
        {
            // MOVE and PICKUP are looked up without a null check; Build gives the Player both.
            status += $" player={player.transform.position} speed={player.GetComponent<MOVE>().FlySpeed:F2}"
                + $" carrying={player.GetComponent<PICKUP>().pickup?.name ?? "-"} exposure={sky.material.GetFloat("_Exposure"):F2}";
        }
        Console.WriteLine(status);
    }

    /// <summary>
    /// Builds a scene of the game's build order: 0 main menu, 1 the game, 2 lost, 3 won, 4 instructions.
    /// </summary>
    public static void Build(int scene)
    {
        // Cleared first, so that a menu from the previous scene is not invoked from scene 1.
        menu = null;
        if (scene != 1)
        {
            menu = new GameObject("Menu").AddComponent<CSHARP>();
            return;
        }

        var ground = Make("Terrain", "GameController", -100, 0, -100);
        var terrain = ground.AddComponent<Terrain>();
        // With its corner at (-100, 0, -100) and size 200, the terrain spans x and z from -100 to
        // 100; the 5 by 5 grid makes 4 cells of 50 units each way.
        terrain.size = new Vector3(200, 0, 200);
        terrain.heights = new float[,] { { 0, 2, 4, 2, 0 }, { 2, 6, 3, 6, 2 }, { 4, 3, 1, 3, 4 }, { 2, 6, 3, 6, 2 }, { 0, 2, 4, 2, 0 } };
        var surface = ground.AddComponent<TerrainCollider>();
        surface.size = new Vector3(200, 30, 200);
        // The centre is offset from the corner, so the collider box runs from (-100, 0, -100) to
        // (100, 30, 100) in the world.
        surface.center = new Vector3(100, 15, 100);

        var bee = Make("Bee", "Player", 0, 15, -40);
        bee.AddComponent<CharacterController>();
        bee.AddComponent<Rigidbody>();
        bee.AddComponent<MOVE>();
        var pickup = bee.AddComponent<PICKUP>();
        // Each sound is its own GameObject named after it, so that playing it prints, for example,
        // "sound: pickup".
        pickup.pickupSound = Sound("pickup");
        pickup.dropDownSound = Sound("drop-down");
        bee.AddComponent<DROP>().collisionSound = Sound("collision");
        bee.AddComponent<BoostPlayer>().eatingSound = Sound("eating");

        var cookie = Make("Cookie", "Cookie", 0, 15, 0);
        Box(cookie, 4, true);
        cookie.AddComponent<COOKIE>().cookieSound = Sound("cookie");

        sky = Make("Sky", "Untagged", 0, 50, 0).AddComponent<DA>();
        sky.material = new Material();
        sky.startExposure = 1.3f;
        var intro = Make("Intro", "Untagged", 0, 0, 0).AddComponent<START>();
        intro.textToRead = Make("Intro text", "Untagged", 0, 0, 0).AddComponent<TMP_Text>();
        intro.backgroundImage = Make("Intro image", "Untagged", 0, 0, 0).AddComponent<Image>();

        // The three sweets share a z of -20 and sit at x 0, -20 and 20; each gets a solid
        // (non-trigger) box of size 1.
        string[] sweets = { "Pickup", "Pickup1", "Pickup2" };
        for (int i = 0; i < 3; i++)
        {
            var sweet = Make("Lolly" + i, sweets[i], new[] { 0, -20, 20 }[i], 15, -20);
            sweet.AddComponent<LOLLY>();
            sweet.AddComponent<ParticleSystem>();
            Box(sweet, 1, false);
        }

        var wasp = Make("Wasp", "Respawn", 40, 15, 40);
        Box(wasp, 1, false);
        wasp.AddComponent<OSA>().terrain = ground;
        Box(Make("Nest", "Finish", 30, 15, 20), 10, true);

        var power = Make("PowerUp", "Untagged", 0, 15, 40);
        Box(power, 2, true);
        power.AddComponent<PowerUp>();
        var look = Make("PowerUp look", "Untagged", 0, 15, 40);
        look.AddComponent<Renderer>();
        // Making the look a child means that destroying the power-up also destroys the look.
        look.transform.SetParent(power.transform);
        Box(Make("SpeedPowerUp", "Untagged", 0, 15, 50), 2, true).gameObject.AddComponent<SpeedPowerUp>();

        // A treat that floats on the bee's way; each touch sends it elsewhere in that patch
        var treat = Make("Treat", "RandomObject", 0, 0, 0);
        Box(treat, 2, true);
        // This Object is the script with the patch fields, not UnityEngine.Object, which
        // AddComponent would not accept because it is not a Component.
        var spot = treat.AddComponent<Object>();
        spot.minX = -1;
        spot.maxX = 1;
        spot.minZ = 20;
        spot.maxZ = 24;
        spot.heightOffset = 13;
        treat.AddComponent<RandomRotation>();

        // The prefab is kept out of the scene
        var donut = new GameObject("Donut");
        // Taken out of the scene list, the prefab never updates and is never found; only its
        // clones appear in the scene.
        Engine.objects.Remove(donut);
        Make("Donuts", "Untagged", 0, 0, 0).AddComponent<DonutSpawner>().donutPrefab = donut;
    }

    static GameObject Make(string name, string tag, float x, float y, float z)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    static Collider Box(GameObject g, float size, bool trigger)
    {
        // A cube of the given edge, centred on the object's position.
        var box = g.AddComponent<Collider>();
        box.size = new Vector3(size, size, size);
        box.isTrigger = trigger;
        return box;
    }

    static AudioSource Sound(string name) => new GameObject(name).AddComponent<AudioSource>();
}

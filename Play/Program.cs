// The start: does the Unity host's part for the game's scripts. It builds the scene in code, plays
// the typed commands as a player's clicks, keys and waiting, and prints the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public const string Usage = "commands: start | controls | home | perspective | daynight | restart | keys H V (each -1, 0 or 1) | wait S";

    /// <summary>
    /// The screen is printed before the first command and after every line, even a refused one; the
    /// loop ends when ReadLine gives null at the end of input.
    /// </summary>
    public static void Main()
    {
        Load();
        Console.WriteLine(Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Command(line);
            Console.WriteLine(Screen());
        }
    }

    public static void Load()
    {
        // The builder must be in place first, because LoadScene empties the old scene and calls it
        // at once; the tests start each game the same way.
        SceneManager.builder = BuildScene;
        SceneManager.LoadScene("Game");
    }

    // What the scene holds in the editor; the first frame runs once it is built.
    static void BuildScene(string sceneName)
    {
        // Objects enter the scene in the order they are added, and Screen lists them in that
        // order, so the tests can expect "Title Screen, Third Person, Daylight, Sun".
        var manager = new GameObject("Spawn Manager").AddComponent<SpawnManager>();
        manager.titleScreen = Add("Title Screen", true);
        manager.controlScreen = Add("Control Screen", false);
        manager.thirdPerspText = Add("Third Person", true);
        manager.firstPerspText = Add("First Person", false);
        manager.daylightText = Add("Daylight", true);
        manager.nightText = Add("Night", false);
        manager.sun = Add("Sun", true);
        manager.playerLight = Add("Player Light", false);
        manager.scoreText = Add("Score", false);
        manager.restartButton = Add("Restart Button", false).AddComponent<Button>();
        manager.woodCountText = Text("Wood Count", true);
        manager.waterCountText = Text("Water Count", true);
        manager.dayText = Text("Day", true);
        manager.gameOverText = Text("Game Over", false);
        manager.gameOverText.text = "Game Over";
        manager.newDayExplosion = Add("New Day Explosion", false).AddComponent<ParticleSystem>();

        // The player starts inactive, so Find gives null for it and Screen leaves it out; once
        // active, its tag makes Screen list it with its position and facing.
        var player = Add("Player", false, "Player", new Vector3(0, 0.5f, -5), 1);
        player.AddComponent<Collider>();
        player.AddComponent<AudioSource>();
        player.AddComponent<Animator>();
        var controller = player.AddComponent<PlayerController>();
        controller.camera1 = Add("First Person Camera", false);
        controller.camera1.AddComponent<Camera2>().player = player;
        controller.camera3 = Add("Third Person Camera", true);
        controller.powerupIndicator = Add("Powerup Indicator", false);
        controller.powerupIndicator1 = Add("Speed Indicator", false);
        controller.dropPickupSound = new AudioClip("Drop Pickup");
        controller.powerupPickupSound = new AudioClip("Powerup Pickup");
        manager.player = player;
        manager.camera1 = controller.camera1;
        manager.camera3 = controller.camera3;
        manager.miniCam = Add("Minimap Camera", false);
        manager.miniCam.AddComponent<MiniCam>().player = player;

        // The house is a trigger of scale 2, so a player of scale 1 sets it off once their centres
        // are closer than (2 + 1) / 2 = 1.5.
        var house = Add("House", true, "House", new Vector3(15, 0.5f, -5), 2);
        house.AddComponent<Collider>().isTrigger = true;
        house.AddComponent<House>();

        var sound = Add("Button Sound", true);
        sound.AddComponent<AudioSource>();
        sound.AddComponent<Sound>().buttonPressSound = new AudioClip("Button Press");

        // Prefabs stay out of the scene. The enemy's day-1 top speed is (5 + 4) / (mass × drag) = 4.5.
        manager.enemyPrefab = Prefab("Enemy", "Enemy", 2, false);
        var body = manager.enemyPrefab.AddComponent<Rigidbody>();
        body.mass = 1;
        body.drag = 2;
        manager.enemyPrefab.AddComponent<AudioSource>();
        var enemy = manager.enemyPrefab.AddComponent<Enemy>();
        // This indicator is a single scene object: Instantiate copies the Enemy script field by
        // field, so every enemy spawned from the prefab points at it.
        enemy.powerupIndicator1 = Add("Enemy Speed Indicator", false);
        enemy.powerupPickupSound = new AudioClip("Enemy Powerup Pickup");
        manager.woodPrefab = Prefab("Wood", "Wood", 1, true);
        manager.woodPrefab.AddComponent<Drops>();
        manager.waterPrefab = Prefab("Water", "Water", 1, true);
        manager.waterPrefab.AddComponent<Drops>();
        manager.dropPrefabs = new[] { manager.woodPrefab, manager.waterPrefab };
        manager.powerupPrefab = Prefab("Powerup", "Powerup", 1, true);
        manager.powerupPrefabList = new[] { manager.powerupPrefab, Prefab("Speed Powerup", "Powerup1", 1, true) };
        // One frame as long as a physics step runs Start for the scripts of active objects, then
        // one FixedUpdate and one physics step, all before the first screen is printed.
        Engine.RunFrame(0.02f);
    }

    /// <summary>
    /// Screen treats untagged objects as parts of the screen and tagged ones as things in the
    /// world; the engine takes the x of the scale as the collider's width.
    /// </summary>
    static GameObject Add(string name, bool active, string tag = "Untagged", Vector3 position = default, float scale = 1)
    {
        var obj = new GameObject(name) { tag = tag };
        obj.SetActive(active);
        obj.transform.position = position;
        obj.transform.localScale = new Vector3(scale, scale, scale);
        return obj;
    }

    static TextMeshProUGUI Text(string name, bool active)
    {
        return Add(name, active).AddComponent<TextMeshProUGUI>();
    }

    static GameObject Prefab(string name, string tag, float scale, bool trigger)
    {
        // Passing true keeps the prefab out of the scene, so it neither runs nor collides; only
        // its copies do. Pickups are triggers, while the enemy's solid collider gets
        // OnCollisionEnter instead.
        var prefab = new GameObject(name, true) { tag = tag };
        prefab.transform.localScale = new Vector3(scale, scale, scale);
        prefab.AddComponent<Collider>().isTrigger = trigger;
        return prefab;
    }

    // One typed line: a button click, the arrow keys held, or game time passing.
    public static void Command(string line)
    {
        // Runs of spaces give no empty words, so "wait   1" works like "wait 1"; an empty line
        // gives no words at all and falls through to the usage text.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var manager = GameObject.Find("Spawn Manager").GetComponent<SpawnManager>();
        float seconds;
        int h = 0, v = 0;
        switch (words.Length > 0 ? words[0] : "")
        {
            case "start": Click(manager.titleScreen, manager.StartGame); break;
            case "controls": Click(manager.titleScreen, manager.ControlScreen); break;
            case "home": Click(manager.controlScreen, manager.HomeScreen); break;
            // A null button skips the on-screen check, so these two commands work from any screen,
            // the title included.
            case "perspective": Click(null, manager.Perspective); break;
            case "daynight": Click(null, manager.DayNight); break;
            case "restart": Click(manager.restartButton.gameObject, manager.RestartGame); break;
            // If any check fails, this case is skipped and the usage is printed, so "keys 2 0"
            // leaves the held keys as they were.
            case "keys" when words.Length == 3 && int.TryParse(words[1], out h) && int.TryParse(words[2], out v)
                && Math.Abs(h) <= 1 && Math.Abs(v) <= 1:
                Input.SetAxis("Horizontal", h);
                Input.SetAxis("Vertical", v);
                break;
            case "wait" when words.Length == 2 && float.TryParse(words[1], CultureInfo.InvariantCulture, out seconds) && seconds >= 0:
                // Time passes in whole frames of 0.02 s, the length of one physics step: "wait
                // 0.6" runs 30 frames and "wait 5.1" runs 255. The invariant culture makes the
                // decimal separator a dot.
                for (int frame = 0; frame < Math.Round(seconds / 0.02f); frame++)
                {
                    Engine.RunFrame(0.02f);
                }
                break;
            default: Console.WriteLine(Usage); break;
        }
    }

    // A button works only while it is on screen, and plays the button sound before its own job.
    static void Click(GameObject button, Action onClick)
    {
        // A refused click prints its message and plays no sound, so it adds nothing to the count
        // of button sounds.
        if (button != null && !button.activeInHierarchy)
        {
            Console.WriteLine("That button is not on screen.");
            return;
        }
        GameObject.Find("Button Sound").GetComponent<Sound>().ButtonPress();
        onClick();
    }

    // The active screen objects and texts on one line, then where each thing in the world stands.
    public static string Screen()
    {
        var shown = new List<string>();
        var world = new List<string>();
        foreach (var obj in SceneManager.GetActiveScene().GetRootGameObjects())
        {
            if (!obj.activeInHierarchy) continue;
            var text = obj.GetComponent<TextMeshProUGUI>();
            if (obj.tag != "Untagged")
            {
                // The facing is the world direction of the object's forward, measured clockwise
                // from +z as seen from above: +x gives 90° and -z gives 180°, while -x gives -90°,
                // which + 360 and % 360 turn into 270°.
                var facing = obj.transform.rotation * Vector3.forward;
                world.Add(obj.name + " at " + obj.transform.position
                    + (obj.tag == "Player" ? FormattableString.Invariant($" facing {(Math.Atan2(facing.x, facing.z) * 180 / Math.PI + 360) % 360:0}°") : ""));
            }
            else if (obj.GetComponent<SpawnManager>() == null && obj.GetComponent<Sound>() == null)
            {
                // Score has no text component, so it appears under its name, while the count texts
                // appear quoted.
                shown.Add(text != null ? "\"" + text.text + "\"" : obj.name);
            }
        }
        return "Screen: " + string.Join(", ", shown) + "\n" + string.Join("\n", world);
    }
}

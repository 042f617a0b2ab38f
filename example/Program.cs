// The host: it does Unity's part for the scripts in src/ on the stand-in engine in stubs/UnityEngine.
// It builds the scenes in code as a level designer would have placed them, starts scene 0 and runs
// one frame for each command read from standard input.
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The scenes in build order: 0 the menu, 1 Level 1, 2 Level 2.
/// </summary>
public static class Scenes {

    public static void Register()
    {
        Engine.scenes.Clear();
        Engine.scenes.Add(Menu);
        Engine.scenes.Add(() => Level(true));
        Engine.scenes.Add(() => Level(false));
    }

    static void Menu()
    {
        var menu = new GameObject("Main Menu");
        menu.AddComponent<AudioSource>();
        Clips(menu.AddComponent<Main_Menu_Script>());
    }

    /// <summary>
    /// One layout for both levels; only the exit's flag differs. The Player starts at the origin
    /// facing +z, and each thing stands apart from the others.
    /// </summary>
    static void Level(bool level1)
    {
        var player = Make("Player", 0, 0, "Player");
        player.AddComponent<CharacterController>();
        player.AddComponent<AudioSource>();
        var cam = Make("PlayerCam", 0, 0, parent: player);
        cam.AddComponent<Mouse_Look>();
        var systems = player.AddComponent<PlayerSystems>();
        Clips(systems);
        systems.playerCam = cam.AddComponent<Camera>();
        systems.Cube = Prefab(Solid(Make("Cube", 0, 0), 0.5f));
        systems.punchImpactFX = Prefab(Make("Punch impact", 0, 0));
        systems.YellowLens = Make("Yellow lens", 0, 0, parent: cam);
        systems.RedLens = Make("Red lens", 0, 0, parent: cam);
        systems.BlueLens = Make("Blue lens", 0, 0, parent: cam);
        systems.flashLight = Make("Flashlight", 0, 0, parent: cam);
        systems.flashLight.SetActive(false);
        systems.cubePlacerModel = Make("Cube placer", 0, 0, parent: cam);
        systems.handModel = Make("Hand", 0, 0, parent: cam);
        systems.handModel.AddComponent<Animation>();

        Solid(Make("Wall", 0, 8), 2);

        var enemy = Make("Enemy", 60, 0, "Enemy");
        enemy.AddComponent<CharacterController>().radius = 1;
        enemy.AddComponent<AudioSource>();
        var spectre = enemy.AddComponent<Enemy>();
        Clips(spectre);
        spectre.delay = 50;
        spectre.Detect = Make("Detect", 60, 1, parent: enemy);
        spectre.Spawn = Make("Spawn", 60, 1.5f, parent: enemy).transform;
        spectre.Shot = Prefab(Trigger(Make("Shot", 0, 0, "FireBall"), 0.3f));
        spectre.Shot.AddComponent<Rigidbody>();
        spectre.Shot.AddComponent<AudioSource>();
        Clips(spectre.Shot.AddComponent<Bullet>());
        spectre.Dead = Prefab(Make("Dead spectre", 0, 0));
        Solid(Make("Wall", 60, 15), 2);

        var door = Trigger(Make("Door", 10, 0), 1.5f);
        door.AddComponent<AudioSource>();
        var doorScript = door.AddComponent<DoorScript>();
        Clips(doorScript);
        doorScript.doorModel = Make("Door model", 10, 1.5f, parent: door);
        doorScript.doorModel.AddComponent<Animation>();

        var crate = Trigger(Make("Crate", 20, 0), 1);
        crate.AddComponent<Rigidbody>();
        crate.AddComponent<AudioSource>();
        Clips(crate.AddComponent<movableCate>());

        var barrel = Solid(Make("Barrel", -10, 3, "Breakable"), 0.5f);
        barrel.AddComponent<Object_Destructor_Script>().replacement = Prefab(Make("Broken barrel", 0, 0));

        var trap = Trigger(Make("Event", -20, 0), 1).AddComponent<Event>();
        trap.audioEvent = true;
        trap.gO = Prefab(Make("Spectre", 0, 0));

        var exit = Trigger(Make("Level exit", 0, -20), 1).AddComponent<TransLevel>();
        exit.Level1 = level1;
        exit.Level2 = !level1;

        Trigger(Make("Flashlight pickup", -30, 0, "FlashLight"), 0.5f);
        Trigger(Make("Red lens pickup", -40, 0, "REDLENS"), 0.5f);
        Trigger(Make("Yellow lens pickup", -50, 0, "Yellowlens"), 0.5f);
    }

    static GameObject Make(string name, float x, float z, string tag = "Untagged", GameObject parent = null)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent?.transform;
        go.transform.position = new Vector3(x, 0, z);
        return go;
    }

    static GameObject Solid(GameObject go, float radius)
    {
        go.AddComponent<Collider>().radius = radius;
        return go;
    }

    static GameObject Trigger(GameObject go, float radius)
    {
        Solid(go, radius).GetComponent<Collider>().isTrigger = true;
        return go;
    }

    /// <summary>Kept out of the scene, for Instantiate.</summary>
    static GameObject Prefab(GameObject go)
    {
        Engine.objects.Remove(go);
        return go;
    }

    /// <summary>Sets each of a script's clips to a placeholder named after the field.</summary>
    static void Clips(MonoBehaviour script)
    {
        foreach (var field in script.GetType().GetFields())
            if (field.FieldType == typeof(AudioClip)) field.SetValue(script, new AudioClip { name = field.Name });
    }
}

/// <summary>
/// Starts scene 0 and runs a frame for each command: key NAME, mouse down, mouse up, click X Y,
/// look DX DY, walk X Z, run N; show prints the last frame's screen and the scene.
/// </summary>
public static class Program {

    public static void Main()
    {
        Scenes.Register();
        Application.LoadLevel(0);
        Engine.Frame();
        Engine.Frame();
        Show();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
            try
            {
                switch (words.Length == 0 ? "" : words[0])
                {
                    case "show": Show(); continue;
                    case "key": Input.keys.Add(Enum.Parse<KeyCode>(words[1])); break;
                    case "mouse":
                        Input.mouse = words[1] == "down";
                        if (Input.mouse) Input.keys.Add(KeyCode.Mouse0);
                        break;
                    case "click": Input.click = new Vector3(Number(1), Number(2), 0); break;
                    case "look":
                        Input.mouseX = Number(1);
                        Input.mouseY = Number(2);
                        break;
                    case "walk": GameObject.Find("Player").transform.position = new Vector3(Number(1), 0, Number(2)); break;
                    case "run":
                        for (int i = 1; i < int.Parse(words[1]) && !Engine.quit; i++) Engine.Frame();
                        break;
                    default: Console.WriteLine("commands: key NAME, mouse down|up, click X Y, look DX DY, walk X Z, run N, show"); continue;
                }
                Engine.Frame();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.GetBaseException().Message);
            }
        }
    }

    static void Show()
    {
        Engine.drawn.ForEach(Console.WriteLine);
        foreach (var go in Engine.objects)
            if (go.activeSelf) Console.WriteLine($"{go.name} [{go.tag}] {go.transform.position}");
    }
}

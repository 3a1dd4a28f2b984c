// The start: does the Unity player's part for one level of the game. Scenes are not written: it
// builds in code the objects that a level's scene holds, named as the scripts look them up, then runs
// frames and plays the presses it is given, and prints the screen in words after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Level
{
    /// <summary>
    /// With 0.02 seconds a frame, 50 frames make one second of game time, so "wait:50" or
    /// "right:50" each play one second.
    /// </summary>
    public const float FrameTime = 0.02f;

    /// <summary>The current scene's objects by name, inactive ones too.</summary>
    static readonly Dictionary<string, GameObject> scene = new Dictionary<string, GameObject>();

    /// <summary>
    /// Exit code 2 means a bad level argument and 1 an unknown press; the lines printed before an
    /// unknown press still stand. A line is printed after the load and after each known press.
    /// </summary>
    static int Main(string[] args)
    {
        // The range 1 to 15 matches the level names that Load puts in the build list.
        if (args.Length == 0 || !int.TryParse(args[0], out int level) || level < 1 || level > 15)
        {
            Console.Error.WriteLine("usage: dotnet run --project example -- LEVEL PRESS...   (LEVEL 1 to 15)");
            return 2;
        }
        // Load runs the first frame itself, so the scene is built and its Start calls have run
        // before the "load" line reads it.
        Load(args[0]);
        Console.WriteLine(Line("load"));
        foreach (string press in args.Skip(1))
        {
            if (!Press(press))
            {
                Console.Error.WriteLine($"unknown press: {press}");
                return 1;
            }
            Console.WriteLine(Line(press));
        }
        return 0;
    }

    /// <summary>Sets the build list (MainMenu at 0, level n at n) and loads the scene with its first frame.</summary>
    public static void Load(string name)
    {
        // The build index equals the level number, so LoadScene(5) from a script loads the scene
        // named "5", and index 0 loads MainMenu.
        Engine.scenes = new[] { "MainMenu" }.Concat(Enumerable.Range(1, 15).Select(n => n.ToString())).ToArray();
        // Engine.Frame calls this only when a pending load takes effect, after it has dropped the
        // old scene's objects and coroutines.
        Engine.sceneLoaded = Build;
        // LoadScene only records the name; nothing is built until Frames(1) runs the next frame.
        SceneManager.LoadScene(name);
        Frames(1);
    }

    /// <summary>What a level's scene holds; MainMenu has no script of this project and holds nothing.</summary>
    static void Build(string name)
    {
        // The old GameObjects are already gone from Engine, so clearing the table stops Line and
        // Press from reaching them by name. For MainMenu the table stays empty, which is why Line
        // stops early there.
        scene.Clear();
        if (name == "MainMenu") return;
        var camera = Add("Main Camera");
        // Camera.main finds only an active object with this tag, and Line reads the camera through
        // it.
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>().orthographicSize = 5;

        var person = Add("person");
        person.transform.localScale = new Vector3(0.14f, 0.14f, 1);
        person.AddComponent<SpriteRenderer>();
        person.AddComponent<Rigidbody2D>();
        person.AddComponent<BoxCollider2D>();
        person.AddComponent<Animator>();
        // Line names these sources by their place in the list, so adding or reordering
        // AudioSources on the person changes what the sound field prints.
        for (int i = 0; i < 4; i++) person.AddComponent<AudioSource>(); // music, step, landing, acid pool
        // AddComponent calls OnEnable at once on an active object, so at that point only the
        // components added above exist. Start runs later, in the first frame, when the whole scene
        // is built.
        person.AddComponent<Rotate>();

        var exit = Add("exit");
        // The "exit" press sends OnTriggerEnter2D to this object with the person's collider as the
        // argument.
        exit.AddComponent<BoxCollider2D>().isTrigger = true;
        exit.AddComponent<Trigger>();

        var platform = Add("platform");
        platform.AddComponent<SpriteRenderer>();
        platform.AddComponent<BoxCollider2D>();
        var step = platform.AddComponent<Step>();
        step.Divider = 8;
        step.HideSecond = 2;
        // The platform test expects the fade to start when the chronometer reads 00:02 and the
        // fade-in to start at 00:05.
        step.ShowSecond = 5;

        var steam = Add("steam");
        steam.AddComponent<ParticleSystem>();
        steam.AddComponent<AudioSource>();
        var jet = steam.AddComponent<SteamTrigger>();
        jet.Divider = 10;
        jet.StartSecond = 2;
        jet.StopSecond = 6;
        // The crate has a 3D Rigidbody so that a spray shows up in its totalForce. The person has
        // only a Rigidbody2D, and the steam test expects that body to stay unpushed.
        Add("crate").AddComponent<Rigidbody>();

        Add("txtChronometer").AddComponent<Text>();
        Add("TextCountDown").AddComponent<Text>();
        Add("btnVolume").AddComponent<Image>();
        Add("btnStartGame");
        // The dialog's children sit under it, so GameObject.Find misses them while the dialog is
        // inactive. The scene table still reaches them, and Line reads them through it.
        var dialog = Add("dialog");
        Add("imgStar", dialog).AddComponent<Image>();
        Add("LevelResult", dialog).AddComponent<Text>().text = "Level Completed !";
        Add("btnNextLevel", dialog);
        Add("btnReplay", dialog);
    }

    static GameObject Add(string name, GameObject parent = null)
    {
        var go = new GameObject(name);
        go.transform.parent = parent?.transform;
        // A repeated name would replace the earlier entry in the table, though both objects stay
        // in the scene.
        return scene[name] = go;
    }

    public static void Frames(int count)
    {
        // Each frame adds FrameTime to Time.time and runs the pending load, the first Start calls,
        // FixedUpdate, Update and the coroutines that are due.
        for (int i = 0; i < count; i++) Engine.Frame(FrameTime);
    }

    /// <summary>Plays one press, the call that the scene's buttons, keys or contacts make; false when unknown.</summary>
    public static bool Press(string press)
    {
        string[] parts = press.Split(':');
        // The count is -1 unless the press has exactly one colon followed by a non-negative
        // integer. For example, "left:25" gives 25, while "left:-1", "left:x" and "a:1:2" give -1.
        int count = parts.Length == 2 && int.TryParse(parts[1], out int n) && n >= 0 ? n : -1;
        var hero = GameObject.Find("person")?.GetComponent<Rotate>();
        // A press with no colon is matched as it is. A press with a valid count is matched as
        // NAME:N, and one with a bad count becomes "" and falls to default. For example, "start:3"
        // becomes "start:N", matches no case and returns false.
        switch (parts.Length == 1 ? press : count < 0 ? "" : parts[0] + ":N")
        {
            case "start": hero.ZoomOnPerson(); break;
            // Walk returns before the shared Frames(1) below, so "right:50" plays exactly 50
            // frames with the key held.
            case "left:N": Walk(hero.Walk2LeftDown, count, hero.Walk2LeftUp); return true;
            case "right:N": Walk(hero.Walk2RightDown, count, hero.Walk2RightUp); return true;
            // Twenty frames (0.4 s) follow each turn, and no extra frame is added.
            case "turnleft": hero.RotateLeft(); Frames(20); return true;
            case "turnright": hero.RotateRight(); Frames(20); return true;
            case "jump": hero.Jump(); break;
            // No physics step runs, so landing and falling are these messages sent straight to the
            // person with the platform's collider.
            case "land": Engine.Send(scene["person"], "OnTriggerStay2D", scene["platform"].GetComponent<Collider2D>()); break;
            case "fall": Engine.Send(scene["person"], "OnTriggerExit2D", scene["platform"].GetComponent<Collider2D>()); break;
            case "exit": Engine.Send(scene["exit"], "OnTriggerEnter2D", scene["person"].GetComponent<Collider2D>()); break;
            case "acid": hero.LevelFailed(); break;
            case "steam":
                // One Enter particle is stored first, so the script's GetTriggerParticles call
                // returns a count of 1 while it handles the message.
                scene["steam"].GetComponent<ParticleSystem>().SetTriggerParticles(
                    ParticleSystemTriggerEventType.Enter, new List<ParticleSystem.Particle> { new ParticleSystem.Particle() });
                Engine.Send(scene["steam"], "OnParticleTrigger");
                break;
            case "spray": Spray(scene["crate"]); break;
            case "volume": hero.SetVolumeStatus(); break;
            case "replay": hero.RestartLevel(); break;
            case "next": hero.NextLevel(); break;
            case "menu": hero.ReturnMainMenu(); break;
            // The key counts as down only during this one frame, because Frame clears keysDown at
            // its end. The break then adds the usual extra frame.
            case "escape": Engine.Frame(FrameTime, KeyCode.Escape); break;
            case "wait:N": Frames(count); return true;
            default: return false;
        }
        // The extra frame lets a scene load requested by the press take effect before the line is
        // printed. For example, after "next" the new scene is already built when Line reads it.
        Frames(1);
        return true;
    }

    static void Walk(Action down, int frames, Action up)
    {
        down();
        Frames(frames);
        up();
    }

    /// <summary>The steam jet hits the object: one collision event with velocity (1, 0, 0).</summary>
    public static void Spray(GameObject target)
    {
        // The event is stored before the message because GetCollisionEvents copies from this table
        // while the script runs. The entry stays, and each spray overwrites it.
        scene["steam"].GetComponent<ParticleSystem>().collisionEvents[target] =
            new List<ParticleCollisionEvent> { new ParticleCollisionEvent { velocity = new Vector3(1, 0, 0) } };
        Engine.Send(scene["steam"], "OnParticleCollision", target);
    }

    /// <summary>The screen in words, numbers with two decimals.</summary>
    public static string Line(string press)
    {
        string name = SceneManager.GetActiveScene().name;
        // The table is empty in MainMenu, so reading the level's objects there would throw.
        if (name == "MainMenu") return $"{press} scene=MainMenu";
        var person = scene["person"];
        var body = person.GetComponent<Rigidbody2D>();
        var anim = person.GetComponent<Animator>();
        var camera = Camera.main;
        string[] sounds = { "music", "step", "land", "acid" };
        // Playing sources are joined in list order, so music plus a step prints "music+step".
        var playing = person.transform.GetComponents<AudioSource>().Select((source, i) => source.isPlaying ? sounds[i] : null).Where(s => s != null);
        var platform = scene["platform"];
        // AddForce only adds, so this is the sum of every push since the scene was built. A new
        // scene builds a new crate starting at zero.
        var crate = scene["crate"].GetComponent<Rigidbody>().totalForce;
        return $"{press} scene={name} hero={Pair(person.transform.position.x, person.transform.position.y)}" +
            $" rot={Number(person.transform.rotation.eulerAngles.z)} scale={Number(person.transform.localScale.x)}" +
            $" alpha={Number(person.GetComponent<SpriteRenderer>().color.a)} gravity={Pair(Physics2D.gravity.x, Physics2D.gravity.y)}" +
            $" walk={anim.GetBool("Walk").ToString().ToLowerInvariant()} jump={anim.GetBool("Jump").ToString().ToLowerInvariant()}" +
            $" force={(body ? Pair(body.totalForce.x, body.totalForce.y) : "none")}" +
            $" camera={Pair(camera.transform.position.x, camera.transform.position.y)} size={Number(camera.orthographicSize)}" +
            $" sound={(playing.Any() ? string.Join("+", playing) : "none")} dialog={OnOff(scene["dialog"].activeSelf)}" +
            $" result=\"{Text("LevelResult")}\" star={Sprite("imgStar")} next={OnOff(scene["btnNextLevel"].activeSelf)}" +
            $" volume={Sprite("btnVolume")} Level={PlayerPrefs.GetInt("Level", 1)} FailCount={PlayerPrefs.GetInt("FailCount", 0)}" +
            $" Mute={PlayerPrefs.GetInt("Mute", 0)} chrono=\"{Text("txtChronometer")}\" countdown=\"{Text("TextCountDown")}\"" +
            $" platform={Number(platform.GetComponent<SpriteRenderer>().color.a)}/{(platform.GetComponent<Collider2D>().isTrigger ? "open" : "solid")}" +
            $" steam={OnOff(scene["steam"].GetComponent<ParticleSystem>().isPlaying)} crate=({Number(crate.x)},{Number(crate.y)},{Number(crate.z)})";
    }

    static string Text(string name) => scene[name].GetComponent<Text>().text;

    static string Sprite(string name) => scene[name].GetComponent<Image>().sprite?.name ?? "none";

    static string OnOff(bool on) => on ? "on" : "off";

    static string Pair(float x, float y) => $"({Number(x)},{Number(y)})";

    /// <summary>Two decimals, invariant culture, with no minus sign on a value that rounds to zero.</summary>
    static string Number(float value) => (Math.Round(value, 2) + 0.0).ToString("0.00", CultureInfo.InvariantCulture);
}

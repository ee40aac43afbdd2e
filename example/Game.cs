/*
 * Runs the game without a screen by reading command lines from the console. Main registers three
 * scene builders with Host, then passes each line to Run until the game quits or input ends. Run
 * turns a command into one of four things: queued input, a number of 1/60-second frames, a
 * reflective LevelManager call, or a printout of texts and object positions. With no scene file,
 * Titel, Level001 and Ende build each scene's objects and wire component fields by hand, sharing
 * Make, Menu and Anzeige. The registration order fixes the scene indices 0, 1 and 2 that
 * Application.loadedLevel reports.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Game
{
    public static void Main()
    {
        Start();
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
            Run(line);
    }

    /// <summary>
    /// Begin loads index 0 at once, and LoadLevel by name looks up these names.
    /// </summary>
    public static void Start() => Host.Begin(("Titel", Titel), ("Level001", Level001), ("Ende", Ende));

    public static void Run(string line)
    {
        // Empty entries are dropped, so a blank line gives null here and runs one frame.
        var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (a.FirstOrDefault())
        {
            case "mouse": Input.mousePosition = new Vector3(Zahl(a[1]), Zahl(a[2]), 0); break;
            // Neither click nor key runs a frame; the next frame reads the queued input and then
            // clears it.
            case "click": Input.down.Add("mouse 0"); break;
            case "key": Input.down.Add(a[1]); break;
            case "wait":
                // Seconds become rounded frames at 60 per second, so "wait 0.3" runs 18 frames.
                for (int i = (int)Math.Round(Zahl(a[1]) * 60); i > 0 && !Host.quit; i--)
                    Host.Frame(1f / 60);
                break;
            // Further words become string arguments, so "button LoadLevel Titel" calls
            // LoadLevel("Titel") on the first LevelManager found. An unknown method name does
            // nothing, and no frame runs.
            case "button": typeof(LevelManager).GetMethod(a[1])?.Invoke(Object.FindObjectsOfType<LevelManager>()[0], a.Skip(2).ToArray()); break;
            case "show": Show(); break;
            default: Host.Frame(1f / 60); break;
        }
    }

    static float Zahl(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static void Show()
    {
        foreach (var t in Object.FindObjectsOfType<Text>())
            Console.WriteLine(t.text);
        Console.WriteLine("scene " + Application.loadedLevel + ", cursor " + (Cursor.visible ? "visible" : "hidden"));
        foreach (var w in Object.FindObjectsOfType<wurfi>())
            Zeige(w, w.Maulwurfplatt);
        foreach (var m in Object.FindObjectsOfType<Muecken>())
            Zeige(m, m.Mueckeklatschmodell);
    }

    static void Zeige(Component c, GameObject platt)
    {
        // Gives the object's screen pixels through the main camera, the same numbers a "mouse x y"
        // command needs to aim at it.
        var p = Camera.main.WorldToScreenPoint(c.transform.position);
        Console.WriteLine($"{c.gameObject.name} at {p.x:0} {p.y:0}" + (platt.activeSelf ? ", squashed" : ""));
    }

    /// <summary>
    /// With worldPositionStays false, x, y and z stay local to the parent.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform, false);
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static void Titel()
    {
        var musik = Make("MusicPlayer");
        musik.AddComponent<AudioSource>();
        musik.AddComponent<MusicPlayer>().Level_01 = Clip("Level_01");
        Menu();
    }

    static void Level001()
    {
        // From height 11, turned 90 degrees about x, the camera looks down on the board at y 0;
        // Camera.main finds it by this tag.
        var kamera = Make("Main Camera", 0, 11, 0);
        kamera.tag = "MainCamera";
        kamera.transform.localRotation = Quaternion.Euler(90, 0, 0);
        kamera.AddComponent<Camera>();

        var hammer = Make("Hammer", 0, 1, 0);
        hammer.AddComponent<Collider>().size = new Vector3(0.5f, 2.2f, 0.5f);
        hammer.AddComponent<Mauseingabe>();
        var schlag = hammer.AddComponent<Hammer>();
        schlag.hau = Clip("Hammer");
        schlag.swingingSpeed = schlag.cooldownSpeed = 20;
        var stiel = Make("Stiel", 0, 0, 0.5f, hammer);
        stiel.AddComponent<Collider>().size = new Vector3(0.3f, 1.2f, 0.3f);
        stiel.AddComponent<Hammer1>();
        var kopf = Make("Kopf", 0, 0, 1, hammer);
        kopf.AddComponent<Collider>().size = new Vector3(0.6f, 0.6f, 0.6f);
        kopf.AddComponent<test>();
        kopf.AddComponent<Hammerkopf>();

        var player = Make("Player").AddComponent<Player>();
        player.hammer = schlag;

        var boden = Make("Boden");
        boden.AddComponent<Collider>().size = new Vector3(20, 0.2f, 20);
        boden.AddComponent<AudioSource>();
        var spawner = boden.AddComponent<bodenspawner>();
        spawner.bla = Clip("Boden");
        // Nine holes in a 3 by 3 grid: x = i % 3 * 4 - 4 gives -4, 0, 4 and z = i / 3 * 3 - 3
        // gives -3, 0, 3, so i = 5 lands at x 4, z 0.
        spawner.Maulwurfloch = Enumerable.Range(0, 9).Select(i => Make("Loch", i % 3 * 4 - 4, 0, i / 3 * 3 - 3, boden).transform).ToArray();
        // The template is taken out of the roots, so it gets no frames. Instantiate remaps fields
        // that point into the copy, such as Maulwurfi, while plAier and hau keep pointing at the
        // shared objects.
        var maulwurf = Host.Prefab("Maulwurf");
        maulwurf.AddComponent<Collider>();
        var w = maulwurf.AddComponent<wurfi>();
        w.Maulwurfi = Make("Maulwurfi", parent: maulwurf);
        w.Maulwurfplatt = Make("Maulwurfplatt", parent: maulwurf);
        w.plAier = player;
        w.hau = Clip("Maulwurf");
        spawner.Maulwurf = maulwurf;

        var flug = Make("Mueckenspawner");
        var mueckenspawner = flug.AddComponent<Mueckenspawner>();
        mueckenspawner.Mueckenflugplatz = new[] { Make("Flugplatz", 6, 0.4f, 1.5f, flug).transform, Make("Flugplatz", 6, 0.4f, -1.5f, flug).transform };
        var muecke = Host.Prefab("Muecke");
        muecke.AddComponent<Collider>().size = new Vector3(0.5f, 0.5f, 0.5f);
        var m = muecke.AddComponent<Muecken>();
        m.MueckeHauptmodell = Make("Mueckenmodell", parent: muecke);
        m.Mueckeklatschmodell = Make("Mueckeklatschmodell", parent: muecke);
        m.plAier = player;
        m.hau = Clip("Muecke");
        mueckenspawner.Muecke = muecke;

        var uhr = Make("Timecounter");
        Anzeige(uhr).LManager = uhr.AddComponent<LevelManager>();
    }

    static void Ende()
    {
        var uhr = Make("Timecounter");
        // While inactive, this Timecounter gets no Start or Update, but the GameController still
        // reads it.
        uhr.SetActive(false);
        Anzeige(uhr);
        Menu();
    }

    static void Menu()
    {
        var menu = Make("LevelManager");
        menu.AddComponent<CurserSichtbarmacher>();
        menu.AddComponent<SpaceButton>().lManager = menu.AddComponent<LevelManager>();
    }

    static Timecounter Anzeige(GameObject uhr)
    {
        var anzeige = Make("GameController").AddComponent<GameController>();
        anzeige.Score = Make("Score").AddComponent<Text>();
        anzeige.Score2 = Make("Score2").AddComponent<Text>();
        anzeige.Zeit = Make("Zeit").AddComponent<Text>();
        return anzeige.timeCounter = uhr.AddComponent<Timecounter>();
    }
}

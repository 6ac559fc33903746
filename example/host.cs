// The start: does Unity's part for the scripts in src/. It builds each scene when it is loaded,
// runs the player loop and hands the scripts a player's taps, touches and trigger contacts, one
// command a line from standard input.
using System.Linq;
using static System.Reflection.BindingFlags;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class host
{
    /// <summary>
    /// Prints the status from start, then one status line per line of standard input until the
    /// input ends.
    /// </summary>
    static void Main()
    {
        System.Console.WriteLine(start());
        for (string line; (line = System.Console.ReadLine()) != null;)
        {
            System.Console.WriteLine(command(line));
        }
    }

    /// <summary>
    /// LoadScene only records the name, so nothing is built until a frame runs: the first frame
    /// destroys any existing objects, builds the menu and starts its scripts, and the second gives
    /// them their first Update.
    /// </summary>
    public static string start()
    {
        SceneManager.build = build;
        SceneManager.LoadScene("mainmenu");
        return command("frames 2");
    }

    // Runs one command, then gives the status line: the scene, the time scale and each active Text.
    public static string command(string line)
    {
        var word = line.Split(' ', 2);
        var arg = word.Length > 1 ? word[1].Trim() : "";
        // n stays 0 for a non-number, so "frames 0", "frames x" and "touch x" fail their guards
        // and get the usage text.
        bool number = int.TryParse(arg, out int n);
        switch (word[0])
        {
            case "frames" when n > 0:
                for (int i = 0; i < n; i++) SceneManager.frame();
                break;
            case "tap":
                // DeclaredOnly requires the script's own class to declare the method; the first
                // running match wins, and the frame after it lets anything it requested, such as a
                // scene change, take effect.
                var script = SceneManager.running().FirstOrDefault(c => c is MonoBehaviour && c.GetType().GetMethod(arg, Public | Instance | DeclaredOnly) != null);
                if (script == null) return $"no script here has {arg}";
                SceneManager.call(script, arg);
                SceneManager.frame();
                break;
            case "touch" when number:
                // The key reads as held for this one frame only, at y 960, the middle row of the
                // stub's 1920-pixel screen.
                Input.held = true;
                Input.mousePosition = new Vector3(n, 960, 0);
                SceneManager.frame();
                Input.held = false;
                break;
            case "hit":
                var thing = SceneManager.objects.FirstOrDefault(g => g.live && g.tag == arg);
                if (thing == null) return $"no active object tagged {arg}";
                // Only the first live object with the tag is hit; every running component
                // elsewhere is offered OnTriggerEnter, and call does nothing where no such method
                // exists.
                foreach (var c in SceneManager.running().Where(c => c.gameObject != thing)) SceneManager.call(c, "OnTriggerEnter", thing.GetComponent<Collider>());
                SceneManager.frame();
                break;
            case "look":
                foreach (var g in SceneManager.objects.Where(g => g.live))
                {
                    System.Console.WriteLine($"{g.name} [{g.tag}] {g.transform.position} {g.GetComponent<Text>()?.text}{g.GetComponent<Image>()?.sprite.name}");
                }
                break;
            default:
                return $"can't read \"{line}\": try frames N, tap NAME, touch X, hit TAG or look";
        }
        return $"{SceneManager.scene} timeScale={Time.timeScale}" + string.Concat(SceneManager.running().OfType<Text>().Select(t => $" {t.gameObject.name}={t.text}"));
    }

    // What the scene files would hold: the objects, their scripts and their serialized fields.
    static void build(string scene)
    {
        if (scene == "mainmenu")
        {
            Sprite[] vib = { new Sprite("vibration off"), new Sprite("vibration on") }, sound = { new Sprite("sound off"), new Sprite("sound on") };
            // Both buttons start on their off sprites and the panel starts hidden; make, off and
            // add return what they create, so the fields point at those objects.
            add<buttonmanger>(make("menu"), "buttons", off(make("settings panel")), "vibreat", add<Image>(make("vibration button"), "sprite", vib[0]),
                "soundim", add<Image>(make("sound button"), "sprite", sound[0]), "vib", vib, "sound", sound);
        }
        if (scene == "playgame")
        {
            var ball = make("ball", "Player");
            ball.transform.position = new Vector3(0, 1, 0);
            var camera = make("camera");
            camera.transform.position = new Vector3(0, 8, -11.15f);
            camera.AddComponent<Camera>();
            add<camreposition>(camera, "player", ball).speed = 5;
            // A bounce lasts about a second and moves the ball 1.5 ahead in 30 physics steps.
            add<player>(ball, "rb", ball.AddComponent<Rigidbody>(), "speed", 4.9f, "logicalspeed", 0.05f, "tscore", add<Text>(make("tscore")),
                "partical", prefab(effect("diamond effect", 0)), "particals", new[] { off(effect("game over effect", 0)), off(effect("game over effect 2", 1)) },
                "jumpaudio", make("jumpaudio").AddComponent<AudioSource>(), "gameoversound", make("gameoversound").AddComponent<AudioSource>(), "camer", camera);
            // Prefabs with staris 0, 5 and 6: a plain stair with a "ponit" child, one with no
            // extra child and one with a "destory" child.
            var stairts = new[] { stair("stair", 0, "ponit"), stair("stair5", 5, null), stair("stair6", 6, "destory") };
            add<stairtcreator>(make("stair creator"), "stairts", stairts, "distance", 9f);
            // Six starting stairs, 1.5 apart, cycle the prefabs: i = 4 gives stairts[1] at z = 6.
            for (int i = 0; i < 6; i++) Object.Instantiate(stairts[i % 3], new Vector3(0, 0, 1.5f * i), Quaternion.identity);
            make("destroyer").AddComponent<destoryer>().transform.position = new Vector3(0, 0, -6);
            add<playscreenbutton>(make("pause screen"), "buttons", off(make("pause panel")));
        }
        if (scene == "gameover")
        {
            add<gameoverui>(make("game over"), "hscoredi", add<Text>(make("best")), "score", add<Text>(make("score")));
        }
    }

    static GameObject make(string name, string tag = null, GameObject parent = null)
    {
        var g = new GameObject(name);
        // Setting a parent keeps the world position, the origin for a new object, so a child's
        // local offset is minus its parent's position; stairs are made at the origin, so their
        // children sit on them.
        g.transform.parent = parent?.transform;
        if (tag == null) return g;
        g.tag = tag;
        g.AddComponent<Collider>();
        return g;
    }

    static GameObject off(GameObject g)
    {
        g.SetActive(false);
        return g;
    }

    // A prefab is kept out of the scene: only Instantiate puts a copy in.
    static GameObject prefab(GameObject g)
    {
        // The objects still exist but get no frames and are not found by hit or look;
        // Instantiate's copies are added back to the list by the GameObject constructor.
        g.tree().ToList().ForEach(t => SceneManager.objects.Remove(t));
        return g;
    }

    static GameObject effect(string name, int no)
    {
        var e = make(name);
        add<particlas>(e, "parti", e.AddComponent<ParticleSystem>(), "no", no);
        return e;
    }

    static GameObject stair(string name, int staris, string extra)
    {
        var s = make(name, "Finish");
        make("landing", "stairt", s);
        if (extra != null) make(extra, extra, s);
        // Every copy starts with its diamond inactive, since cloning keeps the active flag.
        add<stairs>(s, "dimond", off(make("diamond", "diamond", s)), "staris", staris);
        return prefab(s);
    }

    /// <summary>
    /// fields alternates names and values; private fields are found too, for [SerializeField] ones,
    /// and a misspelt name makes GetField give null, so SetValue throws.
    /// </summary>
    static T add<T>(GameObject g, params object[] fields) where T : Component, new()
    {
        var c = g.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
        {
            typeof(T).GetField((string)fields[i], Instance | Public | NonPublic).SetValue(c, fields[i + 1]);
        }
        return c;
    }
}

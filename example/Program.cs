// The start: does the Unity player's part. It builds the four scenes, loads "Menu", then plays
// the commands read from standard input, a line each (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Set by the wrapper in Scene on each load; look prints it first.
    /// </summary>
    public static string scene;

    /// <summary>
    /// Plays lines until standard input ends.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null) Run(line);
    }

    /// <summary>
    /// Calling it again replaces the builders under the same names. The Frame below performs the
    /// Menu load at its end, dropping every object not kept; the new scripts get Awake and Start
    /// only on the next frame.
    /// </summary>
    public static void Start()
    {
        Scene("Menu", () =>
        {
            Obj("Sound", 0, 0).AddComponent<SoundHold>();
            Obj("StartButton", 0, 0).AddComponent<Button>().gameObject.AddComponent<StartButton>();
        });
        Scene("HowTo", () => Obj("HowtoButton", 0, 0).AddComponent<Button>().gameObject.AddComponent<HowtoButton>());
        Scene("RecordScreen", () =>
        {
            Obj("Score", 0, 1).AddComponent<Text>().gameObject.AddComponent<GetScore>();
            Obj("Record", 0, 0).AddComponent<Text>().gameObject.AddComponent<GetRecord>();
            Obj("BackToMenu", 0, -1).AddComponent<Button>().gameObject.AddComponent<BackToMenu>();
        });
        Scene("Game", BuildGame);
        SceneManager.LoadScene("Menu");
        Engine.Frame();
    }

    static void Scene(string name, Action build)
    {
        // Each load records and prints the scene name before building.
        Engine.scenes[name] = () => { scene = name; Console.WriteLine("scene " + name); build(); };
    }

    /// <summary>
    /// Position is set after the parent, so x, y and z are world coordinates even for a child.
    /// </summary>
    static GameObject Obj(string name, float x, float y, float z = 0, GameObject parent = null, string tag = "Untagged")
    {
        GameObject o = new GameObject(name) { tag = tag };
        o.transform.SetParent(parent?.transform);
        o.transform.position = new Vector3(x, y, z);
        return o;
    }

    static void Box(GameObject o, bool trigger = false)
    {
        // A one-unit square; overlaps are reported only when one side is a trigger.
        o.AddComponent<Collider2D>().isTrigger = trigger;
    }

    // Layout: the faults in three rows of nine (x = -5 to 5, 1.25 apart; y = 0, -2.5, -5), a free
    // lane 1.25 above each row; the anchors in two columns at x = -8 and 8 (y = 2.5 down to -6.25),
    // a free lane at x = -6.5 and 6.5 beside them; the pads at y = 5 and the car's road at y = 8.
    static void BuildGame()
    {
        GameObject controller = Obj("GameController", 0, 0);
        CoreGame core = controller.AddComponent<CoreGame>();
        GameControler control = controller.AddComponent<GameControler>();
        controller.AddComponent<ScoreCalc>();

        GameObject holder = Obj("Prefabs", 0, -10);
        // Inactive, so its prefabs stay out of ActiveObjects; Instantiate copies a prefab's own
        // activeSelf without its parent, so clones come out active.
        holder.SetActive(false);
        Func<string, GameObject> prefab = name =>
        {
            // The tag is the prefab's name and clones keep it, so tools carry lowercase tags such
            // as roda.
            GameObject p = Obj(name, 0, -10, -1, holder, name);
            Box(p);
            p.AddComponent<Rigidbody2D>();
            p.AddComponent<FixOptionsMovement>();
            return p;
        };
        core.roda = prefab("roda");
        core.chave = prefab("chave");
        core.extintor = prefab("extintor");
        core.gasolina = prefab("gasolina");
        core.bico = prefab("bico");
        core.aerofolio = prefab("aerofolio");

        core.corners = new GameObject[4];
        for (int c = 0; c < 4; c++)
        {
            // c from 0 to 3 gives (-8, 2.5), (8, 2.5), (-8, -2.5) and (8, -2.5); the anchors step
            // down 1.25, so Anchor31 to Anchor34 run from y -2.5 to -6.25.
            float x = c % 2 == 0 ? -8 : 8, y = c < 2 ? 2.5f : -2.5f;
            core.corners[c] = Obj("Corner" + (c + 1), x, y);
            core.corners[c].AddComponent<CornerControl>();
            // Anchors sit at z -1, in front of z 0 for Physics2D.OverlapPoint, which returns the
            // lowest z.
            for (int k = 0; k < 4; k++) Obj("Anchor" + (c + 1) + (k + 1), x, y - 1.25f * k, -1, core.corners[c]);
        }

        // Lift pads go at x -2 and 2, lower pads at -4 and 4, all at y 5.
        control.lift = Pads("Lift", 2);
        control.lower = Pads("Lower", 4);

        control.carro = Obj("Car", -21, 8);
        control.carro.AddComponent<CarMovement>();
        Box(control.carro);
        // Pneu1 to Pneu4 sit at (-21.4, 8.4), (-20.6, 8.4), (-21.4, 7.6) and (-20.6, 7.6), and
        // move with the car.
        for (int w = 1; w <= 4; w++) Obj("Pneu" + w, -21 + (w % 2 == 0 ? 0.4f : -0.4f), w <= 2 ? 8.4f : 7.6f, 0, control.carro);
        // The car's unit box overlaps this trigger once its x is within 1 of 0.
        Box(Obj("TireMarkTrigger", 0, 8, 0, null, "TireMarkTrigger"), true);
        Obj("TireMark", 0, 7.5f, 1, null, "TireMark").AddComponent<SpriteRenderer>().enabled = false;

        // 27 names, filling three rows of nine.
        List<string> faults = new List<string> { "Gasolina", "Bico", "Aerofolio" };
        for (int i = 1; i <= 4; i++) faults.AddRange(new[] { "Chave" + i, "Roda" + i });
        for (int i = 1; i <= 16; i++) faults.Add("Extintor" + i);
        control.defeitos = new List<GameObject>();
        foreach (string name in faults)
        {
            int i = control.defeitos.Count;
            // i = 11 (Extintor1) gives x = -5 + 1.25 * 2 = -2.5 and y = -2.5 * 1. Trailing digits
            // are cut for the tag, so Extintor16 is tagged Extintor.
            GameObject d = Obj(name, -5 + 1.25f * (i % 9), -2.5f * (i / 9), 0, null, name.TrimEnd("0123456789".ToCharArray()));
            d.AddComponent<DefectControl>();
            if (name.StartsWith("Chave")) d.AddComponent<ChaveController>();
            Box(d, true);
            d.SetActive(false);
            control.defeitos.Add(d);
        }

        control.canvasTimer = Obj("Timer", 0, 10);
        control.canvasTimer.AddComponent<Text>();
        control.canvasTimer.AddComponent<Timer>();
        control.canvasTimer.SetActive(false);
    }

    static GameObject Pads(string name, float x)
    {
        GameObject pads = Obj(name, 0, 5);
        for (int i = 0; i < 2; i++)
        {
            GameObject pad = Obj(name + "Pad" + (i + 1), i == 0 ? -x : x, 5, 0, pads);
            pad.AddComponent<LiftsBehaviour>();
            Box(pad);
        }
        pads.SetActive(false);
        return pads;
    }

    /// <summary>
    /// Invariant culture reads the decimal point as a dot on any machine.
    /// </summary>
    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static void Touch(int finger, TouchPhase phase, float x, float y)
    {
        Engine.Frame(new UnityEngine.Touch { fingerId = finger, phase = phase, position = new Vector2(x, y) });
    }

    /// <summary>Plays one command line: click, touch, drag, wait or look.</summary>
    public static void Run(string line)
    {
        string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return;
        switch (a[0])
        {
            case "click":
                // The frame before gives new scripts Awake and Start ahead of the click. The frame
                // after applies the click's effects, since a scene load happens at the end of a
                // frame.
                Engine.Frame();
                Button button = GameObject.Find(a[1])?.GetComponent<Button>();
                if (button == null) { Console.WriteLine("no button named " + a[1]); return; }
                button.onClick.Invoke();
                Engine.Frame();
                break;
            case "touch":
                Touch(int.Parse(a[1]), Enum.Parse<TouchPhase>(a[2], true), F(a[3]), F(a[4]));
                break;
            case "drag":
                int finger = int.Parse(a[1]);
                float x = F(a[2]), y = F(a[3]);
                Touch(finger, TouchPhase.Began, x, y);
                // The pairs after the start are waypoints; an odd last number is ignored.
                for (int i = 4; i + 1 < a.Length; i += 2)
                {
                    float tx = F(a[i]), ty = F(a[i + 1]);
                    // One Moved touch, each its own frame, per 0.1 units or part of it: a 1.5-unit
                    // leg gives 15. The 1e-4 stops float error from adding a step, and Math.Max
                    // gives a zero-length leg one step.
                    int steps = Math.Max(1, (int)Math.Ceiling(Math.Sqrt((tx - x) * (tx - x) + (ty - y) * (ty - y)) / 0.1 - 1e-4));
                    for (int s = 1; s <= steps; s++) Touch(finger, TouchPhase.Moved, x + (tx - x) * s / steps, y + (ty - y) * s / steps);
                    x = tx;
                    y = ty;
                }
                Touch(finger, TouchPhase.Ended, x, y);
                break;
            case "wait":
                // Frames of 0.02 s, rounded: wait 3 is 150 frames.
                for (int i = (int)Math.Round(F(a[1]) / Time.deltaTime); i > 0; i--) Engine.Frame();
                break;
            case "look":
                Console.WriteLine(scene);
                foreach (GameObject o in Engine.ActiveObjects())
                {
                    Vector3 p = o.transform.position;
                    // Name, tag, x and y to two decimals, then any Text, and hidden for a disabled
                    // SpriteRenderer; nulls are left out.
                    Console.WriteLine(string.Join(" ", new[] { o.name, o.tag, p.x.ToString("0.##", CultureInfo.InvariantCulture),
                        p.y.ToString("0.##", CultureInfo.InvariantCulture), o.GetComponent<Text>()?.text,
                        o.GetComponent<SpriteRenderer>()?.enabled == false ? "hidden" : null }.Where(s => s != null)));
                }
                break;
            default:
                Console.WriteLine("unknown command: " + a[0]);
                break;
        }
    }
}

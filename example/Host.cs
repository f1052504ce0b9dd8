// The host's part of the engine: loads a scene, feeds the player's commands and runs frames,
// and prints what changed on screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Set by the quitting handler and cleared by Load. Run stops running frames once it is set,
    /// and Program's read loop ends on it.
    /// </summary>
    public static bool quit;
    /// <summary>
    /// Drag callbacks per object, as registered by OnDrag: index 0 is begin-drag and index 1 is
    /// drag. The "drag" command finds them here.
    /// </summary>
    private static readonly Dictionary<GameObject, Action<BaseEventData>[]> dragHandlers = new Dictionary<GameObject, Action<BaseEventData>[]>();

    static Host()
    {
        // A static constructor runs once, so the quitting handler is subscribed a single time
        // however often scenes are loaded.
        Application.quitting += () => quit = true;
    }

    /// <summary>Builds the scene ("Main" or "Battle") on the channel, wakes it and runs its first frame.</summary>
    public static void Load(string scene, ChannelType channel)
    {
        quit = false;
        // Cleared so drag handlers from a previously loaded scene are not kept.
        dragHandlers.Clear();
        Engine.BeginLoad();
        // Any scene name other than "Battle" builds the Main scene.
        if (scene == "Battle") BattleScene.Build(channel); else MainScene.Build(channel);
        Engine.EndLoad();
        // Building sits between BeginLoad and EndLoad, and one frame then runs before any command.
        Engine.Frame();
    }

    // Scene building, as a scene file would hold it.
    public static GameObject Go(string name, Transform parent = null, bool active = true, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        // SetParent with false keeps local values, so the position set next is relative to the
        // parent; x and y place UI children and z is always 0.
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        // Objects made inactive here are skipped by Show, Snapshot and the click and drag checks
        // until something activates them.
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component, new()
    {
        GameObject go = Go(name, parent, active);
        // GetComponent is tried first, so asking for a component the object already carries, as
        // Panel<Transform> does, returns that one instead of adding another.
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    public static Text Txt(string name, Transform parent, string text = "")
    {
        Text t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    public static Button Btn(string name, Transform parent, UnityAction onClick = null)
    {
        Button b = Add<Button>(name, parent);
        // A button built without onClick gets no listener here; a script wired elsewhere may add
        // its own.
        if (onClick != null) b.onClick.AddListener(onClick);
        return b;
    }

    /// <summary>A panel that starts closed, with a close button as a scene would wire it.</summary>
    public static T Panel<T>(string name, Transform parent) where T : Component, new()
    {
        // The panel starts inactive. The close button's lambda captures the panel, so clicking it
        // hides the whole panel rather than the button.
        T panel = Add<T>(name, parent, false);
        Btn("CloseBtn", panel.transform, () => panel.gameObject.SetActive(false));
        return panel;
    }

    /// <summary>The Data object of every scene, with its music, effect and voice sources.</summary>
    public static Data AddData(ChannelType channel)
    {
        Data data = Add<Data>("Data");
        data.channelType = channel;
        data.bgAudioSource = Add<AudioSource>("BgAudio", data.transform);
        data.effectAudioSource = Add<AudioSource>("EffectAudio", data.transform);
        data.speakAudioSource = Add<AudioSource>("SpeakAudio", data.transform);
        return data;
    }

    /// <summary>
    /// A clip is only a named AudioClip; no sound data is set.
    /// </summary>
    public static AudioClip Clip(string name) => new AudioClip { name = name };

    public static void OnDrag(GameObject go, Action<BaseEventData> beginDrag, Action<BaseEventData> drag) =>
        dragHandlers[go] = new[] { beginDrag, drag };

    public static GameObject Find(string path)
    {
        // Splits into at most two parts, so "Canvas/ShopPanel/CloseBtn" matches the root "Canvas"
        // by name and passes "ShopPanel/CloseBtn" to Transform.Find. The first root with a
        // matching name wins, and null comes back when nothing matches.
        string[] parts = path.Split(new[] { '/' }, 2);
        GameObject root = Engine.SceneRoots.FirstOrDefault(g => g.name == parts[0]);
        if (root == null || parts.Length == 1) return root;
        Transform t = root.transform.Find(parts[1]);
        return t == null ? null : t.gameObject;
    }

    /// <summary>Runs one command line, then one frame (or N for "frame N"), and prints the changes.</summary>
    public static void Run(string line)
    {
        // Splits on single spaces. Blank lines and lines starting with '#' return before any
        // snapshot or frame.
        string[] a = line.Trim().Split(' ');
        if (a[0].Length == 0 || a[0].StartsWith("#")) return;
        Console.WriteLine("> " + line.Trim());
        // The state before the command is kept so only differences are printed after the frames.
        Dictionary<string, string> before = Snapshot();
        int frames = 1;
        try
        {
            // If the command throws, the message is printed and the default of one frame still
            // runs.
            frames = Execute(a, line.Trim());
        }
        catch (Exception e)
        {
            Console.WriteLine("[exception] " + e.Message);
        }
        // Stops early if a frame sets quit, for example when the game exits.
        for (int i = 0; i < frames && !quit; i++) Engine.Frame();
        PrintChanges(before, Snapshot());
    }

    private static int Execute(string[] a, string line)
    {
        // "send", "frame" and "key" take a name, count or key instead of a path, and one-word
        // commands have none. Every other command's path must resolve, or it is reported and one
        // frame runs.
        bool hasPath = a.Length > 1 && a[0] != "send" && a[0] != "frame" && a[0] != "key";
        GameObject go = hasPath ? Find(a[1]) : null;
        if (hasPath && go == null)
        {
            Console.WriteLine("no object at " + a[1]);
            return 1;
        }
        switch (a[0])
        {
            case "click":
                Button b = go.GetComponent<Button>();
                // Mirrors what a player could press: the object must be shown, then carry an
                // enabled Button; otherwise it is refused and nothing is invoked.
                if (!go.activeInHierarchy) Console.WriteLine("refused: " + a[1] + " is not shown");
                else if (b == null || !b.enabled) Console.WriteLine("refused: " + a[1] + " is not an enabled button");
                else b.onClick.Invoke();
                return 1;
            case "toggle":
                go.GetComponent<Toggle>().isOn = a[2] == "on";
                return 1;
            case "drag":
                if (!go.activeInHierarchy || !dragHandlers.TryGetValue(go, out Action<BaseEventData>[] h))
                {
                    Console.WriteLine("refused: " + a[1] + " cannot be dragged now");
                    return 1;
                }
                // The drag is simulated from the screen point (500, 300) to the right by the given
                // amount. "drag <path> 120" sets the mouse to (500, 300) for begin-drag and to
                // (620, 300) for drag.
                Input.mousePosition = new Vector3(500, 300, 0);
                h[0](new BaseEventData());
                Input.mousePosition = new Vector3(500 + F(a[2]), 300, 0);
                h[1](new BaseEventData());
                return 1;
            case "key":
                // The argument is a KeyCode member name, parsed as an enum.
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1]));
                return 1;
            case "move":
                go.transform.position = new Vector3(F(a[2]), F(a[3]), F(a[4]));
                return 1;
            case "frame":
                // "frame 10" runs ten frames and a bare "frame" runs one; the loop in Run does the
                // running.
                return a.Length > 1 ? int.Parse(a[1]) : 1;
            case "send":
                GameObject target = Engine.SceneRoots.FirstOrDefault(g => g.name == a[1]);
                if (a.Length > 2 && a[2] == "MissionOrders") Console.WriteLine("refused: missed orders come only from the billing SDK, which has none here");
                else if (target == null) Console.WriteLine("no object named " + a[1]);
                else target.SendMessage(a[2], a.Length > 3 ? line.Substring(line.IndexOf(a[2], StringComparison.Ordinal) + a[2].Length + 1) : null);
                return 1;
            case "show":
                if (go != null) Console.WriteLine("at " + go.transform.position);
                // Prints the given object's subtree, or every scene root, and returns 0 frames so
                // the listing shows the state without advancing it.
                foreach (GameObject root in go != null ? new[] { go } : Engine.SceneRoots) Show(root, 0);
                return 0;
            default:
                Console.WriteLine("unknown command: " + a[0]);
                // Unknown commands also run no frame.
                return 0;
        }
    }

    /// <summary>
    /// Invariant culture makes "1.5" parse the same whatever the machine's locale.
    /// </summary>
    private static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// Builds the '/'-joined path from the root down, the same form Find accepts and Snapshot uses
    /// as keys.
    /// </summary>
    private static string PathOf(Transform t) => t.parent == null ? t.gameObject.name : PathOf(t.parent) + "/" + t.gameObject.name;

    /// <summary>What a player sees of an object: its text, toggle, a disabled button, a greyed hero, the player's HP.</summary>
    private static string State(GameObject go)
    {
        var s = new List<string>();
        Text text = go.GetComponent<Text>();
        // Newlines become " | " so each object prints on one line, and empty text is left out.
        if (text != null && text.text.Length > 0) s.Add("\"" + text.text.Replace("\n", " | ") + "\"");
        Toggle toggle = go.GetComponent<Toggle>();
        if (toggle != null) s.Add(toggle.isOn ? "[on]" : "[off]");
        Button button = go.GetComponent<Button>();
        // Buttons are only reported when disabled, so an enabled button shows nothing extra.
        if (button != null && !button.enabled) s.Add("[disabled]");
        RoleWeaAndWing role = go.GetComponent<RoleWeaAndWing>();
        if (role != null && role.isBlack) s.Add("[grey]");
        Player player = go.GetComponent<Player>();
        if (player != null) s.Add("hp " + player.hp + "/" + player.maxHp + (player.isWin ? " [won]" : ""));
        return string.Join(" ", s);
    }

    private static void Show(GameObject go, int depth)
    {
        // An inactive object and its whole subtree are left out.
        if (!go.activeInHierarchy) return;
        Console.WriteLine(new string(' ', depth * 2) + go.name + " " + State(go));
        foreach (Transform child in go.transform) Show(child.gameObject, depth + 1);
    }

    /// <summary>
    /// Maps the path of each active object to its State string. Siblings with the same name share a
    /// path, so the last one visited wins.
    /// </summary>
    private static Dictionary<string, string> Snapshot()
    {
        var shown = new Dictionary<string, string>();
        foreach (GameObject root in Engine.SceneRoots) Collect(root.transform, shown);
        return shown;
    }

    private static void Collect(Transform t, Dictionary<string, string> shown)
    {
        if (!t.gameObject.activeInHierarchy) return;
        shown[PathOf(t)] = State(t.gameObject);
        foreach (Transform child in t) Collect(child, shown);
    }

    private static void PrintChanges(Dictionary<string, string> before, Dictionary<string, string> after)
    {
        // A new path is printed unless its parent also just appeared and its own state is empty.
        // Opening a panel prints the panel and any new children with visible state, not every
        // empty child under it.
        foreach (var kv in after.Where(kv => !before.ContainsKey(kv.Key)))
            if (!after.ContainsKey(Parent(kv.Key)) || before.ContainsKey(Parent(kv.Key)) || kv.Value.Length > 0) Console.WriteLine("  shown: " + kv.Key + " " + kv.Value);
        // Only the topmost vanished object is printed, because children of a parent that also
        // vanished are skipped.
        foreach (var kv in before.Where(kv => !after.ContainsKey(kv.Key)))
            if (!before.ContainsKey(Parent(kv.Key)) || after.ContainsKey(Parent(kv.Key))) Console.WriteLine("  hidden: " + kv.Key);
        // Paths present in both snapshots are printed only when their state string differs.
        foreach (var kv in after.Where(kv => before.TryGetValue(kv.Key, out string old) && old != kv.Value))
            Console.WriteLine("  changed: " + kv.Key + " " + kv.Value);
    }

    /// <summary>
    /// A root's parent is taken as the empty path, so new and vanished roots pass the parent
    /// checks.
    /// </summary>
    private static string Parent(string path) => path.Contains('/') ? path.Substring(0, path.LastIndexOf('/')) : "";
}

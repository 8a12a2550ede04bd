// The host's part: what the Unity player does around the scripts. It loads the first scene, runs
// frames and carries out the typed commands; `show` prints the loaded scenes and the visible texts.
using System;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Host drives the player from typed commands. It keeps only the Settings it was built with, and it
/// reads them only in Start.
/// </summary>
public class Host
{
    readonly Settings settings;

    public Host(Settings settings) { this.settings = settings; }

    /// <summary>
    /// This property only reads the runtime's flag. Once the flag is set, by the `quit` command or
    /// by Stop, Frames stops advancing.
    /// </summary>
    public bool Quit { get { return Runtime.QuitRequested; } }

    /// <summary>
    /// The runtime is reset before anything else, so prefs, application identity and scene
    /// registrations start fresh. The scenes are registered before the first load by name. The
    /// single frame after loading lets the launcher run once before any command arrives.
    /// </summary>
    public void Start()
    {
        Runtime.Reset();
        PlayerPrefs.UseFile(settings.Prefs);
        Application.version = settings.Version;
        Application.productName = settings.Product;
        Scenes.Register(settings);
        SceneManager.LoadNow("Launcher");
        Runtime.Frame();
    }

    public void Stop()
    {
        // The check means that calling Stop after a `quit` command does not quit a second time.
        if (!Runtime.QuitRequested) Runtime.Quit();
    }

    /// <summary>Carries out one typed command and returns what it prints.</summary>
    public string Execute(string line)
    {
        // The split is capped at three parts, so the third part keeps the rest of the line with
        // its spaces. For example, "type nome Ana Luz" gives ["type", "nome", "Ana Luz"].
        var parts = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return "";
        // Only ArgumentException is caught. The helpers throw it for bad input, and its message
        // becomes the printed reply. Any other exception propagates.
        try
        {
            switch (parts[0])
            {
                case "key": Input.Press(Key(parts, 1)); Frames(2); return "";
                case "hold":
                    // Seconds are parsed first, so "hold x" with no seconds fails before anything
                    // is pressed.
                    float seconds = Seconds(parts, 2);
                    // A second word with no '+' that is not a KeyCode name is taken as an object
                    // name. "hold btnJoga 1.5" keeps the pointer on that object, while "hold Space
                    // 1" or "hold LeftShift+A 1" presses keys.
                    if (parts.Length > 1 && !parts[1].Contains('+') && !Enum.TryParse(parts[1], true, out KeyCode _)) return Hold(Named(parts, 1), seconds);
                    // Each key is held for the frames covering the time, with at least one. For
                    // example, 0.5 s with a FrameStep of 0.1 rounds to 5 frames, and 0 s becomes
                    // 1.
                    foreach (var key in parts[1].Split('+')) Input.Press(Key(new[] { key }, 0), Math.Max(1, (int)Math.Round(seconds / Time.FrameStep)));
                    Runtime.Run(seconds); Frames(1); return "";
                case "click": return Click(Named(parts, 1));
                case "drag": return Drag(Named(parts, 1), Seconds(parts, 2));
                case "type": return Type(Named(parts, 1), parts.Length > 2 ? parts[2] : "");
                case "wait": Runtime.Run(Seconds(parts, 1)); return "";
                case "show": return Show();
                case "scene":
                    if (parts.Length < 2) return "scene needs a name\n";
                    // The name is cut from the trimmed line rather than taken from parts, so names
                    // with spaces survive; "scene Nine Balls" would otherwise split. Substring(6)
                    // skips "scene" and one separator. The following Trim drops any extra spaces.
                    // A leading '+' loads the scene additively.
                    string scene = line.Trim().Substring(6).Trim();
                    if (scene.StartsWith("+")) SceneManager.LoadNow(scene.Substring(1), LoadSceneMode.Additive);
                    else SceneManager.LoadNow(scene);
                    Frames(1); return "";
                case "quit": Runtime.Quit(); return "";
                default: return "unknown command: " + parts[0] + " (key, hold, click, drag, type, wait, show, scene, quit)\n";
            }
        }
        catch (ArgumentException e) { return e.Message + "\n"; }
    }

    /// <summary>
    /// The loop stops early once quit is requested, so no frame runs after quitting.
    /// </summary>
    static void Frames(int n) { for (int i = 0; i < n && !Runtime.QuitRequested; i++) Runtime.Frame(); }

    static KeyCode Key(string[] parts, int i)
    {
        // TryParse also accepts numeric strings, so IsDefined is what rejects numbers that are not
        // KeyCode members. Parsing ignores case, so "space" gives Space.
        if (parts.Length <= i || !Enum.TryParse(parts[i], true, out KeyCode key) || !Enum.IsDefined(typeof(KeyCode), key))
            throw new ArgumentException("no such key: " + (parts.Length > i ? parts[i] : "(none)"));
        return key;
    }

    static float Seconds(string[] parts, int i)
    {
        // The invariant culture makes "1.5" parse the same on every system locale. Negative values
        // are rejected.
        if (parts.Length <= i || !float.TryParse(parts[i], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var s) || s < 0)
            throw new ArgumentException("seconds expected");
        return s;
    }

    static GameObject Named(string[] parts, int i)
    {
        if (parts.Length <= i) throw new ArgumentException("an object name is needed");
        // Inactive objects are skipped, so hidden panels cannot be targeted. When several visible
        // objects share a name, the last one in AllObjects order wins.
        var go = Runtime.AllObjects().LastOrDefault(g => g.name == parts[i] && g.activeInHierarchy);
        if (go == null) throw new ArgumentException("no visible object named " + parts[i]);
        return go;
    }

    static string Click(GameObject go)
    {
        var selectable = go.GetComponent<Selectable>();
        // A non-interactable Selectable gets no events and no frame; the command only prints a
        // message.
        if (selectable != null && !selectable.IsInteractable()) return go.name + " is not interactable\n";
        var data = new PointerEventData(EventSystem.current) { pointerPress = go };
        // The handlers run in a real tap's order: down, up, then click. After them the legacy
        // OnMouse messages are sent in that same order.
        foreach (var h in go.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
        foreach (var h in go.GetComponents<IPointerUpHandler>()) h.OnPointerUp(data);
        foreach (var h in go.GetComponents<IPointerClickHandler>()) h.OnPointerClick(data);
        Runtime.Message(go, "OnMouseDown");
        Runtime.Message(go, "OnMouseUp");
        Runtime.Message(go, "OnMouseUpAsButton");
        // One frame runs so that the click's effects show in the next `show`.
        Frames(1);
        return "";
    }

    /// <summary>Keeps the pointer pressed on the object that long, as a finger on a touch screen.</summary>
    static string Hold(GameObject go, float seconds)
    {
        // Only down and up are sent, with no click. Handlers that react to a click alone do not
        // fire.
        var data = new PointerEventData(EventSystem.current) { pointerPress = go };
        foreach (var h in go.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
        Runtime.Run(seconds);
        foreach (var h in go.GetComponents<IPointerUpHandler>()) h.OnPointerUp(data);
        Frames(1);
        return "";
    }

    /// <summary>Rubs the pressed pointer over the object that long, as a finger scratching it.</summary>
    static string Drag(GameObject go, float seconds)
    {
        // Drag sends no pointer events. It places the mouse at the object's world position, moves
        // both axes and holds Mouse0 for the frame count worked out as in `hold`.
        Input.mousePosition = go.transform.position;
        Input.SetAxis("Mouse X", 1); Input.SetAxis("Mouse Y", 1);
        Input.Press(KeyCode.Mouse0, Math.Max(1, (int)Math.Round(seconds / Time.FrameStep)));
        Runtime.Run(seconds);
        // The axes are reset so that frames after the drag see no motion.
        Input.SetAxis("Mouse X", 0); Input.SetAxis("Mouse Y", 0);
        Frames(1);
        return "";
    }

    static string Type(GameObject go, string text)
    {
        // The first matching component wins, in the order InputField, TMP_InputField, Dropdown,
        // TMP_Dropdown. Assigning text fires no end-edit event, so onEndEdit is invoked by hand.
        if (go.GetComponent<InputField>() is InputField f) { f.text = text; f.onEndEdit.Invoke(text); }
        else if (go.GetComponent<TMP_InputField>() is TMP_InputField t) { t.text = text; t.onEndEdit.Invoke(text); }
        else if (go.GetComponent<Dropdown>() is Dropdown d) d.value = Option(d.options.Select(o => o.text).ToList(), text);
        else if (go.GetComponent<TMP_Dropdown>() is TMP_Dropdown td) td.value = Option(td.options.Select(o => o.text).ToList(), text);
        else return go.name + " takes no text\n";
        Frames(1);
        return "";
    }

    static int Option(System.Collections.Generic.List<string> options, string text)
    {
        // Exact option text is matched first, then an index number. For options ["A", "B"], "B"
        // gives 1 and "0" gives 0, unless some option reads "0".
        int i = options.IndexOf(text);
        if (i < 0 && !int.TryParse(text, out i)) throw new ArgumentException("no option " + text);
        return i;
    }

    /// <summary>The loaded scenes, then every visible text with its object's name.</summary>
    public static string Show()
    {
        var sb = new StringBuilder("scenes:");
        for (int i = 0; i < SceneManager.sceneCount; i++)
        {
            var s = SceneManager.GetSceneAt(i);
            sb.Append(" " + s.name + (s == SceneManager.GetActiveScene() ? " (active)" : ""));
        }
        sb.AppendLine();
        foreach (var go in Runtime.AllObjects().Where(g => g.activeInHierarchy))
            foreach (var c in go.GetComponents<Component>())
            {
                // Text and TMP_Text count only while enabled. Input fields are shown in brackets
                // either way. Newlines become " / " so each text stays on one line, and empty
                // texts are skipped.
                string text = c is Text t && t.enabled ? t.text
                    : c is TMP_Text tt && tt.enabled ? tt.text
                    : c is InputField f ? "[" + f.text + "]"
                    : c is TMP_InputField tf ? "[" + tf.text + "]" : null;
                if (!string.IsNullOrEmpty(text)) sb.AppendLine(go.name + ": " + text.Replace("\n", " / "));
            }
        return sb.ToString();
    }
}

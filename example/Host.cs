/*
 * Runs the game from a console. Boot resets the engine host, points saves at a folder, sets two
 * store prices, builds the prefabs, registers the three scene builders, loads "Title" and runs a
 * tenth of a second of frames. MakePrefabs has to come before any scene loads, since the Menus and
 * Game builders read the prefab fields it fills. Main hands each typed line to Execute, which
 * splits it into a command, an optional argument and an optional index, forwards the input to
 * EngineHost and steps one frame so its effect lands before the next line. Show walks the live
 * screens and prints their texts and buttons.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part, which Unity's player would play: registers the scenes and prefabs, starts the
/// game on the "Title" scene, runs the frame loop and carries out typed commands.
/// </summary>
public static partial class Host
{
    /// <summary>Starts afresh with saves under dataPath and runs until the title screen takes clicks.</summary>
    public static void Boot(string dataPath)
    {
        // Reset comes first, so everything registered below goes into a freshly reset host.
        EngineHost.Reset();
        Application.persistentDataPath = dataPath;
        UnityPurchasing.prices["standard"] = "$0.99";
        UnityPurchasing.prices["premium"] = "$2.49";
        MakePrefabs();
        EngineHost.RegisterScene("Title", Title);
        EngineHost.RegisterScene("Menus", Menus);
        EngineHost.RegisterScene("2_Game", Game);
        SceneManager.LoadScene("Title");
        // Screens are built with a non-interactable CanvasGroup, so frames have to run before the
        // title screen can take clicks.
        EngineHost.Run(0.1f);
    }

    /// <summary>Carries out one command line and returns what it prints.</summary>
    public static string Execute(string line)
    {
        // Runs of spaces collapse: "  click  Level01  1 " gives the three words click, Level01 and
        // 1.
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        string arg = words.Length > 1 ? words[1] : null;
        int index = 0;
        float number = 0f;
        // The argument is also tried as a number, with the invariant culture so "0.5" reads as a
        // half on any machine; only wait and touch use it.
        bool hasNumber = arg != null && float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number);
        // Any third word must be an integer, whatever the command, and becomes the index that
        // picks among buttons of the same name; with two words the index stays 0.
        if (words.Length > 2 && !int.TryParse(words[2], out index)) return "usage: " + words[0] + " NAME [N]";
        KeyCode key;
        switch (words[0])
        {
            case "show":
                return Show();
            case "wait":
                if (!hasNumber) return "usage: wait SECONDS";
                EngineHost.Run(number);
                return "";
            case "touch":
                if (!hasNumber) return "usage: touch DX";
                EngineHost.Touch(number);
                // One frame follows the touch so the scripts see it before the next line is read;
                // keys and clicks below do the same.
                EngineHost.Frame();
                return "";
            case "keydown":
            case "keyup":
                // Key names match regardless of case, so "space" finds KeyCode.Space; on failure
                // the reply lists every KeyCode name.
                if (arg == null || !Enum.TryParse(arg, true, out key)) return "unknown key: " + arg + " (keys: " + string.Join(", ", Enum.GetNames(typeof(KeyCode))) + ")";
                if (words[0] == "keydown") EngineHost.KeyDown(key); else EngineHost.KeyUp(key);
                EngineHost.Frame();
                return "";
            case "click":
            case "press":
            case "release":
                if (arg == null) return "usage: " + words[0] + " NAME [N]";
                // Looking the button up first tells a name that is not on the screen apart from a
                // button that is there but refuses the click.
                if (EngineHost.FindButton(arg, index) == null) return "no button named " + arg + (index > 0 ? " #" + index : "") + " is on the screen";
                bool took = words[0] == "click" ? EngineHost.Click(arg, index) : words[0] == "press" ? EngineHost.Press(arg, index) : EngineHost.Release(arg, index);
                EngineHost.Frame();
                return took ? "" : arg + " takes no clicks now";
            default:
                return "unknown command: " + words[0] + " (commands: click, press, release, keydown, keyup, touch, wait, show, quit)";
        }
    }

    /// <summary>The active screens, popups and loading screen: their texts and buttons (* takes clicks).</summary>
    public static string Show()
    {
        StringBuilder text = new StringBuilder();
        List<GameObject> screens = new List<GameObject>();
        // Every interface controller counts as a screen, popups included; loading screens are
        // added after them, so they print last.
        foreach (GenericInterfaceController c in UnityEngine.Object.FindObjectsOfType<GenericInterfaceController>()) screens.Add(c.gameObject);
        foreach (LoadingInterface c in UnityEngine.Object.FindObjectsOfType<LoadingInterface>()) screens.Add(c.gameObject);
        foreach (GameObject screen in screens)
        {
            text.AppendLine("[" + screen.name + "]");
            List<string> buttons = new List<string>();
            Describe(screen.transform, screen, text, buttons);
            if (buttons.Count > 0) text.AppendLine("  buttons: " + string.Join(" ", buttons));
        }
        return text.ToString().TrimEnd();
    }

    static void Describe(Transform t, GameObject screen, StringBuilder text, List<string> buttons)
    {
        // A subtree stops at an inactive object or at another interface controller, so a popup
        // parented under a screen is listed once, under its own heading.
        if (!t.gameObject.activeInHierarchy || (t.gameObject != screen && (t.GetComponent<GenericInterfaceController>() != null))) return;
        Text label = t.GetComponent<Text>();
        if (label != null && label.text != "") text.AppendLine("  " + t.name + ": " + label.text);
        Button button = t.GetComponent<Button>();
        // IsInteractable also weighs the enclosing CanvasGroups, so a button in a screen that has
        // not yet enabled its group shows without the *.
        if (button != null) buttons.Add(t.name + (button.IsInteractable() ? "*" : ""));
        for (int i = 0; i < t.childCount; i++) Describe(t.GetChild(i), screen, text, buttons);
    }

    static void Main(string[] args)
    {
        string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "EndlessRunner");
        Boot(data);
        Console.WriteLine("Saves are in " + data + ". Type commands; 'show' lists the screen.");
        string line;
        // The loop stops when the game asks to quit, when input ends, or on a "quit" line, which
        // never reaches Execute.
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            string output = Execute(line);
            if (output != "") Console.WriteLine(output);
        }
        if (EngineHost.QuitRequested) Console.WriteLine("The game quit.");
    }

    // ---- building blocks of the scenes and prefabs ----

    static GameObject Make(string name, Transform parent = null, float x = 0f, float y = 0f, float z = 0f)
    {
        GameObject go = new GameObject(name);
        // Parenting with worldPositionStays false, before the position is set, makes x, y and z
        // local to the parent.
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static Text Label(string name, Transform parent, string value = "")
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = value;
        return label;
    }

    static Image Picture(string name, Transform parent)
    {
        return Make(name, parent).AddComponent<Image>();
    }

    /// <summary>A button whose clicks reach the screens through ButtonTrigger, or, with an action, call it as the scene wires it.</summary>
    static GameObject MakeButton(string name, Transform parent, Action onClick = null)
    {
        GameObject go = Make(name, parent);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        // A button gets either a ButtonTrigger or the listener, never both.
        if (onClick == null) go.AddComponent<ButtonTrigger>();
        else button.onClick.AddListener(() => onClick());
        return go;
    }

    /// <summary>A screen or popup: its CanvasGroup takes no clicks until the screen enables it.</summary>
    static T Screen<T>(string name, Transform parent = null, bool popup = false) where T : Component
    {
        GameObject go = Make(name, parent);
        CanvasGroup group = go.AddComponent<CanvasGroup>();
        group.interactable = false;
        // A popup ignores the groups above it, so one opened under a screen still takes clicks
        // whatever that screen's group says.
        group.ignoreParentGroups = popup;
        return go.AddComponent<T>();
    }

    static BoxCollider Box(string name, Transform parent, float x, float y, float width, float height, string tag = "Untagged", bool trigger = true)
    {
        GameObject go = Make(name, parent, x, y);
        go.tag = tag;
        BoxCollider box = go.AddComponent<BoxCollider>();
        // Every box is 4 deep along z; callers that need another depth reset size afterwards.
        box.size = new Vector3(width, height, 4f);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>Sets a private [SerializeField] field, as the scene file would.</summary>
    static void Serialized(object target, string field, object value)
    {
        // Only non-public instance fields are searched; if the name is absent GetField returns
        // null and SetValue throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}

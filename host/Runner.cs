// Plays the engine's loop on typed lines and reports, after each line, what changed on screen:
// texts, objects shown or hidden, sprites, and the sounds, animator triggers and log lines.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each command's output is built fresh, but `shown` carries the previous screen state across
/// commands, so every Report prints only the difference from the report before it.
/// </summary>
public class Runner
{
    /// <summary>
    /// Engine time per simulated frame, in seconds; "wait 2" becomes Math.Round(2 / 0.1) = 20
    /// ticks.
    /// </summary>
    const float Frame = 0.1f;
    /// <summary>
    /// The State string of every object at the last report; when empty, the next Report treats the
    /// whole scene as new and lists only active objects that have something to show.
    /// </summary>
    Dictionary<GameObject, string> shown = new Dictionary<GameObject, string>();
    public bool Quit { get; private set; }
    string level;

    public Runner(string level, string dataPath, string serverUrl)
    {
        // The engine is reset before anything is built, so the new scene and its save data start
        // from the given directory; the server URL must be set before Build because the game scene
        // copies it into HttpManager.
        Engine.Reset(dataPath);
        Scenes.ServerUrl = serverUrl;
        Engine.LevelBuilder = Scenes.Build;
        Scenes.Build(level);
        // The field and Engine.LoadedLevel start equal, so Run reports a scene change only when a
        // command loads another level.
        Engine.LoadedLevel = this.level = level;
    }

    /// <summary>Lets the first frames pass: Start, the first requests and the plugins' answers.</summary>
    public string Begin()
    {
        var output = new StringBuilder();
        // Ten frames give one second of engine time before the first report.
        for (int i = 0; i < 10; i++) Engine.Tick(Frame);
        Report(output);
        return output.ToString();
    }

    public string Run(string line)
    {
        var output = new StringBuilder();
        // Splits into at most two parts so the argument keeps its inner spaces, e.g. "type Name
        // hello world" gives "type" and "Name hello world".
        string[] parts = line.Trim().Split(new[] { ' ' }, 2);
        string arg = parts.Length > 1 ? parts[1].Trim() : null;
        switch (parts[0])
        {
            // A blank line neither ticks the engine nor reports.
            case "": return string.Empty;
            case "wait":
                int frames = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / Frame);
                // Each frame also sleeps 100 ms of real time, so engine time and wall time advance
                // together; the loop stops early once a quit is requested.
                for (int i = 0; i < frames && !Engine.QuitRequested; i++) { Thread.Sleep((int)(Frame * 1000)); Engine.Tick(Frame); }
                break;
            // A tap is a press at the fixed screen point (540, 960) followed by one frame.
            case "tap": Input.Press(new Vector3(540, 960)); Engine.Tick(Frame); break;
            case "back": Input.PressKey(KeyCode.Escape); Engine.Tick(Frame); break;
            case "pause": Engine.Broadcast("OnApplicationPause", true); Engine.Tick(Frame); break;
            case "resume": Engine.Broadcast("OnApplicationPause", false); Engine.Tick(Frame); break;
            case "quit": Engine.QuitRequested = true; break;
            case "type":
                string[] typed = arg.Split(new[] { ' ' }, 2);
                // The first word names the object (or a "Parent/Child" path) and the rest is the
                // new text; a missing rest clears the field.
                InputField field = Find(typed[0])?.GetComponent<InputField>();
                if (field == null) output.AppendLine("no input field " + typed[0]);
                else { field.text = typed.Length > 1 ? typed[1] : string.Empty; Engine.Tick(Frame); }
                break;
            case "click":
                // Matches by object name or path first, otherwise by the first active object whose
                // "Text" child shows exactly the argument as printed, so a two-line label
                // "Yes\nNo" is clicked with "click Yes / No".
                GameObject clicked = Find(arg) ?? Engine.Scene.FirstOrDefault(g => g.activeInHierarchy && g.transform.FindChild("Text")?.gameObject.GetComponent<Text>() is Text label && Printed(label) == arg);
                Button button = clicked?.GetComponent<Button>();
                Toggle toggle = clicked?.GetComponent<Toggle>();
                // Checks run in this order: a hidden object is refused, a toggle flips even
                // without a Button, and a Button must exist and be interactable before onClick is
                // invoked.
                if (clicked != null && !clicked.activeInHierarchy) output.AppendLine(arg + " is hidden");
                else if (toggle != null) { toggle.isOn = !toggle.isOn; Engine.Tick(Frame); }
                else if (button == null) output.AppendLine("no button " + arg);
                else if (!button.interactable) output.AppendLine(arg + " is not interactable");
                else { button.onClick.Invoke(); Engine.Tick(Frame); }
                break;
            default:
                // "Object.Method arg" form; with no dot, or a dot in the first position, target
                // stays null and the line is reported as unknown.
                int dot = parts[0].IndexOf('.');
                GameObject target = dot > 0 ? Find(parts[0].Substring(0, dot)) : null;
                string method = dot > 0 ? parts[0].Substring(dot + 1) : parts[0];
                // Takes the first component on which Engine.FindMethod finds the method; SetActive
                // falls back to the GameObject itself, so "Panel.SetActive false" works without
                // any script.
                object owner = target == null ? null : target.GetComponents<Component>().FirstOrDefault(c => Engine.FindMethod(c.GetType(), method) != null)
                    ?? (method == "SetActive" ? (object)target : null);
                if (owner == null) output.AppendLine("unknown command: " + line + " (Object.Method [arg], Object.SetActive true|false, type, click, wait, tap, back, pause, resume, quit)");
                else { Engine.Call(owner, Engine.FindMethod(owner.GetType(), method), arg); Engine.Tick(Frame); }
                break;
        }
        // A command that loaded another level reports "== scene", clears `shown` so the new scene
        // is listed as fresh, and ticks once so its first frame runs; during a quit this is
        // skipped.
        if (Engine.LoadedLevel != level && !Engine.QuitRequested)
        {
            level = Engine.LoadedLevel;
            output.AppendLine("== scene " + level);
            shown.Clear();
            Engine.Tick(Frame);
        }
        // Quit is set only once, so OnApplicationQuit is broadcast a single time and Program's
        // loop ends after this report.
        if (Engine.QuitRequested && !Quit)
        {
            Quit = true;
            Engine.Broadcast("OnApplicationQuit", null);
        }
        Report(output);
        return output.ToString();
    }

    /// <summary>A root object of that name first, then any object; "Parent/Child" names a path.</summary>
    public static GameObject Find(string name)
    {
        var scene = Engine.Scene.ToList();
        if (name.Contains('/'))
        {
            string[] path = name.Split(new[] { '/' }, 2);
            // The first segment must be a root object; the rest is handed to transform.Find, so
            // "A/B/C" becomes A's Find("B/C").
            return scene.FirstOrDefault(g => g.name == path[0] && g.transform.parent == null)?.transform.Find(path[1])?.gameObject;
        }
        // A root object wins over a deeper object of the same name.
        return scene.FirstOrDefault(g => g.name == name && g.transform.parent == null) ?? scene.FirstOrDefault(g => g.name == name);
    }

    static string Path(GameObject go)
    {
        // Builds the printed path from the root down, e.g. "Canvas/Panel/Text".
        return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
    }

    // a label as the host prints it, and as click matches it: line breaks as " / "
    static string Printed(Text text)
    {
        return text.text.Replace("\n", " / ");
    }

    /// <summary>
    /// Joins the visible properties with ", " and prefixes "[hidden] " when the object itself is
    /// inactive (activeSelf), e.g. "[hidden] \"OK\", not interactable"; an empty string means
    /// nothing to print.
    /// </summary>
    static string State(GameObject go)
    {
        var parts = new List<string>();
        Text text = go.GetComponent<Text>();
        if (text != null && text.text != string.Empty) parts.Add("\"" + Printed(text) + "\"");
        InputField input = go.GetComponent<InputField>();
        if (input != null && input.text != string.Empty) parts.Add("input \"" + input.text + "\"");
        Image image = go.GetComponent<Image>();
        if (image != null && image.sprite != null) parts.Add("sprite " + image.sprite.name);
        Slider slider = go.GetComponent<Slider>();
        if (slider != null) parts.Add("bar " + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
        Button button = go.GetComponent<Button>();
        if (button != null && !button.interactable) parts.Add("not interactable");
        Toggle toggle = go.GetComponent<Toggle>();
        if (toggle != null && toggle.isOn) parts.Add("on");
        // Scale is printed only when its x differs from 1.
        if (go.transform.localScale.x != 1) parts.Add("scale " + go.transform.localScale);
        return (go.activeSelf ? "" : "[hidden] ") + string.Join(", ", parts);
    }

    void Report(StringBuilder output)
    {
        // Events are printed before scene changes and cleared, so each appears in exactly one
        // report.
        foreach (string e in Engine.Events) output.AppendLine(e);
        Engine.Events.Clear();
        var now = Engine.Scene.ToDictionary(g => g, State);
        bool fresh = shown.Count == 0;
        foreach (var pair in now)
        {
            string before;
            if (!shown.TryGetValue(pair.Key, out before))
            {
                GameObject parent = pair.Key.transform.parent?.gameObject;
                bool named = pair.Value != "" && pair.Key.activeInHierarchy;
                // In a fresh report only active objects with some state are listed; later, a new
                // object is also listed when it is a root or its parent was already known, so a
                // new subtree prints its top even if empty.
                if (fresh ? named : named || parent == null || shown.ContainsKey(parent)) output.AppendLine("+ " + Path(pair.Key) + " " + pair.Value);
                continue;
            }
            if (before == pair.Value) continue;
            bool wasHidden = before.StartsWith("[hidden]"), hidden = pair.Value.StartsWith("[hidden]");
            // Strips the nine-character "[hidden] " prefix before printing the remaining state.
            string rest = hidden ? pair.Value.Substring(9) : pair.Value;
            if (wasHidden != hidden) output.AppendLine(Path(pair.Key) + (hidden ? " hidden" : " shown") + (rest == "" ? "" : ": " + rest));
            else output.AppendLine(Path(pair.Key) + ": " + rest);
        }
        // A removed object is printed only when it was a root or its parent still exists, so a
        // destroyed subtree shows as one "- " line for its top.
        foreach (var gone in shown.Keys.Where(g => !now.ContainsKey(g) && (g.transform.parent == null || now.ContainsKey(g.transform.parent.gameObject))))
            output.AppendLine("- " + Path(gone));
        // This report's states become the baseline for the next one.
        shown = now;
    }
}

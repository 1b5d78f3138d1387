// The engine's screen and touch, typed: lines read from standard input on a background reader are
// carried out between frames. `look` prints the visible panels, under each its active labels'
// text, its inputs and the paths of the objects that take a click (a toggle's with its state, on or off);
// `tap PATH` touches the active object at that path: for the next frame the mouse button is down at its screen
// point over it (as Unity reports a touch), then NGUI's camera sends OnPress true, OnPress false, OnClick (nothing
// when its collider is off, as the camera's ray then misses it); `type PATH TEXT` sets that UIInput's value; `quit` ends.
// A path is the panel's object name and the names below it; `Name#2` is the second of that name. A path with a
// space in a name is written in double quotes ("Panel/Scroll View/Grid"), as `look` prints it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using UnityEngine;

internal static class Typed
{
    private static readonly ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
    // The object touched on the frame just run: its press and click come after that frame.
    private static GameObject touched;

    public static void StartReader()
    {
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.In.ReadLine()) != null)
                lines.Enqueue(line);
        });
        reader.IsBackground = true;
        reader.Start();
    }

    /// <summary>Carries out the lines that came since the last frame; false once `quit` came.</summary>
    public static bool RunLines()
    {
        Release();
        string line;
        while (lines.TryDequeue(out line))
        {
            line = line.Trim();
            if (line.Length == 0)
                continue;
            Console.WriteLine("> " + line);
            string[] parts = Words(line);
            switch (parts[0])
            {
                case "quit":
                    return false;
                case "look":
                    Look();
                    break;
                case "tap":
                    if (parts.Length > 1)
                        Tap(parts[1]);
                    break;
                case "type":
                    if (parts.Length > 1)
                        Type(parts[1], parts.Length > 2 ? parts[2] : string.Empty);
                    break;
                default:
                    Console.WriteLine("unknown command: " + parts[0] + " (look, tap PATH, type PATH TEXT, quit)");
                    break;
            }
        }
        return true;
    }

    // The command, the path (in double quotes when it holds a space) and the rest of the line.
    private static string[] Words(string line)
    {
        string[] head = line.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (head.Length < 2)
            return head;
        string rest = head[1].TrimStart();
        int end = rest.StartsWith("\"") ? rest.IndexOf('"', 1) : -1;
        if (end < 0)
            return line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        string text = rest.Substring(end + 1).Trim();
        return text.Length == 0 ? new[] { head[0], rest.Substring(1, end - 1) } : new[] { head[0], rest.Substring(1, end - 1), text };
    }

    private static List<IPanel> VisiblePanels()
    {
        List<IPanel> list = new List<IPanel>();
        Transform root = UI.GetRoot();
        if (root == null)
            return list;
        foreach (IPanel panel in root.GetComponentsInChildren<IPanel>())
            if (panel.IsVisible())
                list.Add(panel);
        return list;
    }

    private static void Look()
    {
        foreach (IPanel panel in VisiblePanels())
        {
            Console.WriteLine(panel.gameObject.name);
            foreach (UILabel label in panel.GetComponentsInChildren<UILabel>())
                if (!string.IsNullOrEmpty(label.text))
                    Console.WriteLine("  label " + label.text.Replace("\n", " "));
            foreach (UIInput input in panel.GetComponentsInChildren<UIInput>())
                Console.WriteLine("  input " + PathOf(panel, input.transform) + " = " + input.value);
            List<GameObject> taps = new List<GameObject>();
            Dictionary<GameObject, UIToggle> toggles = new Dictionary<GameObject, UIToggle>();
            foreach (MonoBehaviour script in panel.GetComponentsInChildren<MonoBehaviour>())
            {
                if (TakesClick(script) && Hit(script.gameObject) && !taps.Contains(script.gameObject))
                    taps.Add(script.gameObject);
                if (script is UIToggle)
                    toggles[script.gameObject] = (UIToggle)script;
            }
            foreach (GameObject go in taps)
                Console.WriteLine("  tap " + PathOf(panel, go.transform) + (toggles.ContainsKey(go) ? toggles[go].value ? " = on" : " = off" : string.Empty));
        }
    }

    // The script answers OnClick or OnPress: a button, a listener with a click or press handler, a
    // toggle, or the game's own script; or it is a map region that its panel finds under the touch.
    private static bool TakesClick(MonoBehaviour script)
    {
        if (script is PolygonButton)
            return true;
        UIEventListener listener = script as UIEventListener;
        if (listener != null)
            return listener.onClick != null || listener.onPress != null;
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        return script.GetType().GetMethod("OnClick", flags, null, System.Type.EmptyTypes, null) != null
            || script.GetType().GetMethod("OnPress", flags, null, new[] { typeof(bool) }, null) != null;
    }

    // The camera's ray hits an object whose collider is on; one without a collider stands for its art.
    private static bool Hit(GameObject go)
    {
        Collider[] colliders = go.GetComponents<Collider>();
        foreach (Collider c in colliders)
            if (c.enabled)
                return true;
        return colliders.Length == 0;
    }

    private static string PathOf(IPanel panel, Transform t)
    {
        string path = string.Empty;
        for (; t != panel.transform; t = t.parent)
        {
            int index = 1;
            foreach (Transform sibling in t.parent)
            {
                if (sibling == t)
                    break;
                if (sibling.name == t.name)
                    index++;
            }
            path = "/" + t.name + (index > 1 ? "#" + index : string.Empty) + path;
        }
        path = panel.gameObject.name + path;
        return path.Contains(" ") ? "\"" + path + "\"" : path;
    }

    private static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        foreach (IPanel panel in VisiblePanels())
        {
            if (panel.gameObject.name != names[0])
                continue;
            Transform t = panel.transform;
            for (int i = 1; t != null && i < names.Length; i++)
                t = Child(t, names[i]);
            if (t != null && t.gameObject.activeInHierarchy)
                return t.gameObject;
        }
        Console.WriteLine("no active object at " + path);
        return null;
    }

    private static Transform Child(Transform parent, string name)
    {
        int index = 1;
        int hash = name.LastIndexOf('#');
        if (hash > 0 && int.TryParse(name.Substring(hash + 1), out index))
            name = name.Substring(0, hash);
        foreach (Transform child in parent)
            if (child.name == name && --index == 0)
                return child;
        return null;
    }

    private static void Tap(string path)
    {
        GameObject go = Find(path);
        if (go == null)
            return;
        if (!Hit(go))
        {
            Console.WriteLine("nothing takes a touch at " + path);
            return;
        }
        Release();
        Camera camera = UICamera.mainCamera;
        Input.Touched(camera == null ? Vector3.zero : camera.WorldToScreenPoint(go.transform.position));
        UICamera.hoveredObject = go;
        touched = go;
    }

    // After the touch's frame, NGUI's camera presses and clicks the object touched.
    private static void Release()
    {
        GameObject go = touched;
        touched = null;
        if (go == null)
            return;
        UICamera.currentTouch.current = go;
        UICamera.currentTouch.pressed = go;
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        UICamera.currentTouch.pressed = null;
        UICamera.hoveredObject = null;
    }

    private static void Type(string path, string text)
    {
        GameObject go = Find(path);
        if (go == null)
            return;
        UIInput input = go.GetComponent<UIInput>();
        if (input == null)
            Console.WriteLine(path + " takes no text");
        else
            input.value = text;
    }
}

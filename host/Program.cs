// Does Unity's part for the game: creates the AppStart GameObject, runs the Unity stand-in's frame loop, and
// stands in for the screen and the pointer with commands read from standard input, one a line:
//   screen | click PATH | type PATH TEXT | set PATH VALUE | tab PATH INDEX | drag FROM TO | press PATH |
//   release PATH | pause | resume | wait SECONDS | quit
// PATH is a path from the screen listing or an object's name; PATH#N picks the Nth of several, in listing order.
// The host ends at the end of its input, on quit, or when the game calls Application.Quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    public static void Main()
    {
        new GameObject("EventSystem").AddComponent<EventSystem>();
        new GameObject("AppStart").AddComponent<AppStart>();
        Run(1f);
        string line;
        while (!PlayerLoop.HasQuit && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            int space = line.IndexOf(' ');
            string command = space < 0 ? line : line.Substring(0, space);
            string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            if (command.Length == 0) continue;
            switch (command)
            {
                case "screen": Screen(Console.Out); break;
                case "click": Click(rest); Run(0.5f); break;
                case "type": Type(Before(rest), After(rest)); Run(0.5f); break;
                case "set": Set(Before(rest), After(rest)); Run(0.5f); break;
                case "tab": Tab(Before(rest), After(rest)); Run(0.5f); break;
                case "drag": Drag(Before(rest), After(rest)); Run(0.5f); break;
                case "press": Press(rest); Run(0.5f); break;
                case "release": Release(rest); Run(0.5f); break;
                case "pause": Pause(true); Run(0.5f); break;
                case "resume": Pause(false); Run(0.5f); break;
                case "wait": Run(float.Parse(rest, CultureInfo.InvariantCulture)); break;
                case "quit": return;
                default: Console.WriteLine("unknown command: " + command); break;
            }
        }
    }

    // "PATH REST": the path before the first space and what follows it.
    static string Before(string s)
    {
        int space = s.IndexOf(' ');
        return space < 0 ? s : s.Substring(0, space);
    }

    static string After(string s)
    {
        int space = s.IndexOf(' ');
        return space < 0 ? "" : s.Substring(space + 1);
    }

    // Runs frames for that much game time, letting each step pass in real time as well.
    public static void Run(float seconds)
    {
        for (float t = 0; t < seconds && !PlayerLoop.HasQuit; t += PlayerLoop.FrameStep)
        {
            PlayerLoop.RunFrame();
            Thread.Sleep((int)(PlayerLoop.FrameStep * 1000));
        }
    }

    // Every active UI object, one a line: its path, its kind and its text or value.
    public static void Screen(System.IO.TextWriter output)
    {
        Walk((go, path) =>
        {
            string line = Describe(go);
            if (line != null) output.WriteLine(path + "\t" + line);
        });
    }

    // Visits every active object under the active roots, depth first in child order, with its path.
    static void Walk(Action<GameObject, string> visit)
    {
        foreach (GameObject root in new List<GameObject>(PlayerLoop.Roots))
            if (root.activeSelf) Walk(root.transform, root.name, visit);
    }

    static void Walk(Transform node, string path, Action<GameObject, string> visit)
    {
        visit(node.gameObject, path);
        for (int i = 0; i < node.childCount; i++)
        {
            Transform child = node.GetChild(i);
            if (child.gameObject.activeSelf) Walk(child, path + "/" + child.name, visit);
        }
    }

    // Asks the components the object holds (GetComponent would make them inside a blank placeholder).
    static string Describe(GameObject go)
    {
        Component[] components = go.GetComponents<Component>();
        foreach (Component c in components)
        {
            if (c is InputField) return "InputField\t" + ((InputField)c).text;
            if (c is Toggle) return "Toggle\t" + ((Toggle)c).isOn;
            if (c is Slider) return "Slider\t" + ((Slider)c).value;
        }
        foreach (Component c in components)
            if (c is Button)
            {
                Text[] labels = go.GetComponentsInChildren<Text>();
                return "Button\t" + (labels.Length > 0 ? labels[0].text : "");
            }
        foreach (Component c in components)
            if (c is Text) return "Text\t" + ((Text)c).text;
        return null;
    }

    // The active object at PATH (a path from the screen listing) or with that name; PATH#N is the Nth such object
    // in listing order (a path match before a name match).
    public static GameObject Find(string path)
    {
        int n = 1;
        int hash = path.LastIndexOf('#');
        if (hash > 0 && int.TryParse(path.Substring(hash + 1), out int index))
        {
            n = index;
            path = path.Substring(0, hash);
        }
        var byPath = new List<GameObject>();
        var byName = new List<GameObject>();
        Walk((go, p) =>
        {
            if (p == path) byPath.Add(go);
            else if (go.name == path) byName.Add(go);
        });
        byPath.AddRange(byName);
        return n >= 1 && n <= byPath.Count ? byPath[n - 1] : null;
    }

    static GameObject FindOrSay(string path)
    {
        GameObject go = Find(path);
        if (go == null) Console.WriteLine("no object: " + path);
        return go;
    }

    // The object that handles T: the object itself or the nearest parent holding such a handler, as Unity's event
    // system passes an event up the tree.
    static GameObject Handler<T>(GameObject go) where T : IEventSystemHandler
    {
        for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
            if (t.gameObject.GetComponents<T>().Length > 0) return t.gameObject;
        return null;
    }

    // Sends an event to each handler of T on the object; a handler's exception is logged and the frame goes on.
    static void Send<T>(GameObject go, Action<T> call) where T : IEventSystemHandler
    {
        if (go == null) return;
        foreach (T handler in go.GetComponents<T>())
        {
            try { call(handler); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }

    static PointerEventData Pointer()
    {
        return new PointerEventData(EventSystem.current);
    }

    // The object that takes a press at go: its pointer-down handler, or else its click handler.
    static GameObject Pressed(GameObject go)
    {
        return Handler<IPointerDownHandler>(go) ?? Handler<IPointerClickHandler>(go);
    }

    // Pointer down, up and click, as Unity's event system sends them: the click goes to the pressed object when it
    // is also the one that handles the click.
    public static void Click(string path)
    {
        GameObject go = FindOrSay(path);
        if (go == null) return;
        PointerEventData data = Pointer();
        GameObject pressed = Pressed(go);
        Send<IPointerDownHandler>(pressed, h => h.OnPointerDown(data));
        Send<IPointerUpHandler>(pressed, h => h.OnPointerUp(data));
        if (pressed != null && pressed == Handler<IPointerClickHandler>(go))
            Send<IPointerClickHandler>(pressed, h => h.OnPointerClick(data));
    }

    public static void Press(string path)
    {
        GameObject go = FindOrSay(path);
        PointerEventData data = Pointer();
        if (go != null) Send<IPointerDownHandler>(Pressed(go), h => h.OnPointerDown(data));
    }

    public static void Release(string path)
    {
        GameObject go = FindOrSay(path);
        PointerEventData data = Pointer();
        if (go != null) Send<IPointerUpHandler>(Pressed(go), h => h.OnPointerUp(data));
    }

    // Press on FROM, begin-drag and drag, release, drop on TO (the dragged object in pointerDrag), end-drag.
    public static void Drag(string from, string to)
    {
        GameObject source = FindOrSay(from);
        GameObject target = FindOrSay(to);
        if (source == null || target == null) return;
        PointerEventData data = Pointer();
        GameObject pressed = Pressed(source);
        GameObject dragged = Handler<IDragHandler>(source) ?? Handler<IBeginDragHandler>(source);
        data.pointerDrag = dragged;
        data.position = source.transform.position;
        Send<IPointerDownHandler>(pressed, h => h.OnPointerDown(data));
        Send<IInitializePotentialDragHandler>(dragged, h => h.OnInitializePotentialDrag(data));
        Send<IBeginDragHandler>(dragged, h => h.OnBeginDrag(data));
        Vector2 end = target.transform.position;
        data.delta = end - data.position;
        data.position = end;
        Send<IDragHandler>(dragged, h => h.OnDrag(data));
        Send<IPointerUpHandler>(pressed, h => h.OnPointerUp(data));
        Send<IDropHandler>(Handler<IDropHandler>(target), h => h.OnDrop(data));
        Send<IEndDragHandler>(dragged, h => h.OnEndDrag(data));
    }

    public static void Type(string path, string text)
    {
        GameObject go = Find(path);
        InputField input = go != null ? One<InputField>(go) : null;
        if (input == null) { Console.WriteLine("no input field: " + path); return; }
        try
        {
            input.text = text;
            input.onEndEdit.Invoke(text);
        }
        catch (Exception e) { Debug.LogException(e); }
    }

    // A Slider's value, a Toggle's isOn or a ScrollRect's vertical position (1 top, 0 bottom), or its horizontal one
    // (0 left, 1 right) when it scrolls only sideways; the control fires its onValueChanged.
    public static void Set(string path, string value)
    {
        GameObject go = Find(path);
        Slider slider = go != null ? One<Slider>(go) : null;
        Toggle toggle = go != null ? One<Toggle>(go) : null;
        ScrollRect scroll = go != null ? One<ScrollRect>(go) : null;
        try
        {
            if (slider != null) slider.value = float.Parse(value, CultureInfo.InvariantCulture);
            else if (toggle != null) toggle.isOn = value == "1" || value.Equals("true", StringComparison.OrdinalIgnoreCase);
            else if (scroll != null && !scroll.vertical) scroll.horizontalNormalizedPosition = float.Parse(value, CultureInfo.InvariantCulture);
            else if (scroll != null) scroll.verticalNormalizedPosition = float.Parse(value, CultureInfo.InvariantCulture);
            else Console.WriteLine("no slider, toggle or scroll view: " + path);
        }
        catch (Exception e) { Debug.LogException(e); }
    }

    // Shows a page of the ZUITable at PATH through its own SetCurrentIndex, as its tab titles would.
    public static void Tab(string path, string index)
    {
        GameObject go = Find(path);
        ZUITable table = go != null ? One<ZUITable>(go) : null;
        if (table == null) { Console.WriteLine("no tab table: " + path); return; }
        try { table.SetCurrentIndex(int.Parse(index, CultureInfo.InvariantCulture)); }
        catch (Exception e) { Debug.LogException(e); }
    }

    // The component the object holds (without making one inside a blank placeholder).
    static T One<T>(GameObject go)
    {
        T[] found = go.GetComponents<T>();
        return found.Length > 0 ? found[0] : default(T);
    }

    // OnApplicationPause(paused) to every running behaviour, as when the player leaves the game and comes back.
    public static void Pause(bool paused)
    {
        var scripts = new List<MonoBehaviour>();
        foreach (GameObject root in new List<GameObject>(PlayerLoop.Roots))
            if (root.activeSelf) scripts.AddRange(root.GetComponentsInChildren<MonoBehaviour>());
        foreach (MonoBehaviour mb in scripts)
        {
            if (!mb.isActiveAndEnabled) continue;
            MethodInfo m = null;
            for (System.Type t = mb.GetType(); m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod("OnApplicationPause", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, new[] { typeof(bool) }, null);
            if (m == null) continue;
            try { m.Invoke(mb, new object[] { paused }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }
    }
}

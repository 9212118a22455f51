// Does Unity's part for the game: creates the AppStart GameObject, runs the Unity stand-in's frame loop, and
// stands in for the screen and the pointer with commands read from standard input, one a line:
//   screen | click PATH | type PATH TEXT | wait SECONDS | quit
using System;
using System.Collections.Generic;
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
        while ((line = Console.ReadLine()) != null)
        {
            string[] parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) continue;
            switch (parts[0])
            {
                case "screen": Screen(Console.Out); break;
                case "click": Click(parts.Length > 1 ? string.Join(" ", parts, 1, parts.Length - 1) : ""); Run(0.5f); break;
                case "type": Type(parts[1], parts.Length > 2 ? parts[2] : ""); Run(0.5f); break;
                case "wait": Run(float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture)); break;
                case "quit": return;
                default: Console.WriteLine("unknown command: " + parts[0]); break;
            }
        }
    }

    // Runs frames for that much game time, letting each step pass in real time as well.
    public static void Run(float seconds)
    {
        for (float t = 0; t < seconds; t += PlayerLoop.FrameStep)
        {
            PlayerLoop.RunFrame();
            Thread.Sleep((int)(PlayerLoop.FrameStep * 1000));
        }
    }

    // Every active UI object, one a line: its path, its kind and its text or value.
    public static void Screen(System.IO.TextWriter output)
    {
        foreach (GameObject root in new List<GameObject>(PlayerLoop.Roots))
            if (root.activeSelf) List(root.transform, root.name, output);
    }

    static void List(Transform node, string path, System.IO.TextWriter output)
    {
        string line = Describe(node.gameObject);
        if (line != null) output.WriteLine(path + "\t" + line);
        for (int i = 0; i < node.childCount; i++)
        {
            Transform child = node.GetChild(i);
            if (child.gameObject.activeSelf) List(child, path + "/" + child.name, output);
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

    // The active object at PATH (a path from the screen listing) or with that name.
    public static GameObject Find(string path)
    {
        foreach (GameObject root in new List<GameObject>(PlayerLoop.Roots))
        {
            if (!root.activeSelf) continue;
            if (root.name == path) return root;
            if (path.StartsWith(root.name + "/"))
            {
                Transform found = root.transform.Find(path.Substring(root.name.Length + 1));
                if (found != null) return found.gameObject;
            }
        }
        foreach (GameObject root in new List<GameObject>(PlayerLoop.Roots))
        {
            GameObject found = FindByName(root.transform, path);
            if (found != null) return found;
        }
        return null;
    }

    static GameObject FindByName(Transform node, string name)
    {
        if (!node.gameObject.activeSelf) return null;
        if (node.name == name) return node.gameObject;
        for (int i = 0; i < node.childCount; i++)
        {
            GameObject found = FindByName(node.GetChild(i), name);
            if (found != null) return found;
        }
        return null;
    }

    public static void Click(string path)
    {
        GameObject go = Find(path);
        if (go == null) { Console.WriteLine("no object: " + path); return; }
        PointerEventData data = new PointerEventData(EventSystem.current);
        foreach (IPointerClickHandler handler in go.GetComponents<IPointerClickHandler>())
        {
            // as Unity's event system: a handler's exception is logged and the frame goes on
            try { handler.OnPointerClick(data); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }

    public static void Type(string path, string text)
    {
        GameObject go = Find(path);
        InputField input = go != null ? go.GetComponent<InputField>() : null;
        if (input == null) { Console.WriteLine("no input field: " + path); return; }
        try
        {
            input.text = text;
            input.onEndEdit.Invoke(text);
        }
        catch (Exception e) { Debug.LogException(e); }
    }
}

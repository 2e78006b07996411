// The host example: does the part Unity does. It builds a scene (Scenes.cs), pumps frames, and
// turns the commands read from standard input into clicks, touches and key presses, printing
// what a player would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static int Main(string[] args)
    {
        Host.Start(args.Length > 0 ? args[0] : "select1");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!Host.Command(line, Console.Out)) break;
        }
        return 0;
    }
}

public static class Host
{
    /// <summary>Registers the scenes, builds the first one and runs its first frame.</summary>
    public static void Start(string scene)
    {
        Scenes.Register();
        Runtime.Load(scene);
        Runtime.Frame();
    }

    /// <summary>Runs one command; false for quit.</summary>
    public static bool Command(string line, TextWriter output)
    {
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return true;
        switch (w[0])
        {
            case "click": if (!Click(w[1])) output.WriteLine("no active button " + w[1]); break;
            case "drag": Drag(F(w[1]), F(w[2]), F(w[3]), F(w[4])); break;
            case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); break;
            case "wait": Wait(F(w[1])); break;
            case "show": output.Write(Show()); break;
            case "quit": return false;
            default: output.WriteLine("commands: click NAME, drag X1 Y1 X2 Y2, key K, wait S, show, quit"); break;
        }
        return true;
    }

    private static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>Presses the active button named name, then runs one frame.</summary>
    public static bool Click(string name)
    {
        foreach (var b in UnityEngine.Object.FindObjectsOfType<Button>())
        {
            if (b.name != name || !b.enabled) continue;
            try { b.onClick.Invoke(); }
            catch (Exception e) { Runtime.Report(e); }
            Input.mouseUp = true;   // the press on the button is released in this frame, as in Unity
            Runtime.Frame();
            return true;
        }
        return false;
    }

    /// <summary>Touches down at (x1,y1), moves to (x2,y2) over several frames and releases.</summary>
    public static void Drag(float x1, float y1, float x2, float y2)
    {
        const int steps = 10;
        Input.mousePosition = new Vector3(x1, y1, 0);
        Input.mouseDown = true;
        Input.mouseHeld = true;
        Runtime.Frame();
        for (int i = 1; i <= steps; i++)
        {
            Input.mousePosition = new Vector3(x1 + (x2 - x1) * i / steps, y1 + (y2 - y1) * i / steps, 0);
            Runtime.Frame();
        }
        Input.mouseHeld = false;
        Input.mouseUp = true;
        Runtime.Frame();
    }

    public static void Key(KeyCode key)
    {
        Input.keysUp.Add(key);
        Runtime.Frame();
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < (int)Math.Round(seconds * 60); i++) Runtime.Frame();
    }

    /// <summary>The scene, its active texts, its open dialogs and, in play, the board.</summary>
    public static string Show()
    {
        var sb = new StringBuilder();
        sb.AppendLine("scene: " + Runtime.sceneName);
        foreach (var t in UnityEngine.Object.FindObjectsOfType<Text>())
            sb.AppendLine(t.name + ": " + t.text.Replace("\n", " "));
        var open = new List<string>();
        foreach (var d in Scenes.dialogs) if (d != null && d.activeInHierarchy) open.Add(d.name);
        sb.AppendLine("dialogs: " + (open.Count == 0 ? "none" : string.Join(", ", open)));
        foreach (var d in Scenes.dialogs)
        {
            if (d == null || !d.activeInHierarchy) continue;
            var icons = new List<string>();
            foreach (var img in d.GetComponentsInChildren<Image>()) if (img.sprite != null) icons.Add(img.name + "=" + img.sprite.name);
            foreach (var sr in d.GetComponentsInChildren<SpriteRenderer>()) if (sr.sprite != null) icons.Add(sr.name + "=" + sr.sprite.name);
            if (icons.Count > 0) sb.AppendLine("icons in " + d.name + ": " + string.Join(", ", icons));
        }
        foreach (var row in Board()) sb.AppendLine(row);
        return sb.ToString();
    }

    /// <summary>The board, top row first, as level codes; "." for an empty cell.</summary>
    public static List<string> Board()
    {
        var rows = new List<string>();
        GameObject obj = GameObject.Find("cube");
        cube c = obj == null ? null : obj.GetComponent<cube>();
        if (c == null || c.matrix == null) return rows;
        for (int r = c.matrix.Count - 1; r >= 0; r--)
        {
            var cells = new List<string>();
            foreach (var cell in c.matrix[r])
                cells.Add(cell == null ? "." : MagicElim.jellyName2Index.TryGetValue(cell.name, out int code) ? code.ToString() : "?");
            rows.Add(string.Join(" ", cells));
        }
        return rows;
    }
}

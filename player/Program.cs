// The Unity player's part: builds the scenes, loads scene 0, runs frames and delivers the input
// commands read from standard input (see README).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Player
{
    /// <summary>A fresh start: clean engine, the catalog prefabs, every scene registered, scene 0 loaded.</summary>
    public static void Start()
    {
        Engine.Reset();
        Engine.Build(Catalogs.Build);
        Scenes.Register();
        Engine.Boot(0);
    }

    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>Runs one command line; false once the application quits.</summary>
    public static bool Command(string line)
    {
        string[] a = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0 || a[0].StartsWith("#")) return true;
        switch (a[0])
        {
            case "wait": Engine.Run(F(a[1])); break;
            case "tap":
                var target = GameObject.Find(a[1]);
                if (target == null || Camera.main == null) { Console.WriteLine("no active object " + a[1]); break; }
                Input.SetMouse(Camera.main.WorldToScreenPoint(target.transform.position));
                Input.ClickMouse();
                Engine.Frame();
                break;
            case "touch":
                // A second finger follows as five more fields: X Y PHASE DX DY.
                Input.SetTouches(Enumerable.Range(0, Math.Max(1, (a.Length - 1) / 5)).Select(i => new Touch
                {
                    position = new Vector2(F(a[1 + 5 * i]), F(a[2 + 5 * i])),
                    phase = Enum.Parse<TouchPhase>(a[3 + 5 * i], true),
                    deltaPosition = a.Length > 5 + 5 * i ? new Vector2(F(a[4 + 5 * i]), F(a[5 + 5 * i])) : Vector2.zero
                }).ToArray());
                Engine.Frame();
                break;
            case "key": Input.PressKey(Enum.Parse<KeyCode>(a[1], true)); Engine.Frame(); break;
            case "button": Input.HoldButton(a[1]); Engine.Frame(); Input.ReleaseButton(a[1]); break;
            case "hold": Input.HoldButton(a[1]); Engine.Frame(); break;
            case "release": Input.ReleaseButton(a[1]); Engine.Frame(); break;
            case "axis": Input.SetAxis(a[1], F(a[2])); break;
            case "show":
                Console.WriteLine("SCENE " + Application.loadedLevel + " " + Application.loadedLevelName);
                foreach (var t in Engine.Active<TextMesh>()) Console.WriteLine("  " + t.name + ": " + t.text.Replace("\n", "\\n"));
                break;
            case "quit": Engine.Quit(); return false;
            default: Console.WriteLine("unknown command: " + a[0]); break;
        }
        return true;
    }

    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null) if (!Command(line)) return;
        Engine.Quit();
    }
}

using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>Drives the player as its standard input would.</summary>
static class Play
{
    /// <summary>A new run of the player over a prefs file with these lines ("i|f|s TAB key TAB value").</summary>
    public static void Start(params string[] prefs)
    {
        string file = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
        File.WriteAllLines(file, prefs);
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", file);
        Player.Start();
    }

    /// <summary>A later run over the same prefs file.</summary>
    public static void Restart() => Player.Start();

    public static void Do(params string[] commands) { foreach (var c in commands) Player.Command(c); }

    public static string Text(string name) => Engine.Active<TextMesh>().First(t => t.name == name).text;
    public static bool Shown(string name) => GameObject.Find(name) != null;
    public static T One<T>() where T : Component => Engine.Active<T>().First();
}

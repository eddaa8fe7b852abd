// The start: does the host's part that Unity plays for this game. It builds the scenes, loads Splash, then reads
// commands from standard input (one a line, see README.md), runs frames and prints what the screen shows.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

Commands.Start(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CannonGame", "prefs.txt"));
string line;
while (!Host.quit && (line = Console.ReadLine()) != null) Commands.Run(line);

public static class Commands
{
    /// <summary>
    /// Starts the game as the engine would, with PlayerPrefs kept in this file (null: in memory).
    /// </summary>
    public static void Start(string prefsFile)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Host.Reset();
        Host.Prefs(prefsFile);
        Scenes.Register();
        Host.Load("Splash");
    }

    /// <summary>
    /// wait S, tap, drag DX DY S, key Escape, click NAME, seed N, show.
    /// </summary>
    public static void Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        try
        {
            switch (w[0])
            {
                case "wait":
                    Frames(float.Parse(w[1]));
                    break;
                case "tap":
                    Host.Frame(press: true);
                    Host.Frame(release: true);
                    break;
                case "drag":
                    Host.Axes(float.Parse(w[1]), float.Parse(w[2]));
                    Host.Frame(press: true);
                    Frames(float.Parse(w[3]) - 0.02f);
                    Host.Axes(0, 0);
                    Host.Frame(release: true);
                    break;
                case "key" when w[1] == "Escape":
                    Host.Frame(escape: true);
                    break;
                case "click":
                    Click(string.Join(" ", w.Skip(1)));
                    break;
                case "seed":
                    Host.Seed(int.Parse(w[1]));
                    break;
                case "show":
                    Host.Out.Write(Host.Show());
                    break;
                default:
                    throw new FormatException();
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            Host.Out.WriteLine("unknown command: " + line);
        }
    }

    static void Frames(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / 0.02f) && !Host.quit; i++) Host.Frame();
    }

    /// <summary>
    /// NGUI's click: refused while the object's BoxCollider is disabled; calls the method the scene binds to the
    /// button, else sends OnClick. A frame then runs.
    /// </summary>
    static void Click(string name)
    {
        GameObject go = GameObject.Find(name);
        BoxCollider box = go == null ? null : go.GetComponent<BoxCollider>();
        if (go == null || (box != null && !box.enabled))
        {
            Host.Out.WriteLine("can't click " + name);
            return;
        }
        if (Scenes.buttons.TryGetValue(name, out Action bound))
            bound();
        else
            go.SendMessage("OnClick");
        Host.Frame();
    }
}

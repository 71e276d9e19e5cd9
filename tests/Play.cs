using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example's own scenes through the engine's host calls, as a player does.</summary>
static class Play
{
    public static StringWriter Log;

    /// <summary>Starts the game afresh with these saved bests, and runs until the main menu is up.</summary>
    public static void Start(params (string key, int value)[] saved)
    {
        Engine.Log = Log = new StringWriter();
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in saved)
            PlayerPrefs.SetInt(key, value);
        Scenes.Register();
        Engine.LoadFirst();
        Engine.Run(1);
    }

    /// <summary>Opens a level from the level select, and lets its characters find their tiles.</summary>
    public static void Level(string button, params (string key, int value)[] saved)
    {
        Start(saved);
        Click("Play");
        Click(button);
        Engine.Run(0.1f);
    }

    public static void Click(string text)
    {
        Engine.Click(text);
        Engine.Frame();
    }

    public static void Press(KeyCode key)
    {
        Engine.Press(key);
        Engine.Frame();
    }

    /// <summary>Clicks the tile in that character's view, and waits until it has walked there.</summary>
    public static void Walk(TileControl.Layers colour, int x, int y)
    {
        Program.ClickTile(colour, x, y);
        Engine.Run(2);
    }

    /// <summary>Level01's way through: red holds the plate while blue crosses the door, then all meet on the goal.</summary>
    public static void WinLevel01()
    {
        Walk(TileControl.Layers.Red, 1, 0);
        Walk(TileControl.Layers.Blue, 4, 0);
        Walk(TileControl.Layers.Green, 4, 0);
        Walk(TileControl.Layers.Red, 4, 0);
    }

    public static GameObject Find(string name) => Engine.Objects.First(o => o.name == name);

    public static TileControl Tile(int x, int y) => Find($"Tile {x},{y}").GetComponent<TileControl>();

    public static Vector3 Position(TileControl.Layers colour) => Find(colour + " Character").transform.position;

    /// <summary>The texts drawn in the last frame, one line each.</summary>
    public static string[] Drawn(string kind) => Engine.Drawn.Where(d => d.kind == kind).Select(d => d.text.Replace("\n", " / ")).ToArray();

    /// <summary>The log since the last call, and the log emptied.</summary>
    public static string[] TakeLog()
    {
        string[] lines = Log.ToString().Split('\n', System.StringSplitOptions.RemoveEmptyEntries);
        Log.GetStringBuilder().Clear();
        return lines.Select(l => l.TrimEnd('\r')).ToArray();
    }
}

// The example host: it does the part of Unity's player that the scripts in src/ leave to it. It
// builds the game's scenes in code from the real classes of src/, loads the first and runs frames
// as typed commands say.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>The scenes in build order, each built in code as its scene file would place it.</summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.SetScenes(("Start", BuildStart), ("MainMenu", BuildMainMenu),
            ("Level01", () => BuildLevel("rPRR*Gg", "....D..", "....B..", "....b..")),
            ("Level02", () => BuildLevel("rR*Bb", ".G...", ".g...")));
    }

    static void BuildStart()
    {
        GameObject audio = new GameObject("Audio");
        audio.AddComponent<AudioFactory>();
        audio.AddComponent<AudioManager>();
        new GameObject("Manager") { tag = "Manager" }.AddComponent<GameManager>();
    }

    static void BuildMainMenu()
    {
        new GameObject("Menu Camera").AddComponent<Camera>().gameObject.AddComponent<CamRotateMainMenu>();
        MainMenu menu = new GameObject("Main Menu").AddComponent<MainMenu>();
        menu.yellowStar = Texture("Yellow Star");
        menu.greyStar = Texture("Grey Star");
    }

    static Texture2D Texture(string name) => new Texture2D(1, 1) { name = name };

    /// <summary>
    /// One character a cell, the first row at y = 0: R, G, B tiles of that colour; * the goal; P a
    /// pressure plate that opens the D tiles; r, g, b a character on a tile of its colour.
    /// </summary>
    static void BuildLevel(params string[] rows)
    {
        List<GameObject> doors = new List<GameObject>();
        TileButton plate = null;
        // The goal comes first: TileGoalControl.Start must clear the tile registry before the tiles register.
        var cells = from y in Enumerable.Range(0, rows.Length)
                    from x in Enumerable.Range(0, rows[y].Length)
                    where rows[y][x] != '.'
                    orderby rows[y][x] != '*'
                    select (x, y, c: rows[y][x]);
        foreach (var (x, y, c) in cells)
        {
            TileControl.Layers colour = "RrPD".Contains(c) ? TileControl.Layers.Red : "Gg".Contains(c) ? TileControl.Layers.Green
                : "Bb".Contains(c) ? TileControl.Layers.Blue : TileControl.Layers.All;
            GameObject tile = new GameObject($"Tile {x},{y}") { layer = LayerMask.NameToLayer(colour.ToString()) };
            tile.transform.position = new Vector3(3 * x, -0.5f, 3 * y);
            tile.transform.localScale = new Vector3(3, 1, 3);
            tile.AddComponent<Collider>();
            if (c == '*')
            {
                tile.AddComponent<TileGoalControl>();
                GameObject marker = new GameObject("Goal Marker");
                marker.transform.parent = tile.transform;
                marker.transform.localPosition = new Vector3(0, 1.5f, 0);
                marker.AddComponent<Spin>();
            }
            TileControl control = tile.AddComponent<TileControl>();
            control.BaseLayer = control.CurrentLayer = colour;
            if (c == 'P')
                plate = tile.AddComponent<TileButton>();
            if (c == 'D')
                doors.Add(tile);
            if (char.IsLower(c))
                BuildCharacter(colour, x, y);
        }
        if (plate != null)
            plate.tilesControlled = doors.ToArray();
        new GameObject("Camera Control").AddComponent<CameraControl>();
        InGameMenu menu = new GameObject("In Game Menu").AddComponent<InGameMenu>();
        menu.yellowStar = Texture("Yellow Star");
        menu.greyStar = Texture("Grey Star");
        GameObject bot = new GameObject("Bot");
        bot.transform.position = new Vector3(3, 4, 6);
        bot.AddComponent<BotHover>();
    }

    /// <summary>Its camera looks down at it from CharacterControl's offset, in its third of the screen.</summary>
    static void BuildCharacter(TileControl.Layers colour, int x, int y)
    {
        GameObject view = new GameObject(colour + " Camera") { tag = colour + "Cam" };
        view.transform.rotation = Quaternion.Euler(45, 45, 0);
        Camera camera = view.AddComponent<Camera>();
        camera.rect = new Rect((int)colour / 3f, 0, 1 / 3f, 1);
        GameObject body = new GameObject(colour + " Character") { tag = "Player" };
        body.transform.position = new Vector3(3 * x, 0, 3 * y);
        CharacterControl control = body.AddComponent<CharacterControl>();
        control.CharacterColour = colour;
        control.myCamera = camera;
    }
}

public static class Program
{
    public static void Main()
    {
        Engine.SavePrefsTo("PlayerPrefs.txt");
        Scenes.Register();
        Engine.LoadFirst();
        string line;
        while (!Engine.Quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string rest = string.Join(' ', words.Skip(1));
            switch (words.FirstOrDefault())
            {
                case "quit":
                    return;
                case "wait":
                    Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture));
                    break;
                case "click":
                    Engine.Click(rest);
                    Engine.Frame();
                    if (!Engine.Drawn.Any(d => d.kind == "Button" && d.text.Split('\n')[0] == rest))
                        Console.WriteLine("No button \"" + rest + "\" was drawn.");
                    break;
                case "press":
                    Engine.Press(words.Skip(1).Select(Enum.Parse<KeyCode>).ToArray());
                    Engine.Frame();
                    break;
                case "tile":
                    ClickTile(Enum.Parse<TileControl.Layers>(words[1], true), int.Parse(words[2]), int.Parse(words[3]));
                    break;
                case "show":
                    Show();
                    break;
                case null:
                    break;
                default:
                    Console.WriteLine("Commands: wait SECONDS, click TEXT, press KEY..., tile COLOUR X Y, show, quit.");
                    break;
            }
        }
    }

    /// <summary>A left click, for one frame, where that colour's camera shows the top of the tile at cell x,y.</summary>
    public static void ClickTile(TileControl.Layers colour, int x, int y)
    {
        Camera camera = GameObject.FindGameObjectWithTag(colour + "Cam")?.camera;
        if (camera == null)
        {
            Console.WriteLine("No " + colour + " camera in this scene.");
            return;
        }
        Engine.ClickAt(camera.WorldToScreenPoint(new Vector3(3 * x, 0, 3 * y)));
        Engine.Frame();
    }

    static void Show()
    {
        foreach (var (kind, text) in Engine.Drawn)
            Console.WriteLine(kind + ": " + text.Replace("\n", " / "));
        foreach (GameObject go in Engine.Objects)
        {
            string off = string.Join(", ", go.GetComponents<Behaviour>().Where(b => !b.enabled).Select(b => b.GetType().Name));
            Console.WriteLine($"{go.name} [{go.tag}, {LayerMask.LayerToName(go.layer)}] at {go.transform.position}, rotation {go.transform.rotation.eulerAngles}"
                + (off == "" ? "" : "; off: " + off));
        }
    }
}

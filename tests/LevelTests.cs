using System.Linq;
using UnityEngine;
using Xunit;
using static TileControl.Layers;

public class LevelTests
{
    [Fact]
    public void ClickedTileInItsViewWalksTheCharacterThereCellByCell()
    {
        Play.Level("level 1");
        Play.TakeLog();

        // Red walks from cell 0,0 over the plate at 1,0 and the R tiles to 3,0. That is three cell
        // moves, ending at world x 9.
        Play.Walk(Red, 3, 0);

        Assert.Equal(new Vector3(9, 0, 0), Play.Position(Red));
        Assert.Equal(3, CharacterControl.movesMade);
        // Stepping on the plate logs a Menu Click (see the plate test), so it is filtered out and
        // only the move sounds are compared.
        string[] sounds = Play.TakeLog().Where(l => l != "Sound: Menu Click (volume 1)").ToArray();
        Assert.Equal(new[] { "Sound: Succesful Moe (volume 0.5)" }.Concat(Enumerable.Repeat("Sound: Flame Move Loop (volume 0.15)", 4)), sounds);
    }

    [Fact]
    public void OtherColoursUnreachableTilesAndOtherViewsMoveNothing()
    {
        Play.Level("level 1");

        // Each target is out of reach. 5,0 is a green tile. Blue's way to 4,0 crosses the red door
        // at 4,1, and the door is shut while no one stands on the plate. Green's 3,0 is red.
        Play.Walk(Red, 5, 0);
        Play.Walk(Blue, 4, 0);
        Play.Walk(Green, 3, 0);

        // These are the three start cells, 0,0, 6,0 and 4,3, at world 3x, 0, 3y.
        Assert.Equal((new Vector3(0, 0, 0), new Vector3(18, 0, 0), new Vector3(12, 0, 9)), (Play.Position(Red), Play.Position(Green), Play.Position(Blue)));
        Assert.Equal(0, CharacterControl.movesMade);
    }

    [Fact]
    public void TileUnderACharacterIsSharedUntilItLeaves()
    {
        Play.Level("level 1");
        TileControl start = Play.Tile(0, 0);
        // 0,0 is an R cell, but while the red character stands on it, it reads All.
        Assert.Equal((All, LayerMask.NameToLayer("All")), (start.CurrentLayer, start.gameObject.layer));

        Play.Walk(Red, 2, 0);

        Assert.Equal((Red, LayerMask.NameToLayer("Red")), (start.CurrentLayer, start.gameObject.layer));
        Assert.Equal(All, Play.Tile(2, 0).CurrentLayer);
    }

    [Fact]
    public void PressurePlateOpensItsTilesOnlyWhileHeld()
    {
        Play.Level("level 1");

        Play.TakeLog();
        Play.Walk(Red, 1, 0);
        Assert.Equal(All, Play.Tile(4, 1).CurrentLayer);
        Assert.Single(Play.TakeLog(), l => l == "Sound: Menu Click (volume 1)");
        // Leaving the plate for 2,0 shuts the door at 4,1 again, back to Red.
        Play.Walk(Red, 2, 0);

        Assert.Equal(Red, Play.Tile(4, 1).CurrentLayer);
    }

    [Fact]
    public void AllThreeOnTheGoalWinAndStopTheCharacters()
    {
        Play.Level("level 1");
        // 4,0 is the goal. 5,0 is green's own tile beside it, so stepping there clears the flag.
        Play.Walk(Green, 4, 0);
        Assert.True(TileGoalControl.green);
        Play.Walk(Green, 5, 0);
        Assert.False(TileGoalControl.green);
        Assert.False(TileGoalControl.win);

        Play.WinLevel01();

        Assert.True(TileGoalControl.win);
        Assert.All(GameObject.FindGameObjectsWithTag("Player"), p => Assert.False(p.GetComponent<CharacterControl>().enabled));
    }

    [Fact]
    public void WinScreenShowsMovesAndStarsAndSavesOnlyABetterBest()
    {
        foreach (string leave in new[] { "Next Level", "Restart Level", "Main Menu" })
        foreach (var (saved, kept) in new[] { (0, 13), (14, 13), (9, 9) })
        {
            // Each pair is the best saved before the win and the best expected after a 13-move
            // win. No best (0) and 14 both give way to 13, while a better 9 is kept, whichever
            // button leaves the screen.
            Play.Level("level 1", ("Level01Moves", saved));
            Play.Walk(Red, 3, 0);
            Play.TakeLog();
            Play.WinLevel01();
            // 3.5 s is 175 frames of 0.02 s.
            Engine.Run(3.5f);

            Assert.Contains("You finished in 13 moves.", Play.Drawn("Label"));
            Assert.Equal(new[] { "Yellow Star", "Yellow Star", "Grey Star" }, Play.Drawn("Texture"));
            // Substring(7, …) drops the seven characters of "Sound: " and the volume part. For
            // example, "Sound: Gold Star 1 (volume …)" gives "Gold Star 1".
            Assert.Equal(new[] { "Gold Star 1", "Gold Star 2", "Silver Star 3" }, Play.TakeLog().Where(l => l.Contains("Star")).Select(l => l.Substring(7, l.IndexOf(" (") - 7)));
            Play.Click(leave);
            Assert.Equal(kept, PlayerPrefs.GetInt("Level01Moves", 0));
        }
    }

    [Fact]
    public void PauseMenuBlocksClicksAndResumesRestartsOrLeaves()
    {
        Play.Level("level 1");
        Play.Walk(Red, 2, 0);
        Play.Press(KeyCode.Escape);
        // With the pause menu open, this click must leave red on 2,0, at world x 6.
        Play.Walk(Red, 3, 0);
        Assert.Equal(new Vector3(6, 0, 0), Play.Position(Red));
        Play.Click("Resume");
        Assert.False(InGameMenu.inMenu);

        Play.Press(KeyCode.Escape);
        Play.Click("Restart Level");
        Engine.Frame();
        Assert.Equal(("Level01", 0, new Vector3(0, 0, 0)), (Application.loadedLevelName, CharacterControl.movesMade, Play.Position(Red)));

        Play.Press(KeyCode.Escape);
        Play.Click("Next Level");
        Engine.Frame();
        Play.Press(KeyCode.Escape);
        Assert.Equal("Level02", Application.loadedLevelName);
        // Level02 is the last scene in the build. Its pause menu draws no Next Level button, only
        // the camera buttons and Resume, Restart Level and Main Menu.
        Assert.Equal(new[] { "Red", "Green", "Blue", "Resume", "Restart Level", "Main Menu" }, Play.Drawn("Button"));

        Play.Click("Main Menu");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void KeyboardHintShowsForTwoSecondsAfterAnArrowOrASDF()
    {
        Play.Level("level 1");
        const string hint = "Use the mouse or touch the screen to direct the triplets to safty.";
        foreach (KeyCode key in new[] { KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.A, KeyCode.S, KeyCode.D, KeyCode.F })
        {
            Play.Press(key);
            // 1.9 s is 95 frames, and the hint must still be drawn then. The 10 frames after that
            // reach 2.1 s, by which time it must be gone.
            Engine.Run(1.9f);
            Assert.Contains(hint, Play.Drawn("Label"));
            Engine.Run(0.2f);
            Assert.DoesNotContain(hint, Play.Drawn("Label"));
        }
    }

    [Fact]
    public void CameraButtonsEnableExactlyTheChosenCamera()
    {
        Play.Level("level 1");
        // The cameras are looked up by colour tag, in the same Red, Green, Blue order that the
        // comparison below uses.
        Camera[] views = new[] { "RedCam", "GreenCam", "BlueCam" }.Select(t => GameObject.FindGameObjectWithTag(t).camera).ToArray();

        foreach (string button in new[] { "Green", "Blue", "Red" })
        {
            Play.Click(button);
            // Only the clicked colour's camera is enabled. For example, after Blue the result is
            // false, false, true.
            Assert.Equal(new[] { "Red", "Green", "Blue" }.Select(c => c == button), views.Select(v => v.enabled));
        }
    }

    [Fact]
    public void BotHoversNearWhereItBeganAndTheGoalMarkerSpins()
    {
        Play.Level("level 1");
        Transform bot = Play.Find("Bot").transform, marker = Play.Find("Goal Marker").transform;
        float turned = marker.rotation.eulerAngles.y, farthest = 0;

        // 500 frames of 0.02 s are 10 s.
        for (int i = 0; i < 500; i++)
        {
            Engine.Frame();
            Vector3 drift = bot.position - new Vector3(3, 4, 6);
            farthest = new[] { farthest, System.Math.Abs(drift.x), System.Math.Abs(drift.y), System.Math.Abs(drift.z) }.Max();
        }

        // Every axis must stay within 0.5 of the start point, yet the largest drift must reach
        // 0.05, so the bot must actually move.
        Assert.InRange(farthest, 0.05f, 0.5f);
        // Over those 10 s the marker must have turned 10 degrees about y, to one decimal place.
        Assert.Equal(10, marker.rotation.eulerAngles.y - turned, 1);

        Vector3 facing = marker.rotation * Vector3.forward;
        marker.GetComponent<Spin>().speed = new Vector3(90, 0, 0);
        // 100 frames are 2 s. The test expects a speed of 90 about x to give a half turn over that
        // time, which negates the z of the marker's forward.
        for (int i = 0; i < 100; i++)
            Engine.Frame();
        Assert.Equal(-facing.z, (marker.rotation * Vector3.forward).z, 2);
    }

    [Fact]
    public void GetPathTakesTheShortestRouteOverItsColourAndAll()
    {
        Play.Level("level 1");
        string Path(int fx, int fy, int tx, int ty, TileControl.Layers colour) =>
            TileControl.GetPath(fx, fy, tx, ty, colour) is { } path ? string.Join(" ", path.Select(n => n.x + "," + n.y)) : null;

        // Red's route runs over its R tiles and the All goal. Blue's route from 4,3 is cut by the
        // red door at 4,1. Green's route from 6,0 ends at the red 3,0.
        Assert.Equal("0,0 1,0 2,0 3,0 4,0", Path(0, 0, 4, 0, Red));
        Assert.Null(Path(4, 3, 4, 0, Blue));
        Assert.Null(Path(6, 0, 3, 0, Green));
        // Opening the door by hand lets blue go straight along column 4.
        Play.Tile(4, 1).ChangeLayer(All);
        Assert.Equal("4,3 4,2 4,1 4,0", Path(4, 3, 4, 0, Blue));

        // The dead end (2,1), whose neighbours are all queued by then, is tried before (4,0) on the way.
        foreach (var (x, y) in new[] { (0, 1), (2, 1), (0, 2), (1, 2) })
        {
            TileControl added = new GameObject($"Tile {x},{y}").AddComponent<TileControl>();
            added.transform.position = new Vector3(3 * x, 0, 3 * y);
            // Start is called by hand because no frame runs before GetPath. Engine only marks a
            // behaviour started when it calls Start itself, so a later frame would call this Start
            // again.
            added.Start();
        }
        // The route runs from the added cells round to 0,0, along row 0 to the goal, then to the
        // door at 4,1. That is nine cells.
        Assert.Equal("1,2 0,2 0,1 0,0 1,0 2,0 3,0 4,0 4,1", Path(1, 2, 4, 1, Red));
    }
}

/*
 * Drives the menu scenes end to end through the Play helpers and the Engine host, as a player
 * would. Each test first calls Play.Start, which clears PlayerPrefs, writes the given saved bests,
 * registers the scenes and runs one second so the main menu is up. Play.Click already advances one
 * frame, and the extra Engine.Frame calls make Drawn show the screen the click opened. Sounds are
 * checked through the shared log, so Play.TakeLog is called first to discard earlier lines.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void StartSceneOpensTheMainMenuAndKeepsAudioAndManager()
    {
        Play.Start();

        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(new[] { "Audio", "Manager", "Menu Camera", "Main Menu" }, Engine.Objects.Select(o => o.name));
        AudioFactory audio = Play.Find("Audio").GetComponent<AudioFactory>();
        // Reflection picks out every private instance AudioClip field, and 14 matches the 14 play
        // calls checked in the last test.
        FieldInfo[] clips = typeof(AudioFactory).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(AudioClip)).ToArray();
        Assert.Equal(14, clips.Length);
        // Every clip field must be filled once the start scene has loaded.
        Assert.All(clips, f => Assert.NotNull(f.GetValue(audio)));
        // The ten target scores are indexed from level 1, so level 2's target of 13 is the
        // developer best shown on its button.
        Assert.Equal(new[] { 12, 13, 13, 35, 25, 32, 18, 24, 28, 26 }, GameObject.FindGameObjectWithTag("Manager").GetComponent<GameManager>().targetScores);
    }

    [Fact]
    public void MenuButtonsShowTheirScreensWithAClickAndQuitStops()
    {
        Play.Start();
        foreach (var (button, screen) in new[] { ("Play", "level 1 / "), ("Instructions", "Trivarient / "), ("Credits", "Sam Fielding - Programming") })
        {
            Play.TakeLog();
            Play.Click(button);
            Engine.Frame();
            // Drawn turns newlines into " / ", so "level 1 / " matches the first line of a level
            // button, and a screen's text may be drawn as either a button or a label.
            Assert.Contains(Play.Drawn("Button").Concat(Play.Drawn("Label")), text => text.StartsWith(screen));
            Assert.Equal(new[] { "Sound: Menu Click (volume 1)" }, Play.TakeLog());
            Play.Click("Back");
            Engine.Frame();
            Assert.Equal(new[] { "Play", "Instructions", "Credits", "Quit" }, Play.Drawn("Button"));
        }

        Play.Click("Quit");

        Assert.True(Engine.Quit);
    }

    [Fact]
    public void LevelButtonsShowBestTargetAndStarsAndOpenTheirLevel()
    {
        // Levels 2 to 4 get saved bests while level 1 has none.
        Play.Start(("Level02Moves", 17), ("Level03Moves", 16), ("Level04Moves", 35));
        Play.Click("Play");
        Engine.Frame();

        var drawn = Engine.Drawn.ToList();
        string Stars(int level)
        {
            // The level's button is found by its first line, and the next three drawn items are
            // read as its stars by their first character.
            int button = drawn.FindIndex(d => d.text.StartsWith("level " + level + "\n"));
            return string.Concat(drawn.Skip(button + 1).Take(3).Select(d => d.text[0]));
        }
        Assert.Contains("level 2 / your best = 17 / developer best = 13", Play.Drawn("Button"));
        // For example, level 1 with no saved best shows GGG, and level 4 with a best of 35 against
        // a target of 35 shows YYY.
        Assert.Equal(new[] { "GGG", "YGG", "YYG", "YYY" }, new[] { 1, 2, 3, 4 }.Select(Stars));

        Play.Click("level 2");

        Assert.Equal("Level02", Application.loadedLevelName);
    }

    [Fact]
    public void LeftButtonWithRWipesTheSavedBests()
    {
        Play.Start(("Level01Moves", 9));

        // R on its own must leave the saved best alone.
        Play.Press(KeyCode.R);
        Assert.Equal(9, PlayerPrefs.GetInt("Level01Moves", 0));
        // The mouse button and R are held down together in one frame.
        Engine.Press(KeyCode.Mouse0, KeyCode.R);
        Engine.Frame();

        Assert.Equal(0, PlayerPrefs.GetInt("Level01Moves", 0));
    }

    [Fact]
    public void MenuCameraTurnsAboutTheUpAxis()
    {
        Play.Start();
        Transform view = Play.Find("Menu Camera").transform;
        Vector3 before = view.rotation.eulerAngles;

        Engine.Run(1);

        Vector3 after = view.rotation.eulerAngles;
        // One second of turning raises the yaw by 5 degrees, to two decimals.
        Assert.Equal(5, after.y - before.y, 2);
        Assert.Equal((0f, 0f), (after.x, after.z));
    }

    [Fact]
    public void EachPlayCallPlaysItsOwnClipAndOutOfRangeNumbersPlayNothing()
    {
        Play.Start();
        var calls = new (System.Action play, string sound)[]
        {
            (AudioFactory.playMenuButtonClick, "Menu Click (volume 1)"),
            (() => AudioFactory.playGoldStar(1), "Gold Star 1 (volume 1)"),
            (() => AudioFactory.playGoldStar(2), "Gold Star 2 (volume 1)"),
            (() => AudioFactory.playGoldStar(3), "Gold Star 3 (volume 1)"),
            (() => AudioFactory.playGreyStar(1), "Silver Star 1 (volume 1)"),
            (() => AudioFactory.playGreyStar(2), "Silver Star 2 (volume 1)"),
            (() => AudioFactory.playGreyStar(3), "Silver Star 3 (volume 1)"),
            (() => AudioFactory.playCharacterMove(1), "Flame Move Loop (volume 0.15)"),
            (() => AudioFactory.playCharacterMove(2), "Wind Move Loop (volume 0.15)"),
            (() => AudioFactory.playCharacterMove(3), "Hover Loop (volume 0.15)"),
            (AudioFactory.playFailedMove, "Failed Move (volume 1)"),
            (AudioFactory.playSuccessMove, "Succesful Moe (volume 0.5)"),
            (AudioFactory.playPressurePlate, "Plate Step (volume 1)"),
            (AudioFactory.playVictory, "Victory Sound (volume 1)"),
        };
        // Clears the log of any sounds played while starting.
        Play.TakeLog();
        foreach (var (play, sound) in calls)
        {
            play();
            Assert.Equal(new[] { "Sound: " + sound }, Play.TakeLog());
        }

        // Numbers just below and above each valid range are tried, and the check after them
        // expects the log to be empty.
        AudioFactory.playGoldStar(0);
        AudioFactory.playGreyStar(4);
        AudioFactory.playCharacterMove(0);

        Assert.Empty(Play.TakeLog());
    }
}

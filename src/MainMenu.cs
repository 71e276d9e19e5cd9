/*
 * Runs the title menu as a small state machine drawn with Unity's immediate-mode GUI. Start builds
 * the ten-level list from fixed target move counts and stored bests read from PlayerPrefs, then
 * hands the targets to the GameManager. Each OnGUI call draws the title and then only the panel
 * for currentState. Its buttons change that state, quit, or load a level scene. The level panel
 * lays levels out in a four-column grid, each with three stars earned by how close the stored best
 * is to the target.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public MenuState currentState;
    /// <summary>
    /// BeginScrollView returns the new offset each call, so the offsets are kept here between
    /// frames and passed back in.
    /// </summary>
    private Vector2 levelScroll;
    private Vector2 instructionsScroll;

    public GUISkin skin;
    public Texture2D yellowStar;
    public Texture2D greyStar;

    public List<LevelDatabaseEntry> levels = new List<LevelDatabaseEntry>();

    private void Start()
    {
        // A stored best of 0, the default when the key is missing, means the level has not been
        // completed; the star code below treats 0 that way.
        levels.Add(new LevelDatabaseEntry("level 1", "Level01", 12, PlayerPrefs.GetInt("Level01Moves", 0)));
        levels.Add(new LevelDatabaseEntry("level 2", "Level02", 13, PlayerPrefs.GetInt("Level02Moves", 0)));
        levels.Add(new LevelDatabaseEntry("level 3", "Level03", 13, PlayerPrefs.GetInt("Level03Moves", 0)));
        levels.Add(new LevelDatabaseEntry("level 4", "Level04", 35, PlayerPrefs.GetInt("Level04Moves", 0)));
        levels.Add(new LevelDatabaseEntry("level 5", "Level05", 25, PlayerPrefs.GetInt("Level05Moves", 0)));
        levels.Add(new LevelDatabaseEntry("level 6", "Level06", 32, PlayerPrefs.GetInt("Level06Moves", 0)));
        levels.Add(new LevelDatabaseEntry("level 7", "Level07", 18, PlayerPrefs.GetInt("Level07Moves", 0)));
        levels.Add(new LevelDatabaseEntry("level 8", "Level08", 24, PlayerPrefs.GetInt("Level08Moves", 0)));
        levels.Add(new LevelDatabaseEntry("level 9", "Level09", 28, PlayerPrefs.GetInt("Level09Moves", 0)));
        levels.Add(new LevelDatabaseEntry("level 10", "Level10", 26, PlayerPrefs.GetInt("Level10Moves", 0)));

        // Expects an object tagged Manager with a GameManager on it; NewScores gets the level
        // count before targetScores is written at indices 0 to Count - 1.
        GameManager gm = GameObject.FindGameObjectWithTag("Manager").GetComponent<GameManager>();
        gm.NewScores(levels.Count);

        for (int i = 0; i < levels.Count; i++)
        {
            gm.targetScores[i] = levels[i].targetMoves;
        }
    }

    public void Update()
    {
        // Holding the left mouse button together with R erases every PlayerPrefs key, including
        // the stored bests. The levels list was filled in Start, so the menu keeps showing the old
        // bests until the scene loads again.
        if (Input.GetMouseButton(0) && Input.GetKey(KeyCode.R))
        {
            PlayerPrefs.DeleteAll();
        }
    }

    public enum MenuState
    {
        MainState,
        Credits,
        LevelSelectState,
        Instructions
    }

    private void OnGUI()
    {
        GUI.skin = skin;
        // The title fills the top eighth of the screen and uses the skin's TITLE style.
        GUI.Label(new Rect(0, 0, Screen.width, Screen.height / 8), "Trivarient", "TITLE");
        // The menu area is inset by an eighth of the screen on every side: on 800x600 it sits at
        // (100, 75) and is 600 by 450, and buttons of height Screen.height / 15 are 40 pixels
        // tall.
        GUILayout.BeginArea(new Rect((Screen.width / 8) * 1, (Screen.height / 8) * 1, Screen.width - (Screen.width / 8) * 2, Screen.height - (Screen.height / 8) * 2));
        switch (currentState)
        {
            case MenuState.MainState:
                if (GUILayout.Button("Play", GUILayout.Height(Screen.height / 15)))
                {
                    AudioFactory.playMenuButtonClick();
                    currentState = MenuState.LevelSelectState;
                }
                if (GUILayout.Button("Instructions", GUILayout.Height(Screen.height / 15)))
                {
                    AudioFactory.playMenuButtonClick();
                    currentState = MenuState.Instructions;
                }
                if (GUILayout.Button("Credits", GUILayout.Height(Screen.height / 15)))
                {
                    AudioFactory.playMenuButtonClick();
                    currentState = MenuState.Credits;
                }
                if (GUILayout.Button("Quit", GUILayout.Height(Screen.height / 15)))
                {
                    AudioFactory.playMenuButtonClick();
                    Application.Quit();
                }
                break;
            case MenuState.Credits:
                GUILayout.Label("Sam Fielding - Programming", GUILayout.Height(Screen.height / 15));
                GUILayout.Label("Jordan Vale - Programming", GUILayout.Height(Screen.height / 15));
                GUILayout.Label("Chris Marlow - Art", GUILayout.Height(Screen.height / 15));
                GUILayout.Label("Robin Ashby - Sound", GUILayout.Height(Screen.height / 15));
                if (GUILayout.Button("Back", GUILayout.Height(Screen.height / 15)))
                {
                    AudioFactory.playMenuButtonClick();
                    currentState = MenuState.MainState;
                }
                break;
            case MenuState.Instructions:
                instructionsScroll = GUILayout.BeginScrollView(instructionsScroll);
                GUILayout.Label("Trivarient\n\nHelp the Chromatically impaired triplets escape the evil Dr Pantone's chromatic labyrinth. Solving each levels vexing colour coded puzzle.\nThe triplets were injured in a Gamma radiation experiment but instead of turning them green and giving them a poor sense of hygiene and no temper control. It simply ruined the Trivarient neural paths in their vision matrix. Now each of the triplets can only see one part of the visual spectrum of red, green and blue. \nTo make matters worse the evil doctor Pantone has captured them and placed them in his chromatic labyrinth. Now the triplets need to work together to try escape. Each time one of them step on a colour plate the other two can see it and walk on it. This they need your help to try solve the increasingly pointless puzzles.", GUILayout.ExpandHeight(true));
                GUILayout.EndScrollView();
                if (GUILayout.Button("Back", GUILayout.Height(Screen.height / 15)))
                {
                    AudioFactory.playMenuButtonClick();
                    currentState = MenuState.MainState;
                }
                break;
            case MenuState.LevelSelectState:
                // Screen sizes are ints, so these divisions truncate before the float conversion:
                // on 800x600 a button is 133 by 100 and a star is 133 / 6, about 22 pixels.
                float buttonWidth = Screen.width / 6;
                float buttonHeight = Screen.height / 6;
                float starSize = buttonWidth / 6;
                float starPosition = buttonWidth / 6;
                float paddingWidth = Screen.width / 6;
                float paddingHeight = Screen.height / 6;
                levelScroll = GUILayout.BeginScrollView(levelScroll);

                for (int i = 0; i < levels.Count; i++)
                {
                    // Levels fill a four-column grid at column i % 4 and row i / 4. The column
                    // step is Screen.width / 6 plus Screen.width / 40, and the row step adds the
                    // same width-based gap. On 800x600 the sixth level (i = 5) lands at (153,
                    // 120).
                    int buttonPosX = (int)((i % 4) * (paddingWidth + (Screen.width / 40)));
                    int buttonPosY = (int)((i / 4) * (paddingHeight + (Screen.width / 40)));

                    // The stars share the button's origin and sit Screen.height / 50 above its
                    // bottom edge, so at (153, 120) on 800x600 they are drawn at y = 120 + 100 -
                    // 12 = 208.
                    int starX = (int)((i % 4) * (paddingWidth + (Screen.width / 40)));
                    int starY = (int)((i / 4) * (paddingHeight + (Screen.width / 40)));

                    if (GUI.Button(new Rect(buttonPosX, buttonPosY, buttonWidth, buttonHeight), levels[i].levelName + "\nyour best = " + levels[i].playerBest + "\ndeveloper best = " + levels[i].targetMoves))
                    {
                        AudioFactory.playMenuButtonClick();
                        // Loads the level's scene by name in place of the menu scene.
                        Application.LoadLevel(levels[i].scene);
                    }
                    // First star: any recorded best. Second: a best within target + 3. Third: a
                    // best at or under the target. With a target of 12, a best of 20 gives one
                    // star, 15 gives two, 12 gives three and 0 gives none.
                    if (levels[i].playerBest != 0)
                    {
                        GUI.DrawTexture(new Rect(starX, starY + buttonHeight - Screen.height / 50, starSize, starSize), yellowStar);
                    }
                    else
                    {
                        GUI.DrawTexture(new Rect(starX, starY + buttonHeight - Screen.height / 50, starSize, starSize), greyStar);
                    }
                    // The != 0 test stops an unplayed level, whose best of 0 is below every
                    // target, from earning stars.
                    if (levels[i].playerBest <= levels[i].targetMoves + 3 && levels[i].playerBest != 0)
                    {
                        GUI.DrawTexture(new Rect(starX + starPosition, starY + buttonHeight - Screen.height / 50, starSize, starSize), yellowStar);
                    }
                    else
                    {
                        GUI.DrawTexture(new Rect(starX + starPosition, starY + buttonHeight - Screen.height / 50, starSize, starSize), greyStar);
                    }
                    if (levels[i].playerBest <= levels[i].targetMoves && levels[i].playerBest != 0)
                    {
                        GUI.DrawTexture(new Rect(starX + (starPosition * 2), starY + buttonHeight - Screen.height / 50, starSize, starSize), yellowStar);
                    }
                    else
                    {
                        GUI.DrawTexture(new Rect(starX + (starPosition * 2), starY + buttonHeight - Screen.height / 50, starSize, starSize), greyStar);
                    }
                }
                GUILayout.EndScrollView();
                if (GUILayout.Button("Back", GUILayout.Height(Screen.height / 15)))
                {
                    AudioFactory.playMenuButtonClick();
                    currentState = MenuState.MainState;
                }
                break;
        }
        GUILayout.EndArea();
    }

}

/*
 * Holds one level's display name, scene name, target move count and the player's stored best move
 * count for the menu.
 */
using UnityEngine;

public class LevelDatabaseEntry
{
    public string levelName;
    public string scene;
    public int targetMoves;
    public int playerBest;

    public LevelDatabaseEntry (string newLevelName, string newScene, int newTargetMoves, int newPlayerBest)
    {
        levelName = newLevelName;
        scene = newScene;
        targetMoves = newTargetMoves;
        playerBest = newPlayerBest;
    }
}

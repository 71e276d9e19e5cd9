/*
 * Tracks in static flags which colours have reached their goal, and stops play once all three
 * have. Start resets the flags and empties the TileControl registry. ArivedLayer and LeftLayer set
 * and clear a colour's flag, and Update checks the flags each frame.
 */
using UnityEngine;

public class TileGoalControl : MonoBehaviour
{
    public static bool red;
    public static bool green;
    public static bool blue;

    public static bool win;

    public void Start()
    {
        red = false;
        green = false;
        blue = false;
        win = false;
        TileControl.ClearTiles();
    }

    public void Update()
    {
        // The win flag makes this run once: it disables CharacterControl on every object tagged
        // Player.
        if (red && green && blue && !win)
        {
            win = true;
            GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
            foreach (GameObject go in players)
            {
                CharacterControl cc = go.GetComponent<CharacterControl>();
                cc.enabled = false;

            }
        }
    }

    public void ArivedLayer(TileControl.Layers layer)
    {

        switch (layer)
        {
            case TileControl.Layers.Red:
                red = true;
                break;
            case TileControl.Layers.Green:
                green = true;
                break;
            case TileControl.Layers.Blue:
                blue = true;
                break;
            // All changes no flag.
            default:
                break;
        }
    }
    public void LeftLayer(TileControl.Layers layer)
    {
        switch (layer)
        {
            case TileControl.Layers.Red:
                red = false;
                break;
            case TileControl.Layers.Green:
                green = false;
                break;
            case TileControl.Layers.Blue:
                blue = false;
                break;
            default:
                break;
        }
    }

}

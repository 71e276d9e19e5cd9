using UnityEngine;

/// <summary>
/// While this button sits on the "All" layer, it forces its linked tiles to All. Once it leaves
/// that layer, it returns them to their base colour.
/// </summary>
public class TileButton : MonoBehaviour
{
    public GameObject[] tilesControlled;
    public bool buttonActive;
    public float changeOffTimer;

    public void Update()
    {
        if (tilesControlled != null)
        {
            // This runs every frame while the layer is All. The click sounds once, as the button
            // goes down; the ChangeLayer messages repeat, so a linked tile that a character leaves
            // opens again.
            if (gameObject.layer == LayerMask.NameToLayer(TileControl.Layers.All.ToString()))
            {
                if (!buttonActive)
                {
                    AudioFactory.playMenuButtonClick();
                }
                buttonActive = true;
                changeOffTimer = Time.time;
                foreach (GameObject t in tilesControlled)
                {
                    t.SendMessage("ChangeLayer", TileControl.Layers.All);
                }
            }
            else if (buttonActive && changeOffTimer < Time.time)
            {
                buttonActive = false;
                foreach (GameObject t in tilesControlled)
                {
                    t.SendMessage("ResetLayer");
                }
            }
        }
    }
}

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
            // This runs every frame while the layer is All, so the click sound and ChangeLayer
            // messages repeat each frame rather than once.
            if (gameObject.layer == LayerMask.NameToLayer(TileControl.Layers.All.ToString()))
            {
                AudioFactory.playMenuButtonClick();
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

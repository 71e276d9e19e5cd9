/*
 * Drives one coloured character across a tile grid. With no path and no menu open, a left click
 * inside its camera's horizontal viewport range becomes a route from TileControl.GetPath, accepted
 * only for a tile of its colour or of All. Update then walks that route node by node, updating
 * tile layers, playing move sounds and counting moves in the static movesMade that InGameMenu
 * scores.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterControl : MonoBehaviour 
{
/// <summary>
/// Static, so all characters in a scene add to one count; each Start resets it.
/// </summary>
public static int movesMade = 0;
public TileControl.Layers CharacterColour;
public GameObject lastTile;
public Camera myCamera;
private Vector3 targetPos = Vector3.zero;
private Quaternion targetRot = Quaternion.identity;
private List<TileControl.PathNode> path = null;
private static Vector3 cameraOffset = new Vector3(-20, 28, -20);
// Use this for initialization
void Start () 
{
movesMade = 0;
targetPos = this.gameObject.transform.position;
targetRot = Quaternion.LookRotation(Vector3.forward);
}

// Update is called once per frame
void Update () 
{
bool pathNotNull = !(path == null);
// update camera position
if(myCamera != null)
myCamera.transform.position = transform.position + cameraOffset;

//move towards the target
gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, targetPos, 10 * Time.deltaTime);	
gameObject.transform.rotation = Quaternion.Slerp(gameObject.transform.rotation, targetRot, 10 * Time.deltaTime);	
	
// find the tile the character is under
if(!pathNotNull)
{
if(InGameMenu.inMenu == false && myCamera != null)
	CheckForTiles();
}

    if(pathNotNull)
    {
    if(Vector3.Distance(gameObject.transform.position, targetPos) < 0.1f)
    {
	// A step completes only within 0.1 of targetPos; snapping removes leftover drift before the
	// next node is taken.
	gameObject.transform.position = targetPos;
	gameObject.transform.rotation = targetRot;
	    if(path.Count > 0)
	    {
	    //get the next node in the path and set targetPos to that pos
	    TileControl.PathNode nextNode = path[0];
	    path.RemoveAt(0);
	    // Path nodes are grid coordinates spaced 3 world units apart, so node (2, 4) becomes (6,
	    // 0, 12).
	    targetPos = new Vector3(nextNode.x * 3, 0, nextNode.y * 3);
	     targetRot = Quaternion.LookRotation(targetPos - gameObject.transform.position);
	    // Called while still standing on the node just reached, so the downward raycast picks that
	    // tile, not the next one.
	    Move();
	    AudioFactory.playCharacterMove( CharacterColour == TileControl.Layers.Red ? 1 : ( CharacterColour == TileControl.Layers.Green ? 2 : 3));
	    // Counts only when nodes remain after this pop, so a four-node path adds 3.
	    if(path.Count > 0)
	    movesMade++;
	    }
    else
    	{
        path = null;
        StopMoveSound();
        }
    }
    }
}

private void Move()
{
//change tile layer back and fourth
RaycastHit hit;
Vector3 r = gameObject.transform.position;
if(Physics.Raycast(new Vector3(r.x, r.y + 1, r.z), Vector3.down, out hit))
	{
	// On leaving a tile, it is sent ResetLayer and, optionally, LeftLayer; the tile now underfoot
	// is then set to All if it isn't already.
	if(lastTile != null && lastTile != hit.collider.gameObject)
	{
	lastTile.SendMessage("ResetLayer");
	lastTile.SendMessage("LeftLayer", CharacterColour, SendMessageOptions.DontRequireReceiver); //for pressure plates
	}
	
	lastTile = hit.collider.gameObject;
	if(lastTile.GetComponent<TileControl>().CurrentLayer != TileControl.Layers.All)
		lastTile.SendMessage("ChangeLayer", TileControl.Layers.All);
	
	
	lastTile.SendMessage("ArivedLayer", CharacterColour,  SendMessageOptions.DontRequireReceiver); // for pressure plates
	}
}

private void CheckForTiles()
{
Move();
float viewX = Input.mousePosition.x / Screen.width;
// A click counts only when its horizontal screen fraction lies within this camera's rect. With
// rect x 0.5 and width 0.5, a click at 70% of the width gives 0.2 ≤ 0.5 and passes.
if(Input.GetMouseButtonDown(0))
	if(viewX >= myCamera.rect.x)
		if(viewX - myCamera.rect.x <= myCamera.rect.width)
 			{
         	Ray screenPosRay = myCamera.ScreenPointToRay(Input.mousePosition);
         	RaycastHit hit;
	if(Physics.Raycast(screenPosRay, out hit))
		{
	GameObject tile = hit.collider.gameObject;
	TileControl tileController = tile.GetComponent<TileControl>();
	TileControl lastTileController = lastTile.GetComponent<TileControl>();
	if(tileController != null)
	if(tileController.CurrentLayer == CharacterColour || tileController.CurrentLayer == TileControl.Layers.All)
	if(lastTileController != null)
	if((path = TileControl.GetPath(lastTileController.x, lastTileController.y, tileController.x, tileController.y, CharacterColour)) != null)
	{
        StartMoveSound();
	}
		}
	}
}

public void StartMoveSound()
{
AudioFactory.playSuccessMove();
}
public void StopMoveSound()
{
}
}

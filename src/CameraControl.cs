/*
 * Switches the view among three tagged cameras, red, green and blue, keeping exactly one enabled
 * at a time and starting with red. Three GUI buttons in the top-left corner call ChangeCamera,
 * which also records the active camera in currentCam.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour 
{
public Camera Red, Green, Blue;
public enum layerToLookAt{Red, Green, Blue};	
public Camera currentCam;

void Start()
{
Red = GameObject.FindGameObjectWithTag("RedCam").camera;
Green = GameObject.FindGameObjectWithTag("GreenCam").camera;
Blue = GameObject.FindGameObjectWithTag("BlueCam").camera;
ChangeCamera(layerToLookAt.Red);
}
private void ChangeCamera(layerToLookAt layer)
{
	if(layer == layerToLookAt.Red)
	{
		Red.enabled = true;
		Green.enabled = false;
		Blue.enabled = false;
		currentCam = Red;
	}
	
	if(layer == layerToLookAt.Green)
	{
		Red.enabled = false;
		Green.enabled = true;
		Blue.enabled = false;
		currentCam = Green;
	}
	
	if(layer == layerToLookAt.Blue)
	{
		Red.enabled = false;
		Green.enabled = false;
		Blue.enabled = true;
		currentCam = Blue;
	}		
}

void OnGUI()
{
	// The button area spans one eighth of the screen's width and height; on a 1600×900 screen it
	// is 200×112 pixels after integer division.
	GUILayout.BeginArea(new Rect(0, 0, Screen.width/8, Screen.height/8));
	
	if(GUILayout.Button("Red"))
	{
	ChangeCamera(layerToLookAt.Red);	
	}
	if(GUILayout.Button("Green"))
	{
	ChangeCamera(layerToLookAt.Green);	
	}
	if(GUILayout.Button("Blue"))
	{
	ChangeCamera(layerToLookAt.Blue);	
	}
	GUILayout.EndArea();
}


void Update () 
{

	
}
}

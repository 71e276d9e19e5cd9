using UnityEngine;

/// <summary>
/// Spins the menu camera 5 degrees per second about the world up axis.
/// </summary>
public class CamRotateMainMenu : MonoBehaviour {

	// Update is called once per frame

	void Update () {
		gameObject.transform.Rotate (0, 5 * Time.deltaTime, 0);
	}
}

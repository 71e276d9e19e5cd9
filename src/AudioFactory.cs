/*
 * Loads a fixed set of UI and gameplay sound clips from Resources once, stores them on one static
 * instance, then switches to the MainMenu scene. Other scripts play sounds through the static
 * methods, which all read that instance, so this component's Start must have run before any of
 * them is called. Each method plays a one-shot clip at this object's position through
 * AudioSource.PlayClipAtPoint. The star and move methods choose their clip from an integer 1 to 3.
 */
using UnityEngine;

public class AudioFactory : MonoBehaviour 
{
/// <summary>
/// Set in Start; every static play method dereferences it, so a call made before Start throws
/// NullReferenceException.
/// </summary>
private static AudioFactory instance;
/// <summary>
/// Its transform gives the position every clip is played at.
/// </summary>
private GameObject myAudio;

//ui clips
private AudioClip menuClick;
private AudioClip goldStar1;
private AudioClip goldStar2;
private AudioClip goldStar3;
private AudioClip greyStar1;
private AudioClip greyStar2;
private AudioClip greyStar3;

//gameplay clips
private AudioClip redMove;
private AudioClip greenMove;
private AudioClip blueMove;
private AudioClip failMove;
private AudioClip successMove;
private AudioClip pressurePlate;
private AudioClip victory;

 
void Start()
{
instance = this;
instance.myAudio = gameObject;
//constant clips
instance.menuClick = Resources.Load("Sounds/Menu Click") as AudioClip;
// Resources.Load followed by "as AudioClip" gives null when nothing at the path loads as an
// AudioClip.
instance.goldStar1 = Resources.Load("Sounds/Gold Star 1") as AudioClip;
instance.goldStar2 = Resources.Load("Sounds/Gold Star 2") as AudioClip;
instance.goldStar3 = Resources.Load("Sounds/Gold Star 3") as AudioClip;
instance.greyStar1 = Resources.Load("Sounds/Silver Star 1") as AudioClip;
instance.greyStar2 = Resources.Load("Sounds/Silver Star 2") as AudioClip;
instance.greyStar3 = Resources.Load("Sounds/Silver Star 3") as AudioClip;
//game play clips
instance.redMove = Resources.Load("Sounds/Flame Move Loop") as AudioClip;
instance.greenMove = Resources.Load("Sounds/Wind Move Loop") as AudioClip;
instance.blueMove = Resources.Load("Sounds/Hover Loop") as AudioClip;
instance.failMove = Resources.Load("Sounds/Failed Move") as AudioClip;
instance.successMove = Resources.Load("Sounds/Succesful Moe") as AudioClip;
instance.pressurePlate = Resources.Load("Sounds/Plate Step") as AudioClip;
instance.victory = Resources.Load("Sounds/Victory Sound") as AudioClip;

// Runs only after every clip field is assigned, so the fields are filled before the MainMenu scene
// starts.
Application.LoadLevel("MainMenu");
}
 
public static void playMenuButtonClick()
{
AudioSource.PlayClipAtPoint(instance.menuClick, instance.myAudio.transform.position);
}

/// <summary>
/// Plays the gold clip numbered by pitch; values other than 1, 2 or 3 match no case and play
/// nothing.
/// </summary>
public static void playGoldStar(int pitch)
{

   switch (pitch)
   {
      case 1:
      AudioSource.PlayClipAtPoint(instance.goldStar1, instance.myAudio.transform.position);
      break;
      case 2:
      AudioSource.PlayClipAtPoint(instance.goldStar2, instance.myAudio.transform.position);
      break;
      case 3:
      AudioSource.PlayClipAtPoint(instance.goldStar3, instance.myAudio.transform.position);
      break;
   }
}
public static void playGreyStar(int pitch)
{

   switch (pitch)
   {
      case 1:
      AudioSource.PlayClipAtPoint(instance.greyStar1, instance.myAudio.transform.position);
      break;
      case 2:
      AudioSource.PlayClipAtPoint(instance.greyStar2, instance.myAudio.transform.position);
      break;
      case 3:
      AudioSource.PlayClipAtPoint(instance.greyStar3, instance.myAudio.transform.position);
      break;
   }
}

/// <summary>
/// Values 1, 2 and 3 pick the red, green and blue move clips at volume 0.15; any other value plays
/// nothing.
/// </summary>
public static void playCharacterMove(int character)
{
   switch (character)
   {
      case 1:
      AudioSource.PlayClipAtPoint(instance.redMove, instance.myAudio.transform.position, 0.15f);
      break;
      case 2:
      AudioSource.PlayClipAtPoint(instance.greenMove, instance.myAudio.transform.position, 0.15f);
      break;
      case 3:
      AudioSource.PlayClipAtPoint(instance.blueMove, instance.myAudio.transform.position, 0.15f);
      break;
   }
}
public static void playFailedMove()
{
AudioSource.PlayClipAtPoint(instance.failMove, instance.myAudio.transform.position);
}
public static void playSuccessMove()
{
// Played at half volume.
AudioSource.PlayClipAtPoint(instance.successMove, instance.myAudio.transform.position, .5f);
}
public static void playPressurePlate()
{
AudioSource.PlayClipAtPoint(instance.pressurePlate, instance.myAudio.transform.position);
}
public static void playVictory()
{
AudioSource.PlayClipAtPoint(instance.victory, instance.myAudio.transform.position);
}

}

/*
 * Draws the pause and level-complete menus and the end-of-level star rating. Escape toggles the
 * static inMenu flag, which CharacterControl reads to ignore clicks; pressing an arrow key or A,
 * S, D or F shows a mouse hint for two seconds. Once TileGoalControl.win is set, OnGUI shows the
 * win menu instead. That menu reveals three stars one second apart, judges them against
 * CharacterControl.movesMade and the GameManager targets, and saves a best move count to
 * PlayerPrefs when a button leaves the level.
 */
using UnityEngine;

public class InGameMenu : MonoBehaviour
{
   public static bool inMenu;
   public GUISkin skin;
   public GameManager manager;
   /// <summary>
   /// Time until which the hint stays on screen: two seconds past the last matching key press.
   /// </summary>
   public float showDontUseTheKeyboardUseTheMouse;
   /// <summary>
   /// −1 means the saved best has not yet been read; PlayerPrefs gives 0 when nothing is saved.
   /// </summary>
   int lastBest = -1;
   float starPopTime = 1, winTime;
   bool showingStar1, star1Sound, showingStar2, star2Sound, showingStar3, star3Sound;
   int currentStar = 1;
   
   public Texture2D yellowStar, greyStar;

   public void Start()
   {
      inMenu = false;
   }

   public void Update()
   {
      if(Input.GetKeyDown(KeyCode.Escape))
      {
         inMenu = !inMenu;
      }
      if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.LeftArrow) || 
         Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.A)|| Input.GetKeyDown(KeyCode.S)|| Input.GetKeyDown(KeyCode.D)|| Input.GetKeyDown(KeyCode.F))
      showDontUseTheKeyboardUseTheMouse = Time.time + 2;
   }

   public void OnGUI()
   {
   GUI.skin = skin;
      if(inMenu || TileGoalControl.win)
      {
      	ShowMenu();
      }
       if(showDontUseTheKeyboardUseTheMouse > Time.time)
      GUI.Label(new Rect(0,0, Screen.width, Screen.height),"Use the mouse or touch the screen to direct the triplets to safty.");
   }

   public void ShowMenu()
   {
      if(TileGoalControl.win)
      {
         ShowWinMenu();
      }
      else
      {
      	ShowNormalMenu();
      }
   }

   public void ShowWinMenu()
   {
   // A winTime of 0 marks the first win frame, so the manager lookup and the victory sound run
   // only once.
   if(winTime == 0)
   {
   winTime = Time.time;
   manager = GameObject.FindGameObjectWithTag("Manager").GetComponent<GameManager>();
   AudioFactory.playVictory();
}
   if(lastBest == -1)
    {
   lastBest = PlayerPrefs.GetInt(Application.loadedLevelName + "Moves", 0);
   Debug.Log("LastBest " + lastBest);
   }
   GUI.Box(new Rect(Screen.width/8,Screen.height/8,Screen.width - Screen.width/8 * 2, Screen.height - Screen.height/8 * 2),"");
   GUILayout.BeginArea(new Rect(Screen.width/8,Screen.height/8,Screen.width - Screen.width/8 * 2, Screen.height - Screen.height/8 * 2));
   GUILayout.Label("Congratulations! you finished "+ Application.loadedLevelName);
   GUILayout.Label("You finished in " + CharacterControl.movesMade + " moves.");
   GUILayout.EndArea();
   //show star
   if(Time.time > winTime + starPopTime)
   {
   // Stars appear 1, 2 and 3 seconds after winTime, since starPopTime is 1.
   showingStar1 = true;
   }
   if(Time.time > winTime + (starPopTime*2))
   {
   showingStar2 = true;
   }
   if(Time.time > winTime + (starPopTime*3))
   {
   showingStar3 = true;
   }
   if(showingStar1)
   {
   // The first star is gold for any nonzero move count. Each starNSound flag makes its clip play
   // once, on the frame the star first shows.
   if(CharacterControl.movesMade != 0)
   {
   if(!star1Sound)
   {
   star1Sound = true;
   AudioFactory.playGoldStar(1);
   }
   // Stars are squares of width/12, centred at width/2 − width/10, width/2 and width/2 + width/10;
   // at width 1200 the first is drawn from x 600 − 120 − 50 = 430.
   GUI.DrawTexture(new Rect(Screen.width/2 - Screen.width/10 - Screen.width/12/2, Screen.height/4, Screen.width/12, Screen.width/12), yellowStar);
   }
   else
   {
   if(!star1Sound)
   {
   star1Sound = true;
   AudioFactory.playGreyStar(1);
   }
   GUI.DrawTexture(new Rect(Screen.width/2 - Screen.width/10 - Screen.width/12/2, Screen.height/4, Screen.width/12, Screen.width/12), greyStar);
   }
   }
   
   if(showingStar2)
   {
   // The second star allows three moves over the level target. With a target of 10, 12 moves earns
   // it, but not the third star, which needs 10 or fewer.
   if(CharacterControl.movesMade <= manager.targetScores[GetLevelNumber()] + 3)
   {
   if(!star2Sound)
   {
   star2Sound = true;
   AudioFactory.playGoldStar(2);
   }
   GUI.DrawTexture(new Rect(Screen.width/2 - Screen.width/12/2, Screen.height/4, Screen.width/12, Screen.width/12), yellowStar);
   }
   else
   {
   if(!star2Sound)
   {
   star2Sound = true;
   AudioFactory.playGreyStar(2);
   }
   GUI.DrawTexture(new Rect(Screen.width/2 - Screen.width/12/2, Screen.height/4, Screen.width/12, Screen.width/12), greyStar);
   }
   }
   
   if(showingStar3)
   {
   if(CharacterControl.movesMade <=manager.targetScores[GetLevelNumber()])
   {
   if(!star3Sound)
   {
   star3Sound = true;
   AudioFactory.playGoldStar(3);
   }
   GUI.DrawTexture(new Rect(Screen.width/2 + Screen.width/10 - Screen.width/12/2, Screen.height/4, Screen.width/12, Screen.width/12), yellowStar);
   }
   else
   {
   if(!star3Sound)
   {
   star3Sound = true;
   AudioFactory.playGreyStar(3);
   }
   GUI.DrawTexture(new Rect(Screen.width/2 + Screen.width/10 - Screen.width/12/2, Screen.height/4, Screen.width/12, Screen.width/12), greyStar);
   }
   }
   
   GUILayout.BeginArea(new Rect(Screen.width/8, Screen.height/8 + Screen.height/3, Screen.width - Screen.width/8 * 2, Screen.height - Screen.height/8 * 2));
      
      // Next Level is hidden on the last scene in build order.
      if(Application.loadedLevel + 1 != Application.levelCount)
      {
         if(GUILayout.Button("Next Level", GUILayout.Height(Screen.height/15)))
         {
         // Saves when the result is at least as good as the stored best, or when lastBest is 0,
         // which covers a level with no record yet.
         if(CharacterControl.movesMade <= lastBest || lastBest == 0)
         {
         Debug.Log(Application.loadedLevelName + "Moves" + CharacterControl.movesMade);
         PlayerPrefs.SetInt(Application.loadedLevelName + "Moves", CharacterControl.movesMade);
         }
         Application.LoadLevel(Application.loadedLevel + 1);
         }
      }
      if(GUILayout.Button("Restart Level", GUILayout.Height(Screen.height/15)))
      {
         if(CharacterControl.movesMade <= lastBest || lastBest == 0)
         {
            Debug.Log(Application.loadedLevelName + "Moves" + CharacterControl.movesMade);
         PlayerPrefs.SetInt(Application.loadedLevelName + "Moves", CharacterControl.movesMade);
         }
         Restart();
      }
      if(GUILayout.Button("Main Menu", GUILayout.Height(Screen.height/15)))
      {
         if(CharacterControl.movesMade <= lastBest || lastBest == 0)
         {
            Debug.Log(Application.loadedLevelName + "Moves " + CharacterControl.movesMade);
         PlayerPrefs.SetInt(Application.loadedLevelName + "Moves", CharacterControl.movesMade);
         }
         Application.LoadLevel("MainMenu");
      }
   GUILayout.EndArea();
   }

   public void ShowNormalMenu()
   {
      GUI.Box(new Rect(Screen.width/8,Screen.height/8,Screen.width - Screen.width/8 * 2, Screen.height - Screen.height/8 * 2),"");
      GUILayout.BeginArea(new Rect(Screen.width/8,Screen.height/8,Screen.width - Screen.width/8 * 2, Screen.height - Screen.height/8 * 2));
      if(GUILayout.Button("Resume", GUILayout.Height(Screen.height/15)))
      {
         inMenu = false;
      }
      if(Application.loadedLevel + 1 != Application.levelCount)
      {
         if(GUILayout.Button("Next Level", GUILayout.Height(Screen.height/15)))
         {
            Application.LoadLevel(Application.loadedLevel + 1);
         }
      }
      if(GUILayout.Button("Restart Level", GUILayout.Height(Screen.height/15)))
      {
         Restart();
      }
      if(GUILayout.Button("Main Menu", GUILayout.Height(Screen.height/15)))
      {
         Application.LoadLevel("MainMenu");
      }
   GUILayout.EndArea();
   }

   public void Restart()
   {
      Application.LoadLevel(Application.loadedLevelName);
   }
   
   /// <summary>
   /// Skips the first five characters of the scene name and parses the rest, minus one, as a
   /// zero-based index into targetScores; a scene named Level3 gives 2. int.Parse throws if the
   /// rest is not a whole number.
   /// </summary>
   public int GetLevelNumber()
   {
   string levelNumberString = Application.loadedLevelName;
   string fixedNum = levelNumberString.Substring(5);
   return int.Parse(fixedNum) - 1;
   }
}

/*
 * Persists across scene loads and holds per-level target move counts.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
   public int[] targetScores;
   void Start()
   {
      DontDestroyOnLoad(gameObject);
   }

   public void NewScores(int amount)
   {
      targetScores = new int[amount];
   }
}

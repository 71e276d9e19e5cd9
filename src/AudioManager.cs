/*
 * Marks its GameObject to persist across scene loads once its Start runs.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
   void Start()
   {
      DontDestroyOnLoad(gameObject);
   }
}

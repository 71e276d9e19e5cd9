/*
 * Makes an object drift around its starting local position, with each axis swinging back and forth
 * on its own. Start records the origin and draws a random offset and speed for each axis. Update
 * moves each axis toward one bound until it is within 0.1 of it. It then flips that axis's
 * direction flag and draws a new offset and speed, so the swing width and pace change at every
 * turn.
 */
using UnityEngine;

public class BotHover : MonoBehaviour
{
   /// <summary>
   /// Local origin captured in Start; the bounds are measured from it, not from the current
   /// position.
   /// </summary>
   float startX, startY, startZ;

   // Use this for initialization
   void Start () 
   {
      startX = gameObject.transform.localPosition.x;
      startY = gameObject.transform.localPosition.y;
      startZ = gameObject.transform.localPosition.z;

      // Offsets must be drawn before the first Update, since its bound checks read them.
      NewRandomX();
      NewRandomY();
      NewRandomZ();
   }
   
   // Update is called once per frame
   void Update () 
   {
      //move x
      if (doingX)
      {
         // The upper bound is startX + xOffset − 0.1; with xOffset 0.3 the axis turns back once x
         // reaches startX + 0.2.
         if(gameObject.transform.localPosition.x < startX + xOffset - 0.1f)
         {
            // Lerping toward a point xOffset ahead with factor xSpeed·deltaTime moves a constant
            // xOffset·xSpeed·deltaTime per frame. For example, 0.3·1.0·0.02 = 0.006 units, so the
            // motion is linear rather than easing.
            gameObject.transform.localPosition = Vector3.Lerp(
               gameObject.transform.localPosition,
               new Vector3(gameObject.transform.localPosition.x + xOffset, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z),
               xSpeed * Time.deltaTime);
         }
         else
         {
            doingX = false;
            NewRandomX();
         }
      }
      else
      {
         if(gameObject.transform.localPosition.x > startX - xOffset + 0.1f)
         {
            gameObject.transform.localPosition = Vector3.Lerp(
               gameObject.transform.localPosition,
               new Vector3(gameObject.transform.localPosition.x - xOffset, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z),
               xSpeed * Time.deltaTime);
         }
         else
         {
            doingX = true;
            NewRandomX();
         }
      }

      // move y
      if (doingY)
      {
         if(gameObject.transform.localPosition.y < startY + yOffset - 0.1f)
         {
            gameObject.transform.localPosition = Vector3.Lerp(
               gameObject.transform.localPosition,
               new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y + yOffset, gameObject.transform.localPosition.z),
               ySpeed * Time.deltaTime);
         }
         else
         {
            doingY = false;
            NewRandomY();
         }
      }
      else
      {
         if(gameObject.transform.localPosition.y > startY - yOffset + 0.1f)
         {
            gameObject.transform.localPosition = Vector3.Lerp(
               gameObject.transform.localPosition,
               new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y - yOffset, gameObject.transform.localPosition.z),
               ySpeed * Time.deltaTime);
         }
         else
         {
            doingY = true;
            NewRandomY();
         }
      }

      // move z
      if (doingZ)
      {
         if(gameObject.transform.localPosition.z < startZ + zOffset - 0.1f)
         {
            gameObject.transform.localPosition = Vector3.Lerp(
               gameObject.transform.localPosition,
               new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z + zOffset),
               zSpeed * Time.deltaTime);
         }
         else
         {
            doingZ = false;
            NewRandomZ();
         }
      }
      else
      {
         if(gameObject.transform.localPosition.z > startZ - zOffset + 0.1f)
         {
            gameObject.transform.localPosition = Vector3.Lerp(
               gameObject.transform.localPosition,
               new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z - zOffset),
               zSpeed * Time.deltaTime);
         }
         else
         {
            doingZ = true;
            NewRandomZ();
         }
      }
   }

   /// <summary>
   /// Initially x and z move up, while y defaults to false and starts moving down.
   /// </summary>
   bool doingX = true, doingZ = true, doingY;

   float xOffset, yOffset, zOffset, xSpeed, ySpeed, zSpeed;

   /// <summary>
   /// Offsets fall in 0.1–0.5 and speeds in 0.3–1.5; because the smallest offset equals the 0.1
   /// margin, neither bound ever lies on the wrong side of the origin.
   /// </summary>
   void NewRandomX()
   {
      xOffset = Random.Range(0.1f, 0.5f);
      xSpeed = Random.Range(0.3f, 1.5f);
   }
      void NewRandomY()
   {
      yOffset = Random.Range(0.1f, 0.5f);
      ySpeed = Random.Range(0.3f, 1.5f);
   }
      void NewRandomZ()
   {
      zOffset = Random.Range(0.1f, 0.5f);
      zSpeed = Random.Range(0.3f, 1.5f);
   }
}

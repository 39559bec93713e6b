/*
 * A coroutine started in Start reads h from the sun's Changehoursofday every 0.2 seconds. It
 * activates every zvuk object while h is above 4 and up to 18, and deactivates them for h above 18
 * up to 24 or from 0 to 4, so h equal to 4 is off. Values outside 0 to 24 leave the objects
 * unchanged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Penieptic : MonoBehaviour
{
   public GameObject sun;
   public GameObject[] zvuk;

   // Start is called before the first frame update
   private void Start()
   {
      StartCoroutine(Penie());
   }

   private IEnumerator Penie()
   {
      while (true)
      {
         for (int a = 0; a < zvuk.Length; a++)
         {

            if ((sun.GetComponent<Changehoursofday>().h > 18f && sun.GetComponent<Changehoursofday>().h <= 24f) || (sun.GetComponent<Changehoursofday>().h >= 0f && sun.GetComponent<Changehoursofday>().h <= 4f))
               zvuk[a].SetActive(false);

            if (sun.GetComponent<Changehoursofday>().h > 4f && sun.GetComponent<Changehoursofday>().h <= 18f)
               zvuk[a].SetActive(true);
         }
         yield return new WaitForSeconds(0.2f);
      }
   }
}

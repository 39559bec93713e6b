/*
 * Links this object to the player's gg_anim component. When custom is off and yachn is set, an id
 * below 35 is written into gg_anim.list[bil]. An id of 35 or more destroys this object once
 * gg_anim.vibr equals it, and vibr is then reset to -1. When custom is on, otkl is active only
 * while this transform has no children. Cnopka copies bil and id into vibrch and vibrchs unless
 * custom or yach is set.
 */
using UnityEngine;

public class Opredpredm : MonoBehaviour
{
   public int veh;
   public int id;
   public GameObject player;
   public int bil;
   public bool yachn;
   public bool yach;
   public bool udal;
   public bool custom;
   public GameObject otkl;


   // Update is called once per frame
   public void Update()
   {
      if (!custom) {

         if (yachn && id < 35) player.GetComponent<gg_anim>().list[bil].id = id;


         if (yachn && player.GetComponent<gg_anim>().vibr == id && id > 34)
         {
            Destroy(gameObject);
            player.GetComponent<gg_anim>().vibr = -1;
         }

      }

      if (custom) {

         if (transform.childCount > 0 && otkl.activeInHierarchy) {
            otkl.SetActive(false);
         }

         if (transform.childCount == 0 && !otkl.activeInHierarchy) {
            otkl.SetActive(true);
         }

      }
   }


   public void Cnopka()
   {
      if (!custom && !yach)
      {
         player.GetComponent<gg_anim>().vibrch = bil;
         player.GetComponent<gg_anim>().vibrchs = id;
      }
   }
}

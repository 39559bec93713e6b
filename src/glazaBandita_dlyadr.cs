using UnityEngine;

/// <summary>
/// An eye for knights: a trigger whose gons flag reports a knight in sight, with knight and knights
/// naming it. gons goes back to 0 when the knight leaves; knight stays set, since the AI's lost-knight
/// branch still needs it.
/// </summary>
public class glazaBandita_dlyadr : MonoBehaviour
{
   public int gons;
   public GameObject knight;
   public Transform knights;

   void OnTriggerEnter(Collider other)
   {
      if (other.tag == "Knight")
      {
         gons = 1;
         knight = other.gameObject;
         knights = other.transform;
      }
   }

   void OnTriggerExit(Collider other)
   {
      if (other.tag == "Knight") gons = 0;
   }
}

using UnityEngine;

/// <summary>
/// An eye: a trigger whose gon flag reports a sighting to its AI. gon is 1 while a collider tagged
/// "Player" or "Krov" (the ridden horse, which carries the rider) is inside, 0 once it leaves.
/// </summary>
public class glaza_ricarya : MonoBehaviour
{
   public int gon;

   void OnTriggerEnter(Collider other)
   {
      if (other.tag == "Player" || other.tag == "Krov") gon = 1;
   }

   void OnTriggerExit(Collider other)
   {
      if (other.tag == "Player" || other.tag == "Krov") gon = 0;
   }
}

using UnityEngine;

/// <summary>
/// An eye: a trigger whose gon2 flag reports a sighting to its AI. gon2 is 1 while a collider tagged
/// "Player" or "Krov" (the ridden horse, which carries the rider) is inside, 0 once it leaves.
/// </summary>
public class glaza_ricaryaprised : MonoBehaviour
{
   public int gon2;

   void OnTriggerEnter(Collider other)
   {
      if (other.tag == "Player" || other.tag == "Krov") gon2 = 1;
   }

   void OnTriggerExit(Collider other)
   {
      if (other.tag == "Player" || other.tag == "Krov") gon2 = 0;
   }
}

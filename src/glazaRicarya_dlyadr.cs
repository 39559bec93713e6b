using UnityEngine;

/// <summary>
/// An eye for bandits: a trigger whose gons flag reports a bandit in sight, with bandit and bandits
/// naming it. gons goes back to 0 when the bandit leaves; bandit stays set, since the AI's lost-bandit
/// branch still needs it.
/// </summary>
public class glazaRicarya_dlyadr : MonoBehaviour
{
   public int gons;
   public GameObject bandit;
   public Transform bandits;

   void OnTriggerEnter(Collider other)
   {
      if (other.tag == "Bandit")
      {
         gons = 1;
         bandit = other.gameObject;
         bandits = other.transform;
      }
   }

   void OnTriggerExit(Collider other)
   {
      if (other.tag == "Bandit") gons = 0;
   }
}

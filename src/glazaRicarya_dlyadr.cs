using UnityEngine;

/// <summary>
/// An eye for bandits: a trigger whose gons flag reports a bandit in sight, with bandit and bandits
/// naming it.
/// </summary>
public class glazaRicarya_dlyadr : MonoBehaviour
{
   public int gons;
   public GameObject bandit;
   public Transform bandits;
}

using UnityEngine;

/// <summary>
/// An eye for knights: a trigger whose gons flag reports a knight in sight, with knight and knights
/// naming it.
/// </summary>
public class glazaBandita_dlyadr : MonoBehaviour
{
   public int gons;
   public GameObject knight;
   public Transform knights;
}

using UnityEngine;

/// <summary>
/// An eye: a trigger whose gon2 flag reports a sighting to its AI.
/// </summary>
public class glaza_bandita_pised : MonoBehaviour
{
   public int gon2;
}

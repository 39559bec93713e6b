using UnityEngine;

/// <summary>
/// An eye: a trigger whose gon2 flag reports a sighting to its AI.
/// </summary>
public class glaza_ricaryaprised : MonoBehaviour
{
   public int gon2;
}

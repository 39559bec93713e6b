using UnityEngine;

/// <summary>
/// An eye: a trigger whose gon flag reports a sighting to its AI.
/// </summary>
public class glaza_ricarya : MonoBehaviour
{
   public int gon;
}

using UnityEngine;

/// <summary>
/// Marks the player for the horse: players is the inspector flag the horse's trigger checks.
/// </summary>
public class player : MonoBehaviour
{
   public bool players;
}

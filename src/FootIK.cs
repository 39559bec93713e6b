using UnityEngine;

/// <summary>
/// Foot placement on the player. The placement itself is the engine's IK; the scripts only switch
/// it on and off.
/// </summary>
public class FootIK : MonoBehaviour
{
}

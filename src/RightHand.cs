using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets gg_anim.mojn2 while this hand overlaps a Poruchen-tagged collider.
/// </summary>
public class RightHand : MonoBehaviour
{
    public GameObject player;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Poruchen")
        {
            player.GetComponent<gg_anim>().mojn2 = true;
        }
    }
    /// <summary>
    /// Any Poruchen exit clears the flag, even if another one still overlaps.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Poruchen")
        {
            player.GetComponent<gg_anim>().mojn2 = false;
        }
    }
}

/*
 * vvode is true while this trigger overlaps a Water-tagged collider; Water1 is not counted.
 */
using UnityEngine;

public class TOnetRic : MonoBehaviour
{
    public bool vvode;
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Water")
        {
            

            vvode = true;
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Water")
        {
            
            vvode = false;
        }
    }
}

using System. Collections;
using System. Collections. Generic;
using UnityEngine;

public class UronMecha : MonoBehaviour
{
    /// <summary>
    /// Extra sword damage. Smertlosh adds 0.05 to it for each horse it hits.
    /// </summary>
    public float Uron;
// Start is called before the first frame update
void Start()
{
    
}

// Update is called once per frame
void Update()
{
    
}
}

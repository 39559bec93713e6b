using UnityEngine;


/// <summary>
/// Turns moos on when the scene starts, so it can be left disabled in the editor.
/// </summary>
public class Moonas : MonoBehaviour
{
   public GameObject moos;
   // Start is called before the first frame update
   void Start()
   {
      moos.SetActive(true);
   }

   // Update is called once per frame
   void Update()
   {

   }
}

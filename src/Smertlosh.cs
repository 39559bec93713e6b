/*
 * Lowers HP on the Horse components of the objects in obh when this trigger is struck. Entering a
 * Death-tagged trigger sets fire, and Update drains every entry each frame until the matching exit
 * clears it. For each index, the tags ToporBandita, SwordRic and Arrow subtract a fixed amount and
 * set bilud and udar 2 on the entry and on a neighbour. The tags ud, Supud and Sword do the same
 * only when both entries of that pair have zalez 0. Because the loop visits every index, an entry
 * can be hit both as itself and as another entry's neighbour.
 */
using UnityEngine;

public class Smertlosh : MonoBehaviour
{
    public bool umer;
    public bool padau;
    public GameObject[] obh;
    bool fire;
    void Update()
    {
        if(fire)
        {
            for (int i = 0; i < obh.Length; i++)
                {
                    // This uses the fixed step once per rendered frame. With a 0.02 step, that
                    // removes 0.002 HP from each entry per frame while fire is set.
                    obh[i].GetComponent<Horse>().HP-=Time.fixedDeltaTime/10;
                }   
        }
    }
    void OnTriggerEnter(Collider other)
    {
        
        // Death only arms fire; the damage itself comes from Update.
        if (other.tag == "Death" )
        {
            fire=true;
            
        }
        // Every tag check runs once per index. With two entries, SwordRic costs each one 0.05
        // twice, once as obh[i] and once as the neighbour, for 0.1 in total.
        for (int i = 0; i < obh.Length; i++)
        {
        
        if (other.tag == "ToporBandita")
        {

            // Each hit sets bilud and udar 2 on the struck Horse as well as lowering its HP.
            obh[i].GetComponent<Horse>().HP-=0.025f;
            obh[i].GetComponent<Horse>().bilud=true;
            obh[i].GetComponent<Horse>().udar=2;
            // The neighbour is the next entry, or the previous one for the last index.
            if(i+1==obh.Length)
            {
              obh[i-1].GetComponent<Horse>().HP-=0.025f;
            obh[i-1].GetComponent<Horse>().bilud=true;
            obh[i-1].GetComponent<Horse>().udar=2;  
            }
            else
            {
            obh[i+1].GetComponent<Horse>().HP-=0.025f;
            obh[i+1].GetComponent<Horse>().bilud=true;
            obh[i+1].GetComponent<Horse>().udar=2;  
            }
        }
        if (other.tag == "SwordRic")
        {

            obh[i].GetComponent<Horse>().HP-=0.05f;
            obh[i].GetComponent<Horse>().bilud=true;
            obh[i].GetComponent<Horse>().udar=2;
            if(i+1==obh.Length)
            {
              obh[i-1].GetComponent<Horse>().HP-=0.05f;
            obh[i-1].GetComponent<Horse>().bilud=true;
            obh[i-1].GetComponent<Horse>().udar=2;  
            }
            else
            {
            obh[i+1].GetComponent<Horse>().HP-=0.05f;
            obh[i+1].GetComponent<Horse>().bilud=true;
            obh[i+1].GetComponent<Horse>().udar=2;  
            }
        }
        // Arrow removes 0.01, compared with 0.025 for ToporBandita and 0.05 for SwordRic. None of
        // these three is gated by zalez.
        if(other.tag=="Arrow")
        {
            obh[i].GetComponent<Horse>().HP-=0.01f;
            obh[i].GetComponent<Horse>().bilud=true;
            obh[i].GetComponent<Horse>().udar=2;
            if(i+1==obh.Length)
            {
              obh[i-1].GetComponent<Horse>().HP-=0.01f;
            obh[i-1].GetComponent<Horse>().bilud=true;
            obh[i-1].GetComponent<Horse>().udar=2;  
            }
            else
            {
            obh[i+1].GetComponent<Horse>().HP-=0.01f;
            obh[i+1].GetComponent<Horse>().bilud=true;
            obh[i+1].GetComponent<Horse>().udar=2;  
            }   
        }
        // Hits from ud, Supud and Sword apply only when both entries of the pair have zalez 0.
        // This branch covers the last index, whose pair is i-1.
        if(i+1==obh.Length)
        {
         if(obh[i].GetComponent<Horse>().zalez==0&&obh[i-1].GetComponent<Horse>().zalez==0)
        {
        if(other.tag=="ud")
        {
            obh[i].GetComponent<Horse>().HP-=0.01f;
            obh[i].GetComponent<Horse>().bilud=true;
            obh[i].GetComponent<Horse>().udar=2;
            if(i+1==obh.Length)
            {
              obh[i-1].GetComponent<Horse>().HP-=0.01f;
            obh[i-1].GetComponent<Horse>().bilud=true;
            obh[i-1].GetComponent<Horse>().udar=2;  
            }
            else
            {
            obh[i+1].GetComponent<Horse>().HP-=0.01f;
            obh[i+1].GetComponent<Horse>().bilud=true;
            obh[i+1].GetComponent<Horse>().udar=2;  
            }   
        }
        if(other.tag=="Supud")
        {
            obh[i].GetComponent<Horse>().HP-=0.04f;
            obh[i].GetComponent<Horse>().bilud=true;
            obh[i].GetComponent<Horse>().udar=2;
            if(i+1==obh.Length)
            {
              obh[i-1].GetComponent<Horse>().HP-=0.04f;
            obh[i-1].GetComponent<Horse>().bilud=true;
            obh[i-1].GetComponent<Horse>().udar=2;  
            }
            else
            {
            obh[i+1].GetComponent<Horse>().HP-=0.04f;
            obh[i+1].GetComponent<Horse>().bilud=true;
            obh[i+1].GetComponent<Horse>().udar=2;  
            }   
        }
        if (other.tag == "Sword")
        {
            // The damage is the striking collider's UronMecha.Uron plus 0.05. For example, an Uron
            // of 0.1 takes 0.15 from each entry of the pair.
            obh[i].GetComponent<Horse>().HP-=other.GetComponent<UronMecha>().Uron+0.05f;
            obh[i].GetComponent<Horse>().bilud=true;
            obh[i].GetComponent<Horse>().udar=2;
            if(i+1==obh.Length)
            {
              obh[i-1].GetComponent<Horse>().HP-=other.GetComponent<UronMecha>().Uron+0.05f;
            obh[i-1].GetComponent<Horse>().bilud=true;
            obh[i-1].GetComponent<Horse>().udar=2;  
            }
            else
            {
            obh[i+1].GetComponent<Horse>().HP-=other.GetComponent<UronMecha>().Uron+0.05f;
            obh[i+1].GetComponent<Horse>().bilud=true;
            obh[i+1].GetComponent<Horse>().udar=2;  
            }   
        }
        }
        }
        else
        {
         // Every index except the last pairs with i+1 for the zalez check and the damage.
         if(obh[i].GetComponent<Horse>().zalez==0&&obh[i+1].GetComponent<Horse>().zalez==0)
        {
        if(other.tag=="ud")
        {
            obh[i].GetComponent<Horse>().HP-=0.01f;
            obh[i].GetComponent<Horse>().bilud=true;
            obh[i].GetComponent<Horse>().udar=2;
            if(i+1==obh.Length)
            {
              obh[i-1].GetComponent<Horse>().HP-=0.01f;
            obh[i-1].GetComponent<Horse>().bilud=true;
            obh[i-1].GetComponent<Horse>().udar=2;  
            }
            else
            {
            obh[i+1].GetComponent<Horse>().HP-=0.01f;
            obh[i+1].GetComponent<Horse>().bilud=true;
            obh[i+1].GetComponent<Horse>().udar=2;  
            }   
        }
        if(other.tag=="Supud")
        {
            obh[i].GetComponent<Horse>().HP-=0.04f;
            obh[i].GetComponent<Horse>().bilud=true;
            obh[i].GetComponent<Horse>().udar=2;
            if(i+1==obh.Length)
            {
              obh[i-1].GetComponent<Horse>().HP-=0.04f;
            obh[i-1].GetComponent<Horse>().bilud=true;
            obh[i-1].GetComponent<Horse>().udar=2;  
            }
            else
            {
            obh[i+1].GetComponent<Horse>().HP-=0.04f;
            obh[i+1].GetComponent<Horse>().bilud=true;
            obh[i+1].GetComponent<Horse>().udar=2;  
            }   
        }
        if (other.tag == "Sword")
        {
            obh[i].GetComponent<Horse>().HP-=other.GetComponent<UronMecha>().Uron+0.05f;
            obh[i].GetComponent<Horse>().bilud=true;
            obh[i].GetComponent<Horse>().udar=2;
            if(i+1==obh.Length)
            {
              obh[i-1].GetComponent<Horse>().HP-=other.GetComponent<UronMecha>().Uron+0.05f;
            obh[i-1].GetComponent<Horse>().bilud=true;
            obh[i-1].GetComponent<Horse>().udar=2;  
            }
            else
            {
            obh[i+1].GetComponent<Horse>().HP-=other.GetComponent<UronMecha>().Uron+0.05f;
            obh[i+1].GetComponent<Horse>().bilud=true;
            obh[i+1].GetComponent<Horse>().udar=2;  
            }   
        }
        }
        }
        }
    }
    void OnTriggerExit(Collider other)
    {
        
        // Leaving the Death volume stops the drain in Update.
        if (other.tag == "Death" )
        {
            fire=false;
            
        }
    }
}

/*
 * Plays body sounds for water and ground. Entering Water or Water1 plays audio[0] and leaving
 * plays audio[1]. Touching Grass or Wood plays audio[2] only while the player's gg_anim.voda is
 * false. Each play first stops the source, so only the latest clip is heard.
 */
using System. Collections;
using System. Collections. Generic;
using UnityEngine;

public class Telovvode : MonoBehaviour
{
public AudioClip[] audio;
public AudioSource source;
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
        if(other.tag=="Water"||other.tag == "Water1")
        {
            source.Stop();
            source.PlayOneShot(audio[0],0.15f);
        }
        // && binds tighter than ||, so voda is checked for both Grass and Wood.
        if(other.tag=="Grass"&&!player.GetComponent<gg_anim>().voda||other.tag=="Wood"&&!player.GetComponent<gg_anim>().voda)
        {
            source.Stop();
            source.PlayOneShot(audio[2],0.3f);
        }
    }
    void OnTriggerExit(Collider other)
    {
        if(other.tag=="Water"||other.tag == "Water1")
        {
            source.Stop();
            source.PlayOneShot(audio[1],0.15f);
        }
    }   
}

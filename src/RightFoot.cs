/*
 * Plays footstep sounds when this foot's trigger touches Grass or Wood. The clip depends on vpeske
 * and vvode, which stay set while the foot is inside a Sand volume or a Water or Water1 volume.
 * With isplayer false, every such touch plays. With isplayer true, FixedUpdate hands rab between
 * the two feet in nogi according to gg_anim.uskor. Only the rab foot plays, only while gg_anim
 * reports dvig 1, and mojno, da and timer keep a 0.5 second gap between steps.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RightFoot : MonoBehaviour
{
    /// <summary>
    /// Grass uses clip 0, wood clip 2, grass on sand clip 4 and grass in water clip 6. Random.Range
    /// with int bounds excludes the upper bound, so each pick is fixed and the array needs at least
    /// seven clips.
    /// </summary>
    public AudioClip[] audio;
    public GameObject player;
    public AudioSource source;
    public bool isplayer;
    public GameObject[] nogi;
    public bool vpeske;
    public bool vvode;
    public bool rab;
    bool da;
    /// <summary>
    /// This is the cooldown in seconds. While da is set, FixedUpdate counts it down and then
    /// re-arms mojno; with a 0.02 fixed step that takes 25 steps.
    /// </summary>
    float timer=0.5f;
    bool mojno=true;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    void FixedUpdate()
    {
        if(da)
        {
            timer-=Time.fixedDeltaTime;
            if(timer<=0)
            {
                timer=0.5f;
                mojno=true;
                da=false;
            }
        }
        if(isplayer)
        {
            // uskor 1 makes nogi[0] the sounding foot and uskor 0 makes nogi[1] the sounding foot.
            // Any other value keeps the last choice.
            if(player.GetComponent<gg_anim>().uskor==1)
            {
                nogi[0].GetComponent<RightFoot>().rab=true;
                nogi[1].GetComponent<RightFoot>().rab=false;
                
            }
            if(player.GetComponent<gg_anim>().uskor==0)
            {
              nogi[1].GetComponent<RightFoot>().rab=true;
              nogi[0].GetComponent<RightFoot>().rab=false;  
            }
        }
    }
    void OnTriggerEnter(Collider other)
    {
              
        if (!isplayer)
        {
            
            if(other.tag=="Grass"&&vpeske&&!vvode)
            {
                
                // Stopping first cuts off any clip still playing, so a later grass match in this
                // same call replaces an earlier one.
                source.Stop();
                source.PlayOneShot(audio[UnityEngine.Random.Range(4,5)],0.15f);
            }
            else if(other.tag=="Grass"&&!vvode)
            {
                
                source.Stop();
                source.PlayOneShot(audio[UnityEngine.Random.Range(0,1)],0.4f);
            }
            if(other.tag=="Wood"&&mojno)
            {
                
                source.Stop();
                source.PlayOneShot(audio[UnityEngine.Random.Range(2,3)],0.15f);
            }
            if (other.tag == "Sand")
            {
                
                vpeske = true;
            }
            if (other.tag == "Water" || other.tag == "Water1")
            {
                
                vvode = true;
            }
            if(other.tag=="Grass"&&vpeske&&!vvode)
            {
                
                source.Stop();
                source.PlayOneShot(audio[UnityEngine.Random.Range(4,5)],0.15f);
            }
            else if(other.tag=="Grass"&&!vvode)
            {
                
                source.Stop();
                source.PlayOneShot(audio[UnityEngine.Random.Range(0,1)],0.4f);
            }
            // In water, grass gives clip 6, which takes over from any grass clip already started
            // in this call.
            if (other.tag == "Grass" && vvode)
            {
                source.Stop();
                source.PlayOneShot(audio[UnityEngine.Random.Range(6,7)],0.4f);
            }
            else if(other.tag=="Grass"&&!vvode&&!vpeske)
            {
                
                source.Stop();
                source.PlayOneShot(audio[UnityEngine.Random.Range(0,1)],0.4f);
            }
        }
        
        

        if (isplayer)
        {
            // Only the foot that FixedUpdate marked with rab plays steps. The sand and water flags
            // below are still tracked on both feet.
            if(rab)
            {
                 if(other.tag=="Wood"&&player.GetComponent<gg_anim>().prisel==0&&player.GetComponent<gg_anim>().dvig==1&&mojno)
            {
                
                source.Stop();
                source.PlayOneShot(audio[UnityEngine.Random.Range(2,3)],0.15f);
                // Clearing mojno and setting da blocks further steps until the 0.5 second timer
                // runs out.
                mojno=false;
                da=true;
            }
            if(other.tag=="Grass"&&vpeske&&player.GetComponent<gg_anim>().prisel==0&&!player.GetComponent<gg_anim>().onWall&&!vvode&&player.GetComponent<gg_anim>().dvig==1&&mojno)
            {
                
                source.Stop();
                source.PlayOneShot(audio[UnityEngine.Random.Range(4,5)],0.15f);
                mojno=false;
                da=true;
            }
            else if(other.tag=="Grass"&&player.GetComponent<gg_anim>().prisel==0&&!vvode&&player.GetComponent<gg_anim>().dvig==1&&mojno)
            {
                
                source.Stop();
                source.PlayOneShot(audio[UnityEngine.Random.Range(0,1)],0.4f);
                mojno=false;
                da=true;
            }
            // This water branch skips both the prisel check and the Stop call. It is held back
            // while gg_anim.vvode is set.
            if (other.tag == "Grass" && vvode&&!player.GetComponent<gg_anim>().onWall&&player.GetComponent<gg_anim>().dvig==1&&!player.GetComponent<gg_anim>().vvode&&mojno)
            {
                
                source.PlayOneShot(audio[UnityEngine.Random.Range(6,7)],0.4f);
                mojno=false;
                da=true;
            }
            else if(other.tag=="Grass"&&player.GetComponent<gg_anim>().prisel==0&&!vvode&&player.GetComponent<gg_anim>().dvig==1&&mojno)
            {
                
                source.Stop();
                source.PlayOneShot(audio[UnityEngine.Random.Range(0,1)],0.4f);
                mojno=false;
                da=true;
            }
            }
            if (other.tag == "Sand"&&player.GetComponent<gg_anim>().prisel==0)
            {

                vpeske = true;
            }
            if (other.tag == "Water" || other.tag == "Water1")
            {
                
                vvode = true;
            }
        }
        
       
    }
    /// <summary>
    /// Leaving a sand or water volume clears its flag in both modes.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Sand")
        {
            vpeske = false;
        }
        if (other.tag == "Water" || other.tag == "Water1")
        {
            vvode = false;
        }
    }
}

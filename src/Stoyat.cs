/*
 * Tracks solid objects on layers 10, 12, 13 or 14 that overlap this trigger, excluding its parent
 * and anything named "arrow(Clone)". hn is true while any of them remain. Objects are added on
 * enter if they carry an enabled non-trigger Box, Capsule or Mesh collider. They are removed on
 * exit, and Update also prunes inactive ones before setting hn.
 */
using System.Collections.Generic;
using UnityEngine;

public class Stoyat : MonoBehaviour
{
  public List<GameObject> ssd;
  public bool hn;
  void Update()
  {
      // The loop runs backwards so that removing an entry does not skip the one after it.
      for(int i=ssd.Count-1;i>=0;i--)
      {
          if(ssd[i].activeInHierarchy==false||ssd[i].gameObject==transform.parent.gameObject||ssd[i].name=="arrow(Clone)")
          {
              ssd.Remove(ssd[i]);
          }
      }
      if(ssd.Count!=0)
      {
          hn=true;
      }
      else
      {
          hn=false;
      }
      
  }  
  void OnTriggerEnter(Collider other)
  {
      if(other.gameObject.layer==10||other.gameObject.layer==12||other.gameObject.layer==13||other.gameObject.layer==14)
      {
          if(other.gameObject!=transform.parent.gameObject&&other.name!="arrow(Clone)")
          {
              if(other.GetComponent<BoxCollider>() && other.GetComponent<BoxCollider>().isTrigger==false && other.GetComponent<BoxCollider>().enabled)
              {
                  // An object with more than one qualifying collider type is added once per type.
                  // OnTriggerExit removes every copy.
                  ssd.Add(other.gameObject);
              }
              if(other.GetComponent<CapsuleCollider>() && other.GetComponent<CapsuleCollider>().isTrigger==false && other.GetComponent<CapsuleCollider>().enabled)
              {
                  ssd.Add(other.gameObject);
              }
              if(other.GetComponent<MeshCollider>() && other.GetComponent<MeshCollider>().isTrigger==false && other.GetComponent<MeshCollider>().enabled)
              {
                  ssd.Add(other.gameObject);
              }
          }
      }
  }
  void OnTriggerExit(Collider other)
  {
      if(other.gameObject.layer==10||other.gameObject.layer==12||other.gameObject.layer==13||other.gameObject.layer==14)
      {
          for(int i=ssd.Count-1;i>=0;i--)
          {
              if(other.gameObject==ssd[i])
              {
                ssd.Remove(ssd[i]);   
              }
          }
      }
  }
    
}

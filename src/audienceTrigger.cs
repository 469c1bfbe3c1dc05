/*
 * Drives the crowd: audience_behaviour(1) starts a coroutine that sets the "win" integer to 1 on
 * the first four audience Animators, and any other value sets it to 0, with 0.01 s between
 * members.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class audienceTrigger : MonoBehaviour
{



[SerializeField]
private GameObject[] audience_group;

   public  void audience_behaviour(int type)
   {
     if(type == 1)
     {  StartCoroutine(clapAudience());
     }
     else{
    StartCoroutine(stopClapAudience());
     }
   }

   IEnumerator clapAudience()
   {
      // audience_group must hold at least four entries, each with an Animator.
      for(int i=0;i<4;i++)
      { audience_group[i].GetComponent<Animator>().SetInteger("win",1);
        yield return new WaitForSeconds(0.01f);
      }
    
   }

      IEnumerator stopClapAudience()
   {
      for(int i=0;i<4;i++)
      { 
        audience_group[i].GetComponent<Animator>().SetInteger("win",0);
       yield return new WaitForSeconds(0.01f);
      }
    
   }

}

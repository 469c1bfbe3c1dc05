/*********bat script**************/

using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class batScript : MonoBehaviour
{
   Vector3 pos;
   Rigidbody batMass;
   GameObject ball;
   Transform hitPoint;
   GameObject referee;
  
  /// <summary>
  /// Only the first contact per ball can launch it; resetSwing allows the next hit.
  /// </summary>
  private bool isBallHitOnceOnBat;
  [SerializeField]
  private GameObject SoundManager;

 
   
    // Start is called before the first frame update
    void Start()
    {
       batMass = GetComponent<Rigidbody>();
        pos= transform.position;
        referee= GameObject.Find("MatchReferee");
       
       
    }

//************ marks the ball as hit once on the bat******
//*-                                                    -

  private void swingBat()
  {
   
    isBallHitOnceOnBat = true;
   
  }
//**************************************

//*- a function which says that you can hit ball once again ***
//-

public void resetSwing()
{
  isBallHitOnceOnBat = false;
}
//*-------------------------------

//*******bat collision function**********
//*- funtion to call when bat collides with ball       -
  
  private void OnCollisionEnter(Collision other) 
  {      
    if(other.transform.tag == "ball"){
  // The sound plays on every ball contact, even when no shot is applied.
  SoundManager.GetComponent<audioManager>().BallHitOnBatSound();}  

  if( other.transform.tag == "ball" && referee.GetComponent<matchrefere>().getPlayerStatus() && isBallHitOnceOnBat==false  ){
  // The hit is used up before the animation checks, so a defensive or late contact still spends
  // it.
  swingBat();   
  
  print("adding velocity"); 
   // A defence stroke never launches the ball; only the listed attacking strokes do.
   if(!GetComponentInParent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("defense"))
   {
     if(GetComponentInParent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("lateCut") ||
     GetComponentInParent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("legDrive") ||
     GetComponentInParent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("defense") ||
     GetComponentInParent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("onDrive") ||
     GetComponentInParent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("offDrive") ||
     GetComponentInParent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("straightDriveHigh"))

     { 
       //restricting the range of bat balance      
       if(GetComponentInParent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime <0.7f)
       {
       // Only the first 70% of the stroke animation launches the ball, at 150 along the bat's
       // negative right axis.
       other.gameObject.GetComponent<Rigidbody>().velocity= transform.right*-1*150f;
       other.gameObject.GetComponent<TrailRenderer>().time=0.5f;
       }



     }
   }
        
    }  

  }
//*******-------------------------------------*************

}

/******ball script**********/


//===============
using UnityEngine;

public class ballScript : MonoBehaviour
{
   public Vector3 velocityOfBall;
   Rigidbody ballMass; 
   GameObject referee;
   public bool isHitBat = false;
   bool isScored=false;
   [SerializeField]
   private GameObject ballPosition;
   string previousHitPoint;  
   [SerializeField]
   private GameObject skyHitEffect;

    // Start is called before the first frame update
    void Start()
    {
        referee= GameObject.Find("MatchReferee");
        // Velocity is applied in Start, so velocityOfBall must be set right after Instantiate,
        // before the first frame.
        throwBall();
    }

//***************Ball Throw Method****************
//*-    this method is use to throw ball         -
private void throwBall()
{
  ballMass=GetComponent<Rigidbody>();
  ballMass.useGravity = true;
  ballMass.velocity = velocityOfBall;

}
//****************************

private void OnCollisionEnter(Collision other) {
 




  // if its dummy ball
  if (tag =="dummyBall")
   {
      dummyBall(other);
   }else{
      realBall(other);
   }
}



//******* updates applying fource ***********
//*                                          -
private void FixedUpdate()
  {
         if(isHitBat){
    
        // Extra downward push on each physics step after a bat hit, on top of gravity.
        GetComponent<Rigidbody>().AddForce(Vector3.up*-30);
        
    
    }
  }
//********************************************
//- letting camera always lookout on the ball


private void Update() {
   
       if(isHitBat){
        Camera.main.transform.LookAt(this.transform);
       }

      // OnDestroy uses the same height to tell a ball that fell away from one that died on the
      // ground.
      if(this.transform.position.y <= -4.16)
      {
        Destroy(this.gameObject);
      }

}

//**********************************
 private void dummyBall(Collision other)
 {
    if(other.transform.name == "pitch")
       {
        // Leaves a marker where the dummy ball pitched, kept for 2 seconds.
        GameObject cloned =Instantiate(ballPosition, transform.position, Quaternion.identity);    
        Destroy(cloned,2); 
        this.gameObject.SetActive(false);  
       }
 }

//**********************************


 private void realBall(Collision other)
     {
       
      //if ball hits in boarder
       if(other.transform.tag =="boundary" && isHitBat && referee.GetComponent<matchrefere>().getPlayerStatus() )
       {
         
         // previousHitPoint still holds the contact before this one, because it is updated only
         // after the scoring checks. Straight from the bat gives a six; anything else gives a four.
         if(previousHitPoint == "bat") //if ball did not touch the ground 
         {
           print("call out : SIX");           
           GameObject.Find("MatchReferee").GetComponent<matchrefere>().CallASix();
           
         }
         else
         {
          print("call out : Four");
           GameObject.Find("MatchReferee").GetComponent<matchrefere>().CallAFour();
         }
         
         // Stops OnDestroy from adding a distance-based score for a ball already scored.
         isScored=true;
         
       }
      

      if(other.transform.tag =="fourLIne" && isHitBat && referee.GetComponent<matchrefere>().getPlayerStatus())
      {
         print("call out : Four");
         GameObject.Find("MatchReferee").GetComponent<matchrefere>().CallAFour();
         
         isScored=true;
      }
       
       //if you hits the ball
       if(other.transform.name == "bat")
       {
         isHitBat=true;
       }
       
       //if ball hits the base 
       if(other.transform.name == "base"  )
       {         
         // Deactivating does not call OnDestroy; that happens when the 2-second Destroy from
         // BallGenerator runs.
         this.gameObject.SetActive(false);         
       }
       previousHitPoint =other.transform.name;

      if(other.transform.tag =="fourLIne" || other.transform.tag =="boundary")
      {
        this.gameObject.SetActive(false); 
        GameObject cloned =Instantiate(skyHitEffect,transform.position, Quaternion.identity);    
        Destroy(cloned,2);  
      }


      }
     private void OnDestroy() {
       

       // An unscored ball hit by the bat earns runs from its distance to the camera when it is
       // destroyed.
       if(isScored == false && this.tag!="dummyBall" && isHitBat )
       {          
          print("-->"+Vector3.Distance(transform.position,Camera.main.transform.position));
          referee.GetComponent<matchrefere>().CallRandomScore(Vector3.Distance(transform.position,Camera.main.transform.position));
          if(this.transform.position.y>-4.16)//if call out happend on the ground
          {
            referee.GetComponent<matchrefere>().BallDead(this.transform.position);
          }
       }
     
     }
}

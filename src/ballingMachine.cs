/*********************************************
Ball: this program is used to throw the balls to player 

============================================
calculates the speed of the ball and the type of ball 
============================================
*/

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;


/// <summary>
/// Runs the bowling cycle. Every 5 s, throwDummyBallFirst counts a delivery, rebuilds the stumps
/// and picks a release side and velocity. It then sends an invisible dummy ball, and one second
/// after the bowler animation starts the real ball follows on the same velocity. After six balls
/// the repeat is cancelled and the over summary stays up until CloseOverView starts it again.
/// </summary>
public class ballingMachine : MonoBehaviour
{

   GameObject referee;
   /// <summary>
   /// Read from PlayerPrefs in Start and used only to pick the speed band for each over.
   /// </summary>
   int numberOfWins;
   /// <summary>
   /// Captured at Start and restored before every delivery and at each break, because ballScript
   /// turns the camera toward a hit ball.
   /// </summary>
   Quaternion CameraRotation;
   private const int ballLifeTime=5;
   
   [SerializeField]
   private GameObject ball;
   public bool overTheWicket=false;
   [SerializeField]
   private Transform overTheWicketSide;
   [SerializeField]
   private Transform aroundTheWicket; 
   gameState currentGameState;
   [SerializeField]
   private GameObject battingEnd; 
   [SerializeField]
   private GameObject stumpPrefab;

   [SerializeField]
   private GameObject ballingEnd; 
   [SerializeField]
   private GameObject ballingSideStumpPrefab;

   /// <summary>
   /// Shared by the dummy and the real ball, so both follow the path that calculateSpeedAndBounce
   /// chose.
   /// </summary>
   private Vector3 ballSpeedVector;

 
   
    [SerializeField]
    private Animator bowlerAnimator;
       


//===================
    int count = 0;
    /// <summary>
    /// Completed overs; together with count it forms the "overs.balls" text, e.g. 2 and 3 show
    /// "2.3".
    /// </summary>
    int overCount=0;
    /// <summary>
    /// Forward (z) speed kept for a whole over; zero means none has been chosen yet, which forces a
    /// pick on the first delivery.
    /// </summary>
    private float fixedSpeedForAnOver;
    [SerializeField]
    private Text ballsText;
    [SerializeField]
    private GameObject adPanel;
    [SerializeField]
    private GameObject overviewOfTheGame;
    /// <summary>
    /// Default of 5, replaced through setNumberOfOvers.
    /// </summary>
    private int maxNumberOfOvers=5;
    public int numberOfBreaks;


//=====================

    void Start()
    {       
        // The first delivery comes after 2 s, then one every 5 s until cancelInvokeBalling stops
        // it.
        InvokeRepeating("throwDummyBallFirst",2,5);
        referee= GameObject.Find("MatchReferee");
        CameraRotation=Camera.main.transform.rotation;
        currentGameState= new gameState();
        numberOfWins =PlayerPrefs.GetInt("numberOfWins",0);
        // Hides the ad panel when its video reaches the end.
        adPanel.GetComponent<VideoPlayer>().loopPointReached += endOfVideo;
    }

    public void setNumberOfOvers(int overs)
    {
        maxNumberOfOvers=overs;
    }

    //**************BALL GENERATE METHOD*********************
    //*- Use to generate ball                      - 

    public void BallGenerator()
    {        
      // The referee is notified before the real ball exists.
      referee.GetComponent<matchrefere>().allowMeToBall();
      GameObject cloned =Instantiate(ball, transform.position, Quaternion.identity);      
      cloned.GetComponent<ballScript>().velocityOfBall = ballSpeedVector;
      // The ball lives 2 s; ballScript.OnDestroy then awards runs if it was hit but not scored.
      Destroy(cloned,2);
       
       
    }
//********************************************************


//************method to calculate the ball Speed*********
private void calculateSpeedAndBounce()
  {
    if(overTheWicket==true)
    {
       transform.position= overTheWicketSide.position;
      // Over the wicket: the release point moves, x is drawn from -2 to 1, y from the integer
      // overload between -5 and -10, and z is the speed fixed for this over.
      ballSpeedVector= new Vector3(UnityEngine.Random.Range(-2f, 1f), UnityEngine.Random.Range(-5, -10),fixedSpeedForAnOver) ;

    }
    else
    {   
      transform.position= aroundTheWicket.position;
     // Around the wicket, the sideways drift is drawn from 2 to 3 instead.
     ballSpeedVector= new Vector3(UnityEngine.Random.Range(2f, 3f), UnityEngine.Random.Range(-5, -10),fixedSpeedForAnOver) ;
    }
  }


//***************************************************

//************ball throwing functions*************** 
//*- this function is use to throw ball
//    first time when scene loads                   -
  private void throwDummyBallFirst()
  {  
     // A result of 1 means the over just ended, so no ball is thrown on this tick.
     int result=overCounter();
    if(result==0)
    {
      resetStumps();
      calculateSpeedAndBounce();
      GameObject cloned =Instantiate(ball, transform.position, Quaternion.identity);  
      cloned.GetComponentInChildren<MeshRenderer>().enabled=false;     
      cloned.GetComponent<TrailRenderer>().enabled=false;     
      cloned.GetComponent<ballScript>().velocityOfBall = ballSpeedVector;  
      // The tag makes ballScript treat this as the dummy ball: on touching "pitch" it leaves a
      // ballPosition marker for 2 s and deactivates.
      cloned.tag="dummyBall";     
      Destroy(cloned,2);
      animationPlayer();

              
    }
  }
//***************************************************

//*- uses to play bowling animation                 -



   void animationPlayer()
     {
       bowlerAnimator.Play("bowling");
       // The one-second delay lets the bowling animation reach release before BallGenerator spawns
       // the visible ball.
       Invoke("BallGenerator",1f);
      
      
     }
//***************************************************

//***************End of Over registor ***************
//*- it is use to track the number of ball             -
//     delvored in a one over                         -

private int overCounter()
  {
     // count is raised before display, so on the seventh call the text briefly shows ".7" before
     // it is replaced by "-Break-".
     count +=1;
     ballsText.text =overCount+"."+count;

     // A new speed is picked on the first delivery and after each over. For example, with 12 wins
     // outside endless mode the range is -30 to -40.
     if(count>6 || fixedSpeedForAnOver ==0 )//updates vlocity of the ball every time after 6 balls
     { 
      if(referee.GetComponent<matchrefere>().endlessMode)
       fixedSpeedForAnOver= UnityEngine.Random.Range(-30,-60);
      else{
       if(numberOfWins <10)
       fixedSpeedForAnOver= UnityEngine.Random.Range(-25,-30);
       else if(numberOfWins >=10 && numberOfWins <20 )
       fixedSpeedForAnOver= UnityEngine.Random.Range(-30,-40);
       else
      fixedSpeedForAnOver= UnityEngine.Random.Range(-30,-50);
      }
     }
    // The seventh call ends the over: it picks a random side, starts the next over's numbering and
    // stops the repeating throw.
    if(count>6)
    { if(UnityEngine.Random.Range(0,2) ==0)
      overTheWicket=true;
      else
      overTheWicket=false;
      // The next call raises this to 1, so the next over's balls are numbered 1 to 6.
      count =0;
      overCount++;
      cancelInvokeBalling();

      //overview dash board gets activited at the end of each over
      ballsText.text="-Break-";
      Camera.main.transform.rotation=CameraRotation;

      // Endless mode shows only the score and the remaining wickets, and hides the graph.
      if(referee.GetComponent<matchrefere>().endlessMode)
      {      
          commercialBreak();
          overviewOfTheGame.transform.Find("runrate").GetComponent<Text>().text="score:"+referee.GetComponent<matchrefere>().score;
          overviewOfTheGame.transform.Find("reqRunRate").GetComponent<Text>().text=" ";
          overviewOfTheGame.transform.Find("graph").GetComponent<graphPlotter>().disableGraph();
          overviewOfTheGame.transform.Find("wicketsRemaining").GetComponent<Text>().text="wickets remaining:"+referee.GetComponent<matchrefere>().remainingWickets();
      }else{
      // Once the overs run out, GameOver is called and no summary is shown.
      if(overCount>=maxNumberOfOvers)
      {
        referee.GetComponent<matchrefere>().GameOver();

      }else{
            
          //updating overview dash board
          commercialBreak();
          // The running score is stored so that gameState can work out this over's runs and the
          // average.
          currentGameState.saveOvers(referee.GetComponent<matchrefere>().score);
          
          print("=========>>>>"+currentGameState.calculateAverage());
          overviewOfTheGame.transform.Find("runrate").GetComponent<Text>().text="current Run rate :"+currentGameState.calculateAverage();
          overviewOfTheGame.transform.Find("graph").GetComponent<graphPlotter>().PlotGraph(currentGameState);
         overviewOfTheGame.transform.Find("reqRunRate").GetComponent<Text>().text="required run rate:"+calculateRunrate();
          overviewOfTheGame.transform.Find("wicketsRemaining").GetComponent<Text>().text="wickets remaining:"+referee.GetComponent<matchrefere>().remainingWickets();
            
        }
      }
       return 1;
    }
    return 0;
  }

//***************************************************

//********* method to calculare Run rate ************

private float calculateRunrate()
{
   int target=referee.GetComponent<matchrefere>().targetScore;
   int current_score=referee.GetComponent<matchrefere>().score;
   
   // Runs still needed divided by overs left, e.g. target 60, score 30, 5 overs with 2 done gives
   // 30/3 = 10. It is reached only while overCount is below maxNumberOfOvers.
   return (float)(target-current_score)/(maxNumberOfOvers-overCount);
}

//*-------------------------------------------------*


//============ commercial break ================
 void EndOfCommercialBreak()
 {
   // The schedule restarts with the same 2 s delay and 5 s period.
   InvokeRepeating("throwDummyBallFirst",2,5);
   
 }

  void commercialBreak()
  {
      // Counts how many over summaries have been shown.
      numberOfBreaks++;
      overviewOfTheGame.SetActive(true);        
  }

  public void CloseOverView()
  {
    overviewOfTheGame.SetActive(false);
    EndOfCommercialBreak();
  }

  void endOfVideo(VideoPlayer vp)
  {
   adPanel.SetActive(false);
  }

//=============================================


//fucntion for reset stumps
void resetStumps()
{
 print("****--------> inside reset stumps ");
 Camera.main.transform.rotation=CameraRotation;
 // The old stumps are deactivated at once because Destroy takes effect only at the end of the
 // frame. The prefab copies then replace any knocked stumps at both ends.
 battingEnd.SetActive(false);
 GameObject tempStump=battingEnd;
 battingEnd=Instantiate(stumpPrefab);
 Destroy(tempStump);
 
 ballingEnd.SetActive(false);
 GameObject tempBallingStump=ballingEnd;
 ballingEnd=Instantiate(ballingSideStumpPrefab);
 Destroy(tempBallingStump);

}

//*- Cancle invokes function use when match is completed or someone is out-*

  public void cancelInvokeBalling()
  {
     // This cancels only the repeating throw; a BallGenerator Invoke that is already pending still
     // fires.
     CancelInvoke("throwDummyBallFirst");
  }
//****-----------------*************------------*********





} 

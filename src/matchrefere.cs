/******match referee**********/

using UnityEngine;
using UnityEngine.UI;

public class matchrefere : MonoBehaviour
{
   public int score;
   public int targetScore;
   public bool endlessMode;
   [SerializeField]
   private GameObject SoundManager;
   [SerializeField]
   private GameObject audience;
   [SerializeField]
   private GameObject bat;
   [SerializeField]
   private GameObject bowlingMachine;
   [SerializeField]
   private Text scoreText;
   [SerializeField]
   private GameObject gameOverPanel;
   [SerializeField]
   private int numberOfWickets=10;
   int wicketsLost;
   /// <summary>
   /// Set again by allowMeToBall for each ball and cleared by PlayerIsOut or GameOver; it gates
   /// CallRandomScore and PlayerIsOut, but not boundaryScored.
   /// </summary>
   bool isPlayerIn=true;
   bool isGameOver=false;

    void Start()
    {
        // Runs on the first step, so the score text shows "score:0 wickets:3" before any ball.
        showScore();
    }

    public bool getPlayerStatus()
    {
        return isPlayerIn;
    }

//*- called as each real ball is bowled: the batsman is in and may hit it once -
    public void allowMeToBall()
    {
        if(isGameOver)
        return;
        isPlayerIn=true;
        bat.GetComponent<batScript>().resetSwing();
        audience.GetComponent<audienceTrigger>().audience_behaviour(0);
    }

    public void CallASix()
    {
        boundaryScored(6);
    }

    public void CallAFour()
    {
        boundaryScored(4);
    }

    void boundaryScored(int runs)
    {
        addRuns(runs);
        SoundManager.GetComponent<audioManager>().playPeopleCheer();
        audience.GetComponent<audienceTrigger>().audience_behaviour(1);
    }

//*- runs for a ball that stayed in play, by its distance from the camera -
    public void CallRandomScore(float distance)
    {
        if(!isPlayerIn)
        return;
        int runs;
        // Integer Random.Range leaves out its max: at distance 15 the batsman scores 0 or 1, at 30
        // he scores 1 or 2, and at 50 he scores 2 or 3.
        if(distance<20)
        runs=Random.Range(0,2);
        else if(distance<=40)
        runs=Random.Range(1,3);
        else
        runs=Random.Range(2,4);
        print("call out : "+runs+" runs");
        addRuns(runs);
    }

    public void BallDead(Vector3 position)
    {
        print("call out : ball dead at "+position);
    }

    public void PlayerIsOut()
    {
        // A batsman already out, or a match already over, loses no further wicket.
        if(!isPlayerIn)
        return;
        isPlayerIn=false;
        wicketsLost++;
        print("call out : OUT");
        SoundManager.GetComponent<audioManager>().hitWicketSound();
        showScore();
        // With 3 wickets, the third out gives 3 - 3 = 0 and ends the match.
        if(remainingWickets()<=0)
        GameOver();
    }

    public int remainingWickets()
    {
        return numberOfWickets-wicketsLost;
    }

    public void GameOver()
    {
        isGameOver=true;
        isPlayerIn=false;
        // Stops further balls, so Match.Bowl finds no new ball and returns false.
        bowlingMachine.GetComponent<ballingMachine>().cancelInvokeBalling();
        string result="score:"+score+" wickets remaining:"+remainingWickets();
        if(!endlessMode)
        {
          // targetScore is 0 unless --target sets it, so a score of 0 still counts as a win.
          if(score>=targetScore)
          {
            result+=" - target reached, you win";
            // The win count is saved under "numberOfWins", defaulting to 0, so the first win
            // stores 1.
            PlayerPrefs.SetInt("numberOfWins",PlayerPrefs.GetInt("numberOfWins",0)+1);
          }
          else
          result+=" - target missed";
        }
        gameOverPanel.SetActive(true);
        gameOverPanel.GetComponentInChildren<Text>().text=result;
    }

    void addRuns(int runs)
    {
        score+=runs;
        showScore();
    }

    void showScore()
    {
        scoreText.text="score:"+score+" wickets:"+remainingWickets();
    }
}

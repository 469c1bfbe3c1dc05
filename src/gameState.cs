/*
 * Keeps runs per over: saveOvers takes the running total and stores its difference from the last
 * total, and calculateAverage divides by overs finished.
 */
using System.Collections.Generic;
using UnityEngine;

public class gameState
{
 int totalScore;
 int oversFinished;
 List<int> overScores;
 float average;
 public gameState()
{
  overScores =new List<int>();
}

 public void saveOvers(int score)
 {
   overScores.Add(score-totalScore);
   totalScore=score;
   oversFinished++;
 }

public float calculateAverage(){
  average=(float)totalScore/oversFinished;
  return average;
}

public List<int> scoresPerOverList()
{
  return overScores;
}
 
}

/*
 * Draws per-over scores as a bar chart by resizing child Image bars found at Awake, and can hide
 * the chart. Bars are filled in child order, one per score; leftover bars are cleared, and extra
 * scores are not shown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class graphPlotter : MonoBehaviour {
    [SerializeField]
    private GameObject parent;
    public Image[] points = new Image[20];
    // Use this for initialization
    void Awake() {
        points = parent.GetComponentsInChildren<Image>();
    }

    public void PlotGraph(gameState copyOfCurrentState) {
        int i = 0;


        List<int> list = copyOfCurrentState.scoresPerOverList();
        foreach (Image point in points) {
			
            if (list.Count > i) {
                print("vlaue is " + i);

                // Each run adds 30 units of height, so a score of 4 gives a bar 20 wide and 120
                // tall.
                point.GetComponent<RectTransform>().sizeDelta = new Vector2(20, list[i] * 30);
                point.GetComponentInChildren<Text>().text = list[i].ToString();
                i++;
            } else {
                point.GetComponent<RectTransform>().sizeDelta = new Vector2(20, 0);
                point.GetComponentInChildren<Text>().text = string.Empty;
            }
            
        }
  
    }

    public void disableGraph() {
        transform.gameObject.SetActive(false);
    }
}

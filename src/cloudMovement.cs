/*
 * Makes the object turn toward the main camera every frame; at Start it also picks a random x
 * value from 0.5 to 0.8.
 */
using UnityEngine;
using System;

public class cloudMovement : MonoBehaviour {

private Vector3 position;
 [SerializeField]
   private GameObject[] resetPosition;
   private int number_of_positions;

   void Start()
    {
     number_of_positions = resetPosition.Length; 
     changeSpeed();
    }


 void changeSpeed()
   {
     position = new Vector3(UnityEngine.Random.Range(0.5f, 0.8f),0.0f,0.0f);
   }

   void Update()
   {
       transform.LookAt(Camera.main.transform);
    }
}

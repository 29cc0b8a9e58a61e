/*
 * Drives a 2D rigidbody from the keyboard each frame: W and S push along the object's up axis, A
 * and D rotate it about the screen axis, and velocity is capped at maxspeed.
 */
using System;
using UnityEngine;

[Serializable]
public class Carjs : MonoBehaviour
{

public float power = 3;
public float maxspeed = 5;
public float turnpower = 2;
public float friction = 10;
public Vector2 curspeed;


public void Update () {
 curspeed = rigidbody2D.velocity;
 if(curspeed.magnitude > maxspeed)
 {
  
  // Keeps the direction but rescales the length, so velocity (6,8) with maxspeed 5 becomes (3,4).
  curspeed = curspeed.normalized;
  curspeed = curspeed * maxspeed;
  rigidbody2D.velocity = curspeed;
  
 }
 if(Input.GetKey (KeyCode.W))
  rigidbody2D.AddForce(transform.up*(power));
   if(Input.GetKey (KeyCode.S))
  rigidbody2D.AddForce(-transform.up*(power));  
   if(Input.GetKey (KeyCode.A))
  transform.Rotate(Vector3.forward*turnpower); 
   if(Input.GetKey (KeyCode.D))
  transform.Rotate(Vector3.forward*-turnpower);  
}
}

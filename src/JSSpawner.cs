/*
 * Draws a speedometer in the bottom-right corner: the dial texture first, then the pointer texture
 * rotated by an angle interpolated from currentSpeed over topSpeed; nothing in this class writes
 * currentSpeed.
 */
using System;
using UnityEngine;


	
[Serializable]
public class JSSpawner : MonoBehaviour
	{
		public Texture2D speedOMeterDial;
		public Texture2D speedOMeterPointer;
		
		public int minAnglePointer = -90;
		public int maxAnglePointer = 180; 
		
		public float currentSpeed;
		public float topSpeed = 150;
		public GUISkin skin; 
		
		public float dposX;
		public float dposY;
		public float nposX;
		public float nposY;
		
		
		
		
		public void Start()
		{ 
			
		}
	
		public void OnGUI()
		{
			GUI.DrawTexture(new Rect (Screen.width-dposX,Screen.height-dposY,dposX,dposY), speedOMeterDial); 
			
			// With the defaults, a speed of 75 gives ratio 0.5 and an angle of -90 + 0.5 × 270 =
			// 45 degrees.
			float speedRatio = (currentSpeed) / topSpeed;
			float rotationAngle;
			if (currentSpeed >= 0)
			{
				rotationAngle = Mathf.Lerp(minAnglePointer,maxAnglePointer, speedRatio);
			}
			else
			{
				// Negative speed uses the absolute ratio, so reversing moves the pointer the same
				// way as driving forward.
				rotationAngle = Mathf.Lerp(minAnglePointer,maxAnglePointer, speedRatio * -1);
			}
			
 			// Rotation affects only GUI drawn after this call, pivoting on the centre of the
 			// pointer rectangle.
 			GUIUtility.RotateAroundPivot (rotationAngle, new Vector2 ((Screen.width -(nposX/2)), (Screen.height - (nposY/2)))) ;
			GUI.DrawTexture(new Rect (Screen.width-nposX,Screen.height-nposY,nposX,nposY), speedOMeterPointer); 
		}
		
	}

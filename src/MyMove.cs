/*
 * Tilts the object when A or D is pressed: a coroutine eases a turn angle toward ±5 degrees and
 * then back to 0, writing it as the x rotation and half of it as the z bank each frame.
 */
using System;
using UnityEngine;
using System.Collections;

        [Serializable]
        public class MyMove : MonoBehaviour
        {
        private float turn;
        private bool changing = false;
		
        public IEnumerator ChangeLane (Transform car, float angle, float time)
    {
        // While a tilt is running, further presses start coroutines that exit at once.
        if (changing)
            yield break; 

   float t = 0; changing = true;
   while(t<1){
            // Each phase lasts about time/2 seconds, so about 0.5 s for the time of 1 used here.
            t += Time.deltaTime * 2 / time;
            // Lerping from the current value gives an ease-out that lands exactly on the target
            // once t reaches 1.
            turn = Mathf.Lerp(turn, angle, t);
            float bank = 0.5f * turn;
            // The whole local rotation is overwritten, so the y angle is forced to 0.
            car.localEulerAngles = new Vector3(turn, 0, bank);
            yield return null; 
        }
        t = 0;
        while(t<1){
            t += Time.deltaTime * 2/ time;
            turn = Mathf.Lerp(turn, 0, t);
            float bank = 0.5f * turn;
            car.localEulerAngles = new Vector3(turn, 0, bank);
            yield return null; 
        } changing = false;
    }

        public void Update(){
            if (Input.GetKeyDown ("a"))

                StartCoroutine (ChangeLane(transform, 5, 1));

           else if (Input.GetKeyDown("d"))

                StartCoroutine (ChangeLane(transform, -5, 1));
        }
            
}

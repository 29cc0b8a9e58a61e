using UnityEngine;

/// <summary>
/// Draws the rising "Level N" banner, with N taken from the loaded scene index.
/// </summary>
public class LevelEf : MonoBehaviour {

	public string Point = "Level";
	private float fade;
	private float targY;
	private Vector3 PointPosition;
	public GUISkin PointSkin;
	public GUISkin PointSkinShadow;
	public GUIText scoretxt;
	
	public static float score = 0;
	public static int level;
	// Use this for initialization
	void Start () {
		
		PointPosition = transform.position + new Vector3 (Random.Range (-1, 1), 0, Random.Range (-1, 1));
		targY = Screen.height / 2;
		Debug.Log (""+score);
		// Scenes 2 to 5 map to levels 1 to 4; other scenes keep the last static value.
		if (Application.loadedLevel == 2) {
			level = 1;
					}
		else if(Application.loadedLevel == 3){
			level = 2;
		}
		else if(Application.loadedLevel == 4){
			level = 3;
		}
		else if(Application.loadedLevel == 5){
				level = 4;
		}
	}

	void OnGUI ()
	{
		Vector3 PointScreenPosition = 
			Camera.main.WorldToScreenPoint (PointPosition);
		// Alpha is 1 - (t - 50)/7 with t growing 30 per second, so the text stays opaque for about
		// 1.9 s and then fades out over roughly 0.23 s.
		GUI.color = new Color (1, 1, 1, 1 - (fade - 50) / 7);
		
		// The shadow is drawn first, 2 px left and 2 px up, so the main label covers it.
		GUI.skin = PointSkinShadow;
		GUI.Label (new Rect 
		           (PointScreenPosition.x + 8, 
		            targY - 2, 100, 70), 
		           Point+level);
		GUI.skin = PointSkin;
		GUI.Label (new Rect (PointScreenPosition.x + 10, targY, 140, 120), 
		           Point+level);

	}


	// Update is called once per frame
	void Update () {

		// Moves the banner up the screen at 200 pixels per second and advances its fade once a frame.
		targY -= Time.deltaTime * 200;
		fade += Time.deltaTime * 30;
	}
}

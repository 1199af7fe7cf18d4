/*
 * Shows the title screen; clicking its button slides the button off screen. The scene then loads
 * the tutorial or, once "isTheFists" is 1, the game. Escape quits.
 */
using UnityEngine;

public class Main : MonoBehaviour {

	public Texture2D mainTexture;

	public GUIStyle myStyle;

	private float slideStep;
	private float slideOffset;



	private bool goodToGo;

	// Use this for initialization
	void Start () {

		// A tenth of the screen height per frame, so the slide finishes after 11 frames.
		slideStep = Screen.height / 10;

		slideOffset = 0;

	}
	
	// Update is called once per frame
	void Update () {

		if (goodToGo) {

			slideOffset += slideStep;

		}

		if (slideOffset > Screen.height) {

			if (PlayerPrefs.GetInt ("isTheFists") != 1) {
			
				Application.LoadLevel ("howtoplay");
			
			}else{
			
				Application.LoadLevel("game");
			
			}


		}

		if (Input.GetKeyDown (KeyCode.Escape)) {
		
			Application.Quit();
		
		}
	}

	void OnGUI(){

		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), mainTexture);

		if (GUI.Button (new Rect(0, Screen.height/3+slideOffset,Screen.width,Screen.height/3),string.Empty, myStyle)) {

			
			goodToGo=true;
			
			
		}

	}
}

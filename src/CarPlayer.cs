/*
 * Runs the main loop for two lane-switching cars. It drains fuel, ramps up difficulty, eases the
 * cars toward their lanes and draws the fuel bar, score and end screen. State is shared through
 * the mySettings component on the object tagged Scripts. Fuel dropping below zero sets gameOver,
 * and gameOverCounter then counts down to time the score display and replay button; AdMobScript
 * reads the same values. Taps only flip the lane flags, which Car1Motion and Car2Motion read every
 * frame.
 */
using UnityEngine;

public class CarPlayer : MonoBehaviour {
	public GameObject car1;
	public GameObject car2;
	public Transform Car1Pos1;
	public Transform Car1Pos2;
	public Transform Car2Pos1;
	public Transform Car2Pos2;
	public GUIStyle myStyle;
	public GUIStyle myPuanStyle;
	public Texture2D endTexture;
	public Texture2D whiteTexture;
	public Texture2D fuelTexture;
	public Texture2D replayTexture;
	private bool car2IsOnLeft;
	private bool car1IsOnLeft = true;
	private float rotationSpeed = 16;
	private Quaternion targetRigt;
	private Quaternion targetLeft;
	private Quaternion targetZero;
	private mySettings degiskenler;
	private Vector3 nextPos;
	public AudioSource mAudio;
	private int puanDisplay;
	/// <summary>
	/// Integer division happens before the float conversion. For example, 1080/20 gives a width of
	/// 54 and 1920/400 a height of 4.
	/// </summary>
	float singleBarWidth = Screen.width/20;
	float singleBarHeight = Screen.height/400;
	/// <summary>
	/// Scales the fuel bar colour, so 40 fuel is pure green and 0 is pure red.
	/// </summary>
	float maxHP = 40f;

	// Use this for initialization
	void Start () {
		myStyle.fontSize = Screen.width / 12;
		myPuanStyle.fontSize = Screen.width / 12;
		degiskenler = GameObject.FindGameObjectWithTag ("Scripts").GetComponent<mySettings> ();
		targetLeft = Quaternion.Euler (0, 0, 40);
		targetRigt = Quaternion.Euler (0, 0, -40);
		targetZero = Quaternion.Euler (0, 0, 0);
		car1.transform.position = new Vector3 (Car1Pos1.position.x, car1.transform.position.y, car1.transform.position.z);
		car2.transform.position = new Vector3 (Car2Pos2.position.x, car2.transform.position.y, car2.transform.position.z);
	}
	
	// Update is called once per frame
	void Update () {

		if (degiskenler.curentHP < 0) {
			degiskenler.gameOver = true;
		}
		if (degiskenler.gameOver) {
			// Falls by elapsed seconds every frame once gameOver is set, including after the end
			// screen appears.
			degiskenler.gameOverCounter -= Time.deltaTime;
		}
		if(degiskenler.puan > puanDisplay)
		{
			// The shown score climbs by one per frame toward the real one. A jump from 10 to 15 is
			// displayed over five frames.
			puanDisplay ++;
		}

		if (!degiskenler.gameOver) {
			// Fuel drains 1.6 per second, so starting from 40 it goes below zero after 25 seconds
			// without a refill.
			degiskenler.curentHP -= Time.deltaTime * 1.6f;
			// These increments are per frame, not per second, so a higher frame rate ramps
			// difficulty faster.
			degiskenler.carSpeed += 0.0005f;
			degiskenler.enemySpeed += 0.0005f;
			// Shrinks the spawn interval per frame and stops once it is at or below 0.1.
			if(degiskenler.enemyGenerateSpeed >0.1f)
			{
				degiskenler.enemyGenerateSpeed -= 0.0001f;
			}
			Car1Motion ();
			Car2Motion ();

			// Input is handled only while the game runs, so the cars freeze in place once gameOver
			// is set.
			if(Input.GetButtonDown("Fire1") && Input.touchCount == 0)
			{
				if(Input.mousePosition.x > Screen.width / 2)
				{
					RightTouch();
				} else {
					LeftTouch();
				}
			}
			if(Input.touchCount == 1)
			{
				Touch myTouch = Input.GetTouch(0);
				if(myTouch.phase == TouchPhase.Began)
				{
					if(myTouch.position.x > Screen.width / 2)
					{
						RightTouch();
					} else {
						LeftTouch();
					}
				}
			}
			if(Input.touchCount == 2)
			{
				Touch myTouch = Input.GetTouch(1);
				if(myTouch.phase == TouchPhase.Began)
				{
					if(myTouch.position.x > Screen.width / 2)
					{
						RightTouch();
					} else {
						LeftTouch();
					}
				}
			}
		} 
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.LoadLevel("menu");
		}
	}

	public void Car1Motion(){
		if (car1IsOnLeft) 
		{
			// The car tilts toward the left while it is more than 1 unit right of its lane, then
			// levels out. Each frame the position moves deltaTime*8 of the remaining gap, about
			// 13% at 60 fps.
			if(car1.transform.position.x - Car1Pos1.position.x > 1)
			{
				 car1.transform.rotation = Quaternion.Slerp (car1.transform.rotation,targetLeft,Time.deltaTime * rotationSpeed);
			} 
			else 
			{
				car1.transform.rotation = Quaternion.Slerp (car1.transform.rotation,targetZero,Time.deltaTime * rotationSpeed);
			}
			nextPos = new Vector3 (Car1Pos1.position.x, car1.transform.position.y, car1.transform.position.z);
			car1.transform.position = Vector3.Lerp (car1.transform.position, nextPos, Time.deltaTime * rotationSpeed/2) ;
		}
		// Kept as a separate if, but since the flag does not change in between, only one branch
		// runs per call.
		if (!car1IsOnLeft) 
		{
			if(car1.transform.position.x - Car1Pos2.position.x < -1)
			{
				 car1.transform.rotation = Quaternion.Slerp (car1.transform.rotation,targetRigt,Time.deltaTime * rotationSpeed);
			} 
			else 
			{
				car1.transform.rotation = Quaternion.Slerp (car1.transform.rotation,targetZero,Time.deltaTime * rotationSpeed);
			}
			nextPos = new Vector3 (Car1Pos2.position.x, car1.transform.position.y, car1.transform.position.z);
			car1.transform.position = Vector3.Lerp (car1.transform.position, nextPos, Time.deltaTime * rotationSpeed/2) ;
		}
	}

	public void Car2Motion()
	{
		
		if (car2IsOnLeft) 
		{
			if(car2.transform.position.x - Car2Pos1.position.x > 1)
			{
				car2.transform.rotation = Quaternion.Slerp (car2.transform.rotation,targetLeft,Time.deltaTime * rotationSpeed);
			} 
			else 
			{
				car2.transform.rotation = Quaternion.Slerp (car2.transform.rotation,targetZero,Time.deltaTime * rotationSpeed);
			}
			nextPos = new Vector3 (Car2Pos1.position.x, car2.transform.position.y, car2.transform.position.z);
			car2.transform.position = Vector3.Lerp(car2.transform.position,nextPos,Time.deltaTime * rotationSpeed/2);
		}
		if (!car2IsOnLeft) 
		{
			if(car2.transform.position.x - Car2Pos2.position.x < -1)
			{
				car2.transform.rotation = Quaternion.Slerp (car2.transform.rotation,targetRigt,Time.deltaTime * rotationSpeed);
			} 
			else 
			{
				car2.transform.rotation = Quaternion.Slerp (car2.transform.rotation,targetZero,Time.deltaTime * rotationSpeed);
			}
			nextPos = new Vector3 (Car2Pos2.position.x, car2.transform.position.y, car2.transform.position.z);
			car2.transform.position = Vector3.Lerp (car2.transform.position, nextPos, Time.deltaTime * rotationSpeed/2) ;
		}
	}
	public void RightTouch ()
	{
		// Only the lane flag changes here; Car2Motion performs the movement on later frames.
		PlayBrake ();
		if (car2IsOnLeft) 
		{
			car2IsOnLeft = false;
		} 
		else 
		{
			car2IsOnLeft = true;
		}
	}

	public void LeftTouch()
	{
		PlayBrake ();
		if (car1IsOnLeft) {
			car1IsOnLeft = false;
		} 
		else 
		{
			car1IsOnLeft = true;
		}
	}
	void PlayBrake()
	{
		// Random pitch and volume keep repeated brake sounds from sounding identical.
		float pitch = Random.Range (0.8f, 1f);
		float volume = Random.Range (0.4f, 1f);
		Debug.Log ("Pitch = " + pitch);
		mAudio.pitch = pitch;
		mAudio.volume = volume;
		mAudio.Play ();
	}

	void OnGUI(){
		FuelBar ();
		GUI.color = new Color (1, 1, 1);
		if (degiskenler.gameOverCounter < 2) {
				// A tie with the saved best falls to the else branch, which shows New High Score
				// and rewrites the stored value on every OnGUI call.
				if (PlayerPrefs.GetInt ("Player Score") > degiskenler.puan) {
						GUI.Box (new Rect (0, 0, Screen.width, Screen.height / 8), "Your Score :" + degiskenler.puan, myStyle);
						GUI.Box (new Rect (0, Screen.height / 8, Screen.width, Screen.height / 8), "High Score :" + PlayerPrefs.GetInt ("Player Score"), myStyle);
				} else {
						GUI.Box (new Rect (0, Screen.height / 4, Screen.width, Screen.height / 8), "New High Score :" + degiskenler.puan, myStyle);
						PlayerPrefs.SetInt ("Player Score", degiskenler.puan);
				}
		}
		// After the countdown passes zero, the Re-Play button reloads the game scene; before that,
		// the animated score sits at the top right.
		if (degiskenler.gameOverCounter < 0) {
			if(GUI.Button (new Rect (0, Screen.height / 2, Screen.width, Screen.height / 8), "Re-Play", myStyle))
			{
				Application.LoadLevel("game");
			}
			GUI.DrawTexture (new Rect(Screen.height/8,Screen.height/2 + Screen.height/32,Screen.height/16,Screen.height/16), replayTexture);
		} else {
			
			GUI.Label (new Rect (Screen.width/4*3, 0, Screen.width/8, Screen.height/3), puanDisplay.ToString (), myPuanStyle);		
		}
	}

	void FuelBar(){
		GUI.DrawTexture (new Rect (singleBarWidth - 10, 0, singleBarWidth + 20, singleBarWidth + 20), fuelTexture);
		// Red grows as fuel falls: with 30 fuel the colour is (0.25, 0.75, 0).
		GUI.color = new Color((maxHP-degiskenler.curentHP)/maxHP,degiskenler.curentHP/maxHP,0f,1f);
		int i;
		// Draws one segment per started unit of fuel, so 12.3 fuel draws 13 segments, each spaced
		// two bar heights apart.
		for (i = 0; i < degiskenler.curentHP; i++) { 
			GUI.DrawTexture (new Rect (singleBarWidth, 20 + i * singleBarHeight * 2 + singleBarWidth, singleBarWidth, singleBarHeight), whiteTexture);
		}
	}
}

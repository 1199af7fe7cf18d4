/*
 * Runs the tutorial scene as a sequence of stages counted by missionCounter: tap left, tap right,
 * dodge cars in the left lane, dodge cars in the right lane, collect fuel, then load the "game"
 * scene. Taps and touches toggle each car's side flag, and Car1Motion and Car2Motion ease the car
 * toward the matching position while tilting it. GenerateOneEnemy spawns the hazards for the
 * current stage. Puan and PlayerCollision objects call back into missionCounter when a car passes
 * or fuel is taken. OnGUI draws the prompt for the current stage, blinking on a shared timer.
 */
using UnityEngine;

public class HowtoPlay : MonoBehaviour {

	public Texture2D blackTexture;

	public Texture2D tapTexture;

	/// <summary>
	/// Counts down in Update; prompts show while it is positive and OnGUI reloads it once it passes
	/// -blinkDuration, so each prompt is on for 0.5 s and off for 0.5 s.
	/// </summary>
	private float blinkTime;

	private float blinkDuration=0.5f;

	public GUIStyle myTextStyle;
	//car1
	public GameObject car1;
	
	public GameObject car2;
	
	public Transform Car1Pos1;

	public Transform Car1Pos2;

	
	public Transform Car2Pos1;
	
	public Transform Car2Pos2;

	/// <summary>
	/// Side flags read by the motion methods: true targets the Pos1 transform, false targets Pos2.
	/// </summary>
	private bool car1IsOnLeft=true;

	private bool car2IsOnLeft;

	/// <summary>
	/// Also drives movement: Lerp uses half of it, so at 60 fps a car closes about 13% of its
	/// remaining gap each frame.
	/// </summary>
	private float rotationSpeed=16f;

	private Quaternion targetRigt;
	
	private Quaternion targetLeft;

	private Quaternion targetZero;


	private mySettings degiskenler;

	private EnemyGenerator enemyGenetator;

	private float generateCarSpeed;
	/// <summary>
	/// Stage index: 0-2 tap left, 3-4 tap right, 5-6 left-lane cars, 7-8 right-lane cars, 9-10
	/// fuel, 11 or more done; each stage advances by one per tap, passed puanci object or collected
	/// fuel.
	/// </summary>
	public int missionCounter;

	private float randomNumber1;
	private float randomNumber2;
	private float randomNumber3;
	private float randomNumber4;
	
	private bool fuelOnRight=true;

	/// <summary>
	/// After gameOver, the scene reloads once this 2-second countdown runs out, restarting the
	/// tutorial.
	/// </summary>
	private float gameRestartTimer=2f;

	/// <summary>
	/// Delay between reaching stage 11 and loading the game scene.
	/// </summary>
	private float gameStartTimer=4f;

	/// <summary>
	/// Only increments by one per frame toward puan, so the shown score counts up instead of
	/// jumping.
	/// </summary>
	private int puanDisplay;

	// Use this for initialization
	void Start () {

		generateCarSpeed = 3f;

		blinkTime = blinkDuration;

		// Font scales with screen width, e.g. 12 px on a 144-px-wide screen.
		myTextStyle.fontSize = Screen.width / 12;

		enemyGenetator = GameObject.FindGameObjectWithTag ("Scripts").GetComponent<EnemyGenerator>();

		degiskenler = GameObject.FindGameObjectWithTag ("Scripts").GetComponent<mySettings>();

		// Z rotations of ±40 degrees give the tilt while changing lanes; targetZero levels the
		// car.
		targetLeft=Quaternion.Euler(0,0,40f);
		targetRigt=Quaternion.Euler(0,0,-40f);
		targetZero = Quaternion.Euler(0,0,0);

		// Car1 starts at Car1Pos1 with car1IsOnLeft true; car2 starts at Car2Pos2 with
		// car2IsOnLeft false, so both begin matching their flags.
		car1.transform.position = new Vector3 (Car1Pos1.position.x, car1.transform.position.y, car1.transform.position.z);

		car2.transform.position = new Vector3 (Car2Pos2.position.x, car2.transform.position.y, car2.transform.position.z);
	}
	
	// Update is called once per frame
	void Update () {

		if (degiskenler.gameOver) {

			gameRestartTimer -= Time.deltaTime;

			if (gameRestartTimer < 0) {

				Application.LoadLevel (Application.loadedLevel);
						
			}
		}

		if (missionCounter >= 11) {

			gameStartTimer-=Time.deltaTime;

			if(gameStartTimer<=0){
			
				Application.LoadLevel("game");

				// Main reads this key; once it is 1, later launches skip the tutorial.
				PlayerPrefs.SetInt("isTheFists",1);
				


			}


		}

		blinkTime -= Time.deltaTime;

		// From stage 5 on, hazards spawn every frame that this runs, including the fuel stages.
		if (missionCounter >= 5) {
		
			GenerateOneEnemy ();
		
		}
	
		if (missionCounter >=9 && degiskenler.puan > puanDisplay) {

			puanDisplay ++;
		
		}

		if (!degiskenler.gameOver) {

			// Difficulty ramps per frame, not per second, so faster frame rates ramp faster;
			// enemyGenerateSpeed stops dropping at 0.1.
			degiskenler.curentHP -= Time.deltaTime*0.6f;

			degiskenler.carSpeed +=0.0005f;

			degiskenler.enemySpeed += 0.0005f;

			if (degiskenler.enemyGenerateSpeed > 0.1f) {

				degiskenler.enemyGenerateSpeed -= 0.0001f;
			
			} else {
			
				Debug.Log (degiskenler.carSpeed + "-" + degiskenler.enemyGenerateSpeed);
			}

			//car1
			
			Car1Motion ();
			
			Car2Motion ();

			//touch
			
			if (Input.GetButtonDown ("Fire1") && Input.touchCount == 0) {
				
				
				// Screen halves select the car: the right half moves car2, the left half car1.
				if (Input.mousePosition.x > Screen.width / 2) {
					
					RightTouch ();
					
					
				} else {
					
					LeftTouch ();
					
					
				}	

			}
					
			
			// On a device a touch also raises Fire1; the mouse path above skips it, so a tap acts once.
			if (Input.touchCount == 1) {
				
				Touch touch = Input.GetTouch (0);
				
				
				if (touch.phase == TouchPhase.Began) {
					
					
					// A single touch also runs one extra motion step for the chosen car in the
					// same frame.
					if (touch.position.x > Screen.width / 2) {
						
						RightTouch ();
						Car2Motion ();
						
						
						
					} else {
						
						LeftTouch ();
						
						Car1Motion ();
						
					}
					
					
				}

				
			}
			
			if (Input.touchCount == 2) {
				
				// With two fingers down, only the second touch is examined.
				Touch touch = Input.GetTouch (1);
				
				
				if (touch.phase == TouchPhase.Began) {
					
					
					if (touch.position.x > Screen.width / 2) {
						
						RightTouch ();
						

						
						
					} else {
						
						LeftTouch ();

					}
					
					
				}
				
				
			}
			

			
		}
	}

	/// <summary>
	/// When the car is more than 1 unit from its target, it tilts toward the direction of travel;
	/// inside that distance it eases back to level. Position eases only along x, keeping y and z.
	/// </summary>
	public void Car1Motion(){
		
		if (car1IsOnLeft) {
			
			if (car1.transform.position.x - Car1Pos1.position.x > 1f) {
				
				
				car1.transform.rotation =Quaternion.Slerp(car1.transform.rotation, targetLeft, Time.deltaTime*rotationSpeed);
				
			} else {
				
				
				car1.transform.rotation =Quaternion.Slerp(car1.transform.rotation, targetZero, Time.deltaTime*rotationSpeed);
				
			}
			
			
			Vector3 target = new Vector3 (Car1Pos1.position.x, car1.transform.position.y, car1.transform.position.z);
			
			car1.transform.position = Vector3.Lerp (car1.transform.position, target, Time.deltaTime * rotationSpeed / 2);
			
			
			
		}
		
		if (!car1IsOnLeft) {
			
			if (car1.transform.position.x - Car1Pos2.position.x < -1f) {
				
				car1.transform.rotation =Quaternion.Slerp(car1.transform.rotation, targetRigt, Time.deltaTime*rotationSpeed);
				
			} else {
				
				car1.transform.rotation =Quaternion.Slerp(car1.transform.rotation, targetZero, Time.deltaTime*rotationSpeed);
				
			}
			
			
			Vector3 target = new Vector3 (Car1Pos2.position.x, car1.transform.position.y, car1.transform.position.z);
			
			car1.transform.position = Vector3.Lerp (car1.transform.position, target, Time.deltaTime * rotationSpeed / 2);
			
			
			
		}
		
		
		
	}
	public void Car2Motion(){
		
		
		if (car2IsOnLeft) {
			
			if (car2.transform.position.x - Car2Pos1.position.x > 1f) {
				
				
				car2.transform.rotation =Quaternion.Slerp(car2.transform.rotation, targetLeft, Time.deltaTime*rotationSpeed);
				
			} else {
				
				
				car2.transform.rotation =Quaternion.Slerp(car2.transform.rotation, targetZero, Time.deltaTime*rotationSpeed);
				
			}
			
			
			Vector3 target = new Vector3 (Car2Pos1.position.x, car2.transform.position.y, car2.transform.position.z);
			
			car2.transform.position = Vector3.Lerp (car2.transform.position, target, Time.deltaTime * rotationSpeed / 2);
			
			
		}
		
		if (!car2IsOnLeft) {
			
			if (car2.transform.position.x - Car2Pos2.position.x < -1f) {
				
				car2.transform.rotation =Quaternion.Slerp(car2.transform.rotation, targetRigt, Time.deltaTime*rotationSpeed);
				
			} else {
				
				car2.transform.rotation =Quaternion.Slerp(car2.transform.rotation, targetZero, Time.deltaTime*rotationSpeed);
				
			}
			
			
			Vector3 target = new Vector3 (Car2Pos2.position.x, car2.transform.position.y, car2.transform.position.z);
			
			car2.transform.position = Vector3.Lerp (car2.transform.position, target, Time.deltaTime * rotationSpeed / 2);
			
			
		}
		
	}

	public void RightTouch(){

		// Only counts taps during stages 3 and 4, so right taps in the left-tap stage do not skip
		// ahead.
		if (missionCounter >= 3&& missionCounter <5) {			
			missionCounter++;		
		}
		
		
		if (car2IsOnLeft) {
			
			car2IsOnLeft = false;
		} else {
			
			car2IsOnLeft = true;
		}
	}

	public void LeftTouch(){

		// Counts left taps until the counter reaches 3.
		if (missionCounter < 3) {		
			missionCounter++;		
		}
		
		
		if (car1IsOnLeft) {
			
			car1IsOnLeft = false;
		} else {
			
			car1IsOnLeft = true;
		}
	}



	private void GenerateOneEnemy(){
	
	// Uses its own fixed 3-second spawn interval, not the shared enemyGenerateSpeed.
	generateCarSpeed -= Time.deltaTime;
		
		if (generateCarSpeed < 0 ) {
			
			if (missionCounter < 7) {
			
			// Spawns directly at car1's current x, so the player must switch lanes to dodge.
			randomNumber1 = car1.transform.position.x;
			
			randomNumber2 = Random.Range (0f, 6f);
			
			// Random.Range(0, 9) picks indices 0-8, so the generator's cars array needs at least
			// nine prefabs.
			GameObject cars1 = Instantiate (enemyGenetator.cars [Random.Range (0, 9)], new Vector3 (randomNumber1, 20 + randomNumber2, transform.position.z), Quaternion.identity) as GameObject;
			
			GameObject cars1Puan = Instantiate (enemyGenetator.puanci, new Vector3 (returnPosition1(randomNumber1), 20 + randomNumber2, transform.position.z), Quaternion.identity) as GameObject;
			
			// Makes the puanci object advance missionCounter instead of adding score.
			cars1Puan.GetComponent<Puan>().isHowToPlay=true;
			
			Rigidbody rb1=cars1.GetComponent<Rigidbody>();
			
			Vector3 cars1_velocity = new Vector3(0,-1*degiskenler.enemySpeed,0);
			
			
			cars1Puan.GetComponent<Rigidbody>().velocity=cars1_velocity;
			
			rb1.velocity=cars1_velocity;
			
			}
			
			if (missionCounter >= 7 && missionCounter < 9) {

			randomNumber3 = car2.transform.position.x;
			
			randomNumber4 = Random.Range (0f, 6f);
			
			GameObject cars2 = Instantiate (enemyGenetator.cars [Random.Range (0, 9)], new Vector3 (randomNumber3, 20 + randomNumber4, transform.position.z), Quaternion.identity) as GameObject;
			
			GameObject cars2Puan = Instantiate (enemyGenetator.puanci, new Vector3 (returnPosition2(randomNumber3), 20 + randomNumber4, transform.position.z), Quaternion.identity) as GameObject;
			
			cars2Puan.GetComponent<Puan>().isHowToPlay=true;
			
			Rigidbody rb2=cars2.GetComponent<Rigidbody>();
			
			Vector3 cars2_velocity = new Vector3(0,-1*degiskenler.enemySpeed,0);
			
			cars2Puan.GetComponent<Rigidbody>().velocity=cars2_velocity;
			
			rb2.velocity=cars2_velocity;

			}
			
			if(missionCounter>=9 && missionCounter < 11){
				
				
				if(fuelOnRight){
					
					// Fuel x comes from the last spawn of the earlier stages: car2's x here,
					// car1's in the other branch; sides alternate each spawn.
					GameObject fuel = Instantiate(enemyGenetator.fuel,new Vector3(randomNumber3,30f,transform.position.z),Quaternion.identity) as GameObject;
					
					fuel.GetComponent<Rigidbody>().velocity=new Vector3(0,-1*degiskenler.enemySpeed,0);

					Debug.Log("2 = "+ fuel.GetComponent<Rigidbody>().velocity);
					


					fuelOnRight=false;
					
				}else{


					
					GameObject fuel = Instantiate(enemyGenetator.fuel,new Vector3(randomNumber1,30f,transform.position.z),Quaternion.identity) as GameObject;
					
					fuel.GetComponent<Rigidbody>().velocity=new Vector3(0,-1*degiskenler.enemySpeed,0);

					fuelOnRight=true;
					
					
				}
				
				
				
				
			}
			
			generateCarSpeed=3;
			
		}	
	
	
	}

	/// <summary>
	/// Tutorial mapping uses thresholds instead of exact x: any x below -2.3 gives -2.8, otherwise
	/// -5.
	/// </summary>
	float returnPosition1(float positionX){
		
		if (positionX < -2.3f) {
			
			return -2.8f;
			
		} else {
			
			return -5f;
		}
		
	}
	
	/// <summary>
	/// Any x below 6 gives 5.5, otherwise 3.3.
	/// </summary>
	float returnPosition2(float positionX){
		
		if (positionX <6f) {
			
			return 5.5f;
			
		} else {
			
			return 3.3f;
		}
		
	}

	void OnGUI(){

		if (missionCounter < 3) {

			// Darkens the right half during the left-tap stage so only the left side looks active;
			// stage 3-4 darkens the left half instead.
			GUI.DrawTexture (new Rect (Screen.width / 2, 0, Screen.width / 2, Screen.height), blackTexture);

			if (blinkTime > 0) {

				GUI.DrawTexture (new Rect (Screen.width/4-Screen.width/8, Screen.height/3, Screen.width / 4, Screen.height / 4), tapTexture);
				
				GUI.Label (new Rect (0, Screen.height / 6, Screen.width/2, Screen.height/4), "Tap Left \n To Control", myTextStyle);
				
			
			} else if (blinkTime < -blinkDuration) {

				blinkTime=blinkDuration;
			
			
			}

		}

		if (missionCounter >= 3 && missionCounter < 5) {			
			
			GUI.DrawTexture (new Rect (0, 0, Screen.width / 2, Screen.height), blackTexture);
			

			if (blinkTime > 0) {
				
				GUI.DrawTexture (new Rect (Screen.width/2+Screen.width/4-Screen.width/8, Screen.height/3, Screen.width / 4, Screen.height / 4), tapTexture);
				GUI.Label (new Rect (Screen.width / 2, Screen.height / 6, Screen.width/2, Screen.height/4), "Tap Rigt \n To Control", myTextStyle);
				
				
			} else if (blinkTime < -blinkDuration) {
				
				blinkTime=blinkDuration;
				
				
			}
			
		}

		// The dodge prompt is hidden once the game is over.
		if (missionCounter >= 5 && missionCounter < 9) {			
			
		
			if (blinkTime > 0) {

				if(!degiskenler.gameOver){

				GUI.Label (new Rect (0, Screen.height / 8, Screen.width, Screen.height / 4), "Keep Away \nFrom Others", myTextStyle);

				}
				
			} else if (blinkTime < -blinkDuration) {
				
				blinkTime=blinkDuration;
				
				
			}
			
		}

		if (missionCounter >= 9 && missionCounter < 11) {			
			
		
			if (blinkTime > 0) {
				
				GUI.Label (new Rect (0, Screen.height / 8, Screen.width, Screen.height / 4), "Get Fuels", myTextStyle);
				
			} else if (blinkTime < -blinkDuration) {
				
				blinkTime=blinkDuration;
				
				
			}
			
		}


		if (missionCounter >= 11) {	
			
			GUI.DrawTexture (new Rect (0, Screen.height /8, Screen.width, Screen.height/ 4), blackTexture);
			

			if (blinkTime > 0) {
				
				
				GUI.Label (new Rect (0, Screen.height / 8, Screen.width, Screen.height / 4), "You Are \nGood To Go", myTextStyle);
			} else if (blinkTime < -blinkDuration) {
				
				blinkTime=blinkDuration;
				
				
			}
			
		}

	}

}

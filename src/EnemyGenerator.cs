/*
 * Spawns waves of falling enemy cars for the main game, on a countdown reloaded from the shared
 * mySettings component found on the object tagged "Scripts". Each wave puts one car at one of the
 * first two positions and one at one of the next two. Each car gets a puanci object at a mapped x,
 * and all of them fall at enemySpeed. A fuel timer, checked only when a wave spawns, adds one fuel
 * pickup that alternates sides. No waves spawn once gameOver is set.
 */
using UnityEngine;


public class EnemyGenerator : MonoBehaviour {

	public GameObject[] cars;

	public GameObject fuel;

	public GameObject puanci;


	private int numberOfCars;

	/// <summary>
	/// Seconds left until the next wave; reloaded from enemyGenerateSpeed after each wave.
	/// </summary>
	private float generateCarSpeed;

	private float randomNumber1;

	private float randomNumber2;

	private float randomNumber3;

	private float randomNumber4;

	private float fuelGenerateFrequency=15f;

	/// <summary>
	/// Drains 1.6 times faster than real time, so a reload of 15 lasts about 9.4 seconds, but it is
	/// tested only when a wave spawns.
	/// </summary>
	private float fuelGenerateTimeLeft=15f;

	private bool fuelOnRight=true;

	private mySettings degiskenler;

	public Transform[] positions;

	// Use this for initialization
	void Start () {

		numberOfCars = cars.Length;

		degiskenler = GameObject.FindGameObjectWithTag ("Scripts").GetComponent<mySettings>();

		generateCarSpeed = degiskenler.enemyGenerateSpeed;

	}
	
	// Update is called once per frame
	void Update () {

		fuelGenerateTimeLeft -= Time.deltaTime * 1.6f;

		generateCarSpeed -= Time.deltaTime;

		if (generateCarSpeed < 0 && !degiskenler.gameOver) {

			// Integer division maps Random.Range(0, 10) results 0-4 to index 0 and 5-9 to index 1,
			// giving even odds; the second car uses 2 or 3 the same way, so positions needs at
			// least four entries.
			randomNumber1 = positions[Random.Range(0, 10) / 5].position.x;

			randomNumber2 = Random.Range (0f, 6f);

			GameObject cars1 = Instantiate (cars [Random.Range (0, numberOfCars)], new Vector3 (randomNumber1, 20 + randomNumber2, transform.position.z), Quaternion.identity) as GameObject;

			GameObject cars1Puan = Instantiate (puanci, new Vector3 (returnPosition1(randomNumber1), 20 + randomNumber2, transform.position.z), Quaternion.identity) as GameObject;

			Rigidbody rb1=cars1.GetComponent<Rigidbody>();

			Vector3 cars1_velocity = new Vector3(0,-1*degiskenler.enemySpeed,0);
			
			cars1Puan.GetComponent<Rigidbody>().velocity=cars1_velocity;

			rb1.velocity=cars1_velocity;

			randomNumber3 = positions[2+Random.Range(0, 10)/5].position.x;

			randomNumber4 = Random.Range (0f, 6f);

			GameObject cars2 = Instantiate (cars [Random.Range (0, numberOfCars)], new Vector3 (randomNumber3, 20 + randomNumber4, transform.position.z), Quaternion.identity) as GameObject;

			GameObject cars2Puan = Instantiate (puanci, new Vector3 (returnPosition2(randomNumber3), 20 + randomNumber4, transform.position.z), Quaternion.identity) as GameObject;

			Rigidbody rb2=cars2.GetComponent<Rigidbody>();

			Vector3 cars2_velocity = new Vector3(0,-1*degiskenler.enemySpeed,0);
			
			cars2Puan.GetComponent<Rigidbody>().velocity=cars2_velocity;

			rb2.velocity=cars2_velocity;

			generateCarSpeed=degiskenler.enemyGenerateSpeed;

			if(fuelGenerateTimeLeft<0){

				if(fuelOnRight){

					// Right-side fuel reuses this wave's second car x and starts at y 30, above
					// the cars' 20 to 26 band.
					GameObject fuel1 =Instantiate(fuel,new Vector3(randomNumber3,30f,transform.position.z),Quaternion.identity) as GameObject;

					Rigidbody fuelrb1=fuel1.GetComponent<Rigidbody>();
					

					Vector3 fuel1_velocity = new Vector3(0,-1*degiskenler.enemySpeed,0);
					
					cars2Puan.GetComponent<Rigidbody>().velocity=fuel1_velocity;

					fuelrb1.velocity =fuel1_velocity;
					

					fuelOnRight=false;

				}else{

					GameObject fuel2 =Instantiate(fuel,new Vector3(randomNumber1,30f,transform.position.z),Quaternion.identity) as GameObject;

					Rigidbody fuelrb2=fuel2.GetComponent<Rigidbody>();
					
					Vector3 fuel2_velocity = new Vector3(0,-1*degiskenler.enemySpeed,0);
					
					cars2Puan.GetComponent<Rigidbody>().velocity=fuel2_velocity;

					fuelrb2.velocity =fuel2_velocity;

					fuelOnRight=true;

				
				}

				fuelGenerateTimeLeft=fuelGenerateFrequency;


				
			}

		}


	}

	/// <summary>
	/// Picks the puanci x for the first car: exactly -5.7 gives -2.8, every other x gives -5.
	/// </summary>
	float returnPosition1(float positionX){

		if (positionX == -5.7f) {

			return -2.8f;

		} else {

			return -5f;
		}

	}

	/// <summary>
	/// Second car: exactly 2.6 gives 5.5, every other x gives 3.3.
	/// </summary>
	float returnPosition2(float positionX){

		if (positionX == 2.6f) {
			
			return 5.5f;
			
		} else {
			
			return 3.3f;
		}
		
	}

}

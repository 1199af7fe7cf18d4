/*
 * Handles the player car's contacts. Any collision plays a random crash clip and ends the game.
 * Fuel triggers add health, or advance the tutorial when isHowToPlay is set.
 */
using UnityEngine;

public class PlayerCollision : MonoBehaviour {

	public GameObject CollisionParticle;

	public AudioClip[] crash;

	public bool isHowToPlay;

	private mySettings degiskenler;

	private HowtoPlay howToPlay;

	// Use this for initialization
	void Start () {

		degiskenler = GameObject.FindGameObjectWithTag ("Scripts").GetComponent<mySettings>();

		howToPlay = GameObject.FindGameObjectWithTag ("Scripts").GetComponent<HowtoPlay>();

	}

	
	void OnCollisionEnter(Collision other){

		AudioSource.PlayClipAtPoint(crash[Random.Range(0,crash.Length)], Camera.main.transform.position);

		if (!degiskenler.gameOver) {
		
			// The particle spawns only on the first crash, at the first contact point.
			Instantiate(CollisionParticle, other.contacts[0].point, Quaternion.identity);
			

		}

			degiskenler.gameOver=true;

	}

	void OnTriggerEnter(Collider other){

		if (other.gameObject.tag == "fuel") {

			if(!isHowToPlay){

			if(!degiskenler.gameOver){

				// Adds 15 health, which the tutorial drains at 0.6 per second.
				degiskenler.curentHP+=15;

			}

			}else{

				howToPlay.missionCounter++;

			}

			Destroy(other.gameObject);

		}

	
	
	}

}

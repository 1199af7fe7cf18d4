/*
 * Sits beside each enemy car; when a "car"-tagged collider enters, it adds 10 score or advances
 * the tutorial stage.
 */
using UnityEngine;

public class Puan : MonoBehaviour {
	
	private mySettings degiskenler;

	public bool isHowToPlay;

	private HowtoPlay howToPlay;

	// Use this for initialization
	void Start () {

		howToPlay = GameObject.FindGameObjectWithTag ("Scripts").GetComponent<HowtoPlay>();

		degiskenler = GameObject.FindGameObjectWithTag ("Scripts").GetComponent<mySettings>();

	}
	
	void OnTriggerEnter(Collider other){
	
		if (other.gameObject.tag == "car") {

			if(!isHowToPlay){

			if(!degiskenler.gameOver){
				
			degiskenler.puan += 10;

			}

			}else{
			
				howToPlay.missionCounter++;
			
			}
			// Destroys itself so each object counts once.
			Destroy(gameObject);
		
		}

	}

}

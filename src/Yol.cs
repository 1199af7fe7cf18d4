/*
 * Scrolls a road segment downward at carSpeed, slowing it by 2 per second after game over.
 */
using UnityEngine;


public class Yol : MonoBehaviour {

	public mySettings degiskenler;

	public GameObject yol;

	// Use this for initialization
	void Start () {
	
		degiskenler = GameObject.FindGameObjectWithTag ("Scripts").GetComponent<mySettings>();

				
	
	}

	void Update () {

		if(degiskenler.gameOver && degiskenler.carSpeed > 0){
			
			degiskenler.carSpeed -= Time.deltaTime*2;
			
		}

		GetComponent<Rigidbody>().velocity = new Vector3(0, -1* degiskenler.carSpeed,0);

		// At y -195 it spawns a copy at y 195 and removes itself, keeping the road endless.
		if (transform.position.y <= -195) {

			Instantiate(yol,new Vector3(transform.position.x,195,transform.position.z), Quaternion.identity);
			Destroy(gameObject);

		}
	
	}
}

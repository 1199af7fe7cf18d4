/*
 * Holds the game state other scripts share through the "Scripts" object; once gameOver is set, it
 * zeroes enemy speed and spawn interval every frame.
 */
using UnityEngine;

public class mySettings : MonoBehaviour {

	public bool gameOver;

	public int puan;

	public float carSpeed=8;

	public float enemySpeed = 4f;

	public float enemyGenerateSpeed=10f;

	public float curentHP=40f;

	public float gameOverCounter=4f;


	void Update(){

		if (gameOver) {

			enemySpeed=0;
			enemyGenerateSpeed=0;		
		
		}
		



	}
		
	
}

/*
 * Switches two cars between lanes by playing Animator states on taps. The left half of the screen
 * toggles car1 and the right half toggles car2. Mouse clicks count only when no touch is present,
 * and with two touches only the second touch is checked. A corner box shows the live touch count.
 */
using UnityEngine;

public class CarMovement : MonoBehaviour {
	public GameObject car1;
	public GameObject car2;
	public Transform Car1Pos1;
	public Transform Car1Pos2;
	public Transform Car2Pos1;
	public Transform Car2Pos2;

	private bool car2IsOnLeft;
	public AnimationClip car1GoRight;
	/// <summary>
	/// car1 starts in the left lane and car2, defaulting to false, in the right one. This matches
	/// the positions Start assigns.
	/// </summary>
	private bool car1IsOnLeft = true;

	void Start(){
		car1.transform.position = new Vector3 (Car1Pos1.position.x, car1.transform.position.y, car1.transform.position.z);
		car2.transform.position = new Vector3 (Car2Pos2.position.x, car2.transform.position.y, car2.transform.position.z);
	}

	void Update () {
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

	public void RightTouch ()
	{
		if (car2IsOnLeft)
		{
			car2IsOnLeft = false;
			// Layer 0 and normalized time 0 restart the state from its first frame, even if it was
			// already playing.
			car2.GetComponent<Animator>().Play("carRight",0,0);
		} 
		else 
		{
			car2IsOnLeft = true;
			car2.GetComponent<Animator>().Play("carLeft",0,0);
		}
	}

	public void LeftTouch()
	{
		if (car1IsOnLeft) {
			car1IsOnLeft = false;
			car1.GetComponent<Animator>().Play("carRight",0,0);
		} 
		else 
		{
			car1IsOnLeft = true;
			car1.GetComponent<Animator>().Play("carLeft",0,0);
		}
	}

	void OnGUI(){
		GUI.Box(new Rect(10, 10, 100, 100), "X:" + Input.touchCount);
	}
}

using UnityEngine;

public class DestroyMeAtPosition : MonoBehaviour {
	public float destroyAtPosition = -10;
	// Update is called once per frame
	void Update () {
		if (transform.position.y < destroyAtPosition) {
			Destroy(gameObject);
		}
	}
}

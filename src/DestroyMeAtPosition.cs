using UnityEngine;

public class DestroyMeAtPosition : MonoBehaviour {
	public float destroyAtPosition = -10;
	// Update is called once per frame
	void Update () {
		// Negated: the default -10 removes the object once y drops below 10.
		if (transform.position.y < -destroyAtPosition) {
			Destroy(gameObject);
		}
	}
}

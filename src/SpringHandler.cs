/*
 * Starting after one second, toggles the object's z scale between minScale and maxScale every
 * gapTime seconds. The x and y scale stay fixed at 1.
 */
using UnityEngine;

public class SpringHandler : MonoBehaviour {

	public float minScale;
	public float maxScale=1f;

	public float gapTime = 3f;

	bool status;

	Vector3 movingDirection = new Vector3(1f,1f,0f);

	// Use this for initialization
	void Start () {
		InvokeRepeating ("moveSpring", 1f, gapTime);
	}

	void moveSpring()
	{
		Debug.Log ("in check");

		status = !status;

		if (status) {
			movingDirection.z = minScale;
			gameObject.transform.localScale = movingDirection;
		} else {
			movingDirection.z = maxScale;
			gameObject.transform.localScale = movingDirection;
		}
	}
}

/*
 * Spins the object by rotationAngle times rotationSpeed each physics step, not per second. The
 * defaults give 3 degrees around Y per step.
 */
using UnityEngine;

public class RotationHandler : MonoBehaviour {

	public Vector3 rotationAngle = new Vector3(0f,1f,0f);
	public int rotationSpeed = 3;

	void FixedUpdate () {
		startRotation ();
	}

	void startRotation()
	{
		gameObject.transform.Rotate (rotationAngle * rotationSpeed);	
	}
	
}

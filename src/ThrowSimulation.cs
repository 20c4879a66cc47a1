using UnityEngine;
using System.Collections;

public class ThrowSimulation : MonoBehaviour {

	public Transform Target;
	public Transform Projectile;
	public float firingAngle = 45.0f;
	public float gravity = 9.8f;

	private Transform myTransform;
	bool status;

	void Awake ()
	{
		myTransform = transform;
	}

	// Use this for initialization
	void Start () {

	}

	/// <summary>
	/// Moves Projectile along an arc that lands on Target, half a second after the trigger fires.
	/// </summary>
	IEnumerator SimulateProjectile()
	{
		yield return new WaitForSeconds (0.5f);
		// Move projectile to the position of throwing object + add some offset if needed.

		Projectile.position = myTransform.position + new Vector3(0.0f, 0.0f, 0.0f);

		// Calculate distance to target
		float target_Distance = Vector3.Distance(Projectile.position, Target.position);

		// Calculate the velocity needed to throw the object to the target at specified angle.
		float projectile_Velocity = target_Distance / (Mathf.Sin(2 * firingAngle * Mathf.Deg2Rad) / gravity);

		// Extract the X  Y componenent of the velocity
		float Vx = Mathf.Sqrt(projectile_Velocity) * Mathf.Cos(firingAngle * Mathf.Deg2Rad);
		float Vy = Mathf.Sqrt(projectile_Velocity) * Mathf.Sin(firingAngle * Mathf.Deg2Rad);

		// Calculate flight time.
		float flightDuration = target_Distance / Vx;

		// Rotate projectile to face the target.
		Projectile.rotation = Quaternion.LookRotation(Target.position - Projectile.position);

		float elapse_time = 0;

		while (elapse_time < flightDuration)
		{
			// Translate works in local space. After LookRotation, z points at the target and y is
			// the projectile's up.
			Projectile.Translate(0, (Vy - (gravity * elapse_time)) * Time.deltaTime, Vx * Time.deltaTime);

			elapse_time += Time.deltaTime;

			yield return null;
		}
	}

	void OnTriggerEnter(Collider collider)
	{
		// status blocks a second throw until something leaves the trigger.
		if (!status) {
			status = true;
			Debug.Log ("On Trigger Enter");
			// A throw still in flight stops, so only one moves the projectile.
			StopAllCoroutines ();
			StartCoroutine (SimulateProjectile ());
		}
	}
	void OnTriggerExit (Collider collider)
	{
		Debug.Log ("On Trigger Exit");
		status = false;
	}
}

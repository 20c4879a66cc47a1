using UnityEngine;

public class RoadCrawlerReaction : MonoBehaviour {

	public int hitPower = 30;

	// Use this for initialization
	void Start () {

	}

	void OnCollisionEnter(Collision other)
	{
		Debug.Log ("player is collided" + other.gameObject.name);



			// Any colliding object with a Rigidbody is pushed. Acceleration mode ignores mass,
			// giving (300,300,300) at 30.
			GameObject  player = other.gameObject;
			Rigidbody playerRB = player.GetComponent<Rigidbody> ();
			if (playerRB)
				playerRB.AddForce (new Vector3 (10f, 10f, 10f) * hitPower,ForceMode.Acceleration);

	}
}

using UnityEngine;
using UnityEngine.UI;

public class ParkingCollisionHandler : MonoBehaviour {

	public Text collisionText;

	int collisionCount;
	public int totalNumberOfCollisions;

	bool flag = true;

	public float resetTime= 2f;
	public float levelFailedTime= 3f;


	// Use this for initialization
	void Start () {


		// With no hit limit, the counter and its parent panel are hidden.
		if (totalNumberOfCollisions > 0) {
			collisionText.text = "Hits:" + collisionCount + "/" + totalNumberOfCollisions;
		} else {
			collisionText.gameObject.SetActive (false);
			collisionText.gameObject.transform.parent.gameObject.SetActive (false);
		}
	}
	void OnCollisionEnter(Collision other)
	{



		// flag ignores further hurdle hits for resetTime seconds, so one crash counts once.
		if (flag && other.gameObject.CompareTag ("Hurdle")) {

			collisionCount++;

			// Reaching the limit schedules failure after levelFailedTime; with no limit hits never
			// fail the level. The text stops changing past the limit.
			if (totalNumberOfCollisions > 0 && collisionCount >= totalNumberOfCollisions) {
				Invoke ("levelFailed", levelFailedTime);
			}

			if (collisionCount <= totalNumberOfCollisions) {
				collisionText.text = collisionCount + "/" + totalNumberOfCollisions;
			}
		
		
			flag = false;

			Invoke ("resetFlag", resetTime);
		}
	}
	void resetFlag()
	{
		flag = true;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void levelFailed()
	{
		GameController.Instance.levelFailed ();
	}
}

using UnityEngine;

/// <summary>
/// Counts a level's time down on scaled time. When it runs out, the level fails once.
/// </summary>
public class Timer : MonoBehaviour {
	public static Timer Instance;

	public float timeLeft;
	bool isRunning;

	void Awake () {
		Instance = this;
	}

	public void StartTimer(float seconds)
	{
		timeLeft = seconds;
		isRunning = true;
	}

	void Update () {
		if (!isRunning) {
			return;
		}
		timeLeft -= Time.deltaTime;
		if (timeLeft <= 0.0f) {
			isRunning = false;
			GameController.Instance.levelFailed ();
		}
	}
}

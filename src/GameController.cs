/*
 * Runs one play session. Start reads the selected level from PlayerPrefs, activates a single
 * vehicle, moves it to that level's spawn transform, enables only that level's root object and
 * starts its timer. Other scripts report results through the static Instance: LevelCompleted,
 * levelFailed and megaStuntSuccessful slow time, show result screens, save unlock, star and coin
 * progress in PlayerPrefs and request ads. Instance is set in Awake, so callers must not use it
 * before Awake runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameController : MonoBehaviour {
	public static GameController Instance;

	[HideInInspector]
	public int currentLevelNo;

	//Level Number Info
	[Header("Levels Array")]
	public LevelInfo[] levelInfo;

	//Vehicle
	[Header("Vehicles")]
	public GameObject[] vehicleArray;
	GameObject currentVehicle;

	//Screens
	[Header("Game Screens")]
	public GameObject gameCompleteScreen;
	public GameObject gameFailedScreen, objectiveScreen, pauseScreen;

 	//Damage
	[Space]
	[Header("Damage")]
	public Text starCountText;
	public Text damageText;
	public GameObject[] starsArray;
	public Text coinsText;
	public int coinsAfterLevelCompletion;

	// Use this for initialization
	void Awake () {
		Instance = this;
	
	}
	void Start ()
	{
		// The damage score is static, so it survives scene loads and has to be cleared for each
		// new session.
		DamageManager.damageScore = 0.0f;

		currentLevelNo = PlayerPrefs.GetInt ("SelectedLevel", 0);

		initVehicles ();
		// initVehicles must run first because it assigns currentVehicle, which is passed in here.
		initLevel (currentVehicle);
	}
	/// <summary>
	/// Initializations the vehicles.
	/// </summary>
	void initVehicles(){
		int selectedVehicleNumber = 0;

		Debug.Log ("CURRENT" + currentLevelNo);

		// A level can force its own vehicle. The cast value is used as an index into vehicleArray,
		// so the two must stay in the same order.
		if (levelInfo [currentLevelNo].isDifferentVehiclesInLevels) {
			selectedVehicleNumber = (int)levelInfo [currentLevelNo].currentLevelPlayerVehicle;
		} else {
			selectedVehicleNumber = PlayerPrefs.GetInt ("SelectedVehicle", 0);
		}

		currentVehicle = vehicleArray [selectedVehicleNumber];

		for (int i = 0; i < vehicleArray.Length; i++) {
			if (selectedVehicleNumber == i) {
				vehicleArray [i].SetActive (true);
			} else {
				vehicleArray [i].SetActive (false);
			}
		}
	}

	/// <summary>
	/// Initializations the level.
	/// </summary>
	public void initLevel(GameObject currentVehicle){
		// Only the entry whose index equals currentLevelNo is placed, timed and enabled. Every
		// other level root is deactivated.
		for (int i = 0; i < levelInfo.Length; i++) {
			if (i == currentLevelNo) {
				Transform t = levelInfo [i].vehiclePosition;
				currentVehicle.transform.position = new Vector3 (t.position.x, t.position.y, t.position.z);
				currentVehicle.transform.eulerAngles = new Vector3 (t.eulerAngles.x, t.eulerAngles.y, t.eulerAngles.z);

				//start timer
				Timer.Instance.StartTimer (levelInfo[i].levelTime);

				//enable level
				levelInfo [i].parentLevelObject.SetActive (true);
			} else {
				//disable level
				levelInfo [i].parentLevelObject.SetActive (false);
			}
		}	

		// These lists run after the level roots are toggled, so they can override that state for
		// individual objects.
		for (int i = 0; i < levelInfo [currentLevelNo].objectsToEnable.Length; i++) {
			levelInfo [currentLevelNo].objectsToEnable [i].SetActive (true);
		}

		for (int i = 0; i < levelInfo [currentLevelNo].objectsToDisable.Length; i++) {
			levelInfo [currentLevelNo].objectsToDisable [i].SetActive (false);
		}
	}

	public void LevelCompleted()
	{
		// Time is slowed almost to a stop rather than set to zero. continuePlaying restores it to
		// 1.
		Time.timeScale = 0.01f;
		int levelNo = PlayerPrefs.GetInt ("UnlockedLevelsCount", 0);

		Debug.Log ("unlocked level " + levelNo);
		Debug.Log ("current level nO " + currentLevelNo);

		// Progress advances only when the player beats the highest unlocked level, and it is
		// capped at TotalLevels. For example, with unlocked 3, current 3 and total 3, the count
		// becomes 4 and is then decremented back to 3.
		if (currentLevelNo == levelNo) {

			levelNo++;

			int total_Level_No = PlayerPrefs.GetInt ("TotalLevels", 0);

			Debug.Log ("total level nO " + total_Level_No);

			if (levelNo > total_Level_No) {
				levelNo--;
			}

			PlayerPrefs.SetInt ("UnlockedLevelsCount", levelNo);
		}
			
		gameCompleteScreen.SetActive (true);

		// The score is cleared only after it has been turned into stars.
		starCountText.text = updateStar (DamageManager.damageScore).ToString ();
		DamageManager.damageScore = 0.0f;

		AdsHandler.Instance.showGameCompleteAd ();
	}
	public void levelFailed()
	{
		Time.timeScale = 0.01f;
		DamageManager.damageScore = 0.0f;
		gameFailedScreen.SetActive (true);

		AdsHandler.Instance.showGameFailAd ();
	}

	public int updateStar(float damage)
	{
		int currentStarCount = PlayerPrefs.GetInt ("Star" + currentLevelNo, 0);

		int starCount = 0;

		// More damage gives more stars. For example, 45 gives 1, 60 gives 2 and 80 gives 3. The
		// saved value per level only ever rises: if 3 is stored and 2 is earned, 3 stays.
		if (damage <= 50.0f) {
			starCount = 1;
		} else if (damage <= 70.0f) {
			starCount = 2;
		} 
		else {
			starCount = 3;
		}

		if (starCount > currentStarCount) {
			PlayerPrefs.SetInt ("Star" + currentLevelNo, starCount);
		}

		// starsArray needs at least three entries. Stars are switched on here but never switched
		// off.
		for (int i = 0; i < starCount; i++) {
			starsArray [i].SetActive (true);
		}

		return starCount;
	}

	public void objectiveOkButton()
	{
		objectiveScreen.SetActive (false);
	}

	public void megaStuntSuccessful()
	{
		int totalCoins = PlayerPrefs.GetInt ("TotalCoins", 0);
		totalCoins += coinsAfterLevelCompletion;
		PlayerPrefs.SetInt ("TotalCoins", totalCoins);
		coinsText.text = totalCoins.ToString ();
		// Invoke counts scaled time, so any change to Time.timeScale during this wait also changes
		// the delay.
		Invoke ("LevelCompleted",10f);
	}

	public void continuePlaying()
	{
		gameCompleteScreen.SetActive (false);
		Time.timeScale = 1f;
	}

	/// <summary>
	/// Sets the car upright and lifts it 3 units so it drops back onto its wheels.
	/// </summary>
	public void resetCar()
	{
		//reset rotation
		currentVehicle.transform.rotation = Quaternion.identity;

		//set position
		currentVehicle.transform.position = new Vector3(currentVehicle.transform.position.x,currentVehicle.transform.position.y + 3f,currentVehicle.transform.position.z);
	}

	public void stopCar(float delayTime)
	{
		StartCoroutine (startOrStopCar(false,delayTime));
	}
	public void startCar(float delayTime)
	{
		StartCoroutine (startOrStopCar(true,delayTime));
	}
		
	/// <summary>
	/// WaitForSeconds uses scaled time. Stopping clears velocity before making the body kinematic,
	/// so no motion remains when it is started again.
	/// </summary>
	IEnumerator startOrStopCar(bool isToStart,float delayTime)
	{
		yield return new WaitForSeconds(delayTime);

		if (isToStart) {
			Rigidbody carRB = currentVehicle.GetComponent<Rigidbody> ();
			carRB.isKinematic = false;
		} else {
			Rigidbody carRB = currentVehicle.GetComponent<Rigidbody> ();
			carRB.velocity = Vector3.zero;
			carRB.isKinematic = true;
		}
	}
}

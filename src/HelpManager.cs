/*
 * Limits the air-controls help image to the first three showings. A counter saved under
 * "firstTime" starts at 1, and each dismissal raises it. While the image is shown, time is almost
 * frozen, and hiding it restores normal speed.
 */
using UnityEngine;

public class HelpManager : MonoBehaviour {

	public GameObject AirControlsHelpImage;

	public static HelpManager Instance;

	int isFirstTime = 1;
	// Use this for initialization
	void Awake () {
		Instance = this;
	}
	
	void Start () 
	{
		isFirstTime = PlayerPrefs.GetInt ("firstTime", 1);
	}

	public bool getIsFirstTime()
	{
		// The stored value begins at 1, so values 1, 2 and 3 count as first times.
		if (isFirstTime < 4) {
			return true;
		}
		return false;
	}

	public void setIsFirstTime()
	{
		isFirstTime++;
		PlayerPrefs.SetInt ("firstTime", isFirstTime);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void showAirControlsHelpImage()
	{
		if (getIsFirstTime ()) {
			Time.timeScale = 0.0001f;
			AirControlsHelpImage.SetActive (true);
		}
	}

	public void hideAirHelpImage()
	{
		AirControlsHelpImage.SetActive (false);

		setIsFirstTime ();

		Time.timeScale = 1.0f;
	}
}

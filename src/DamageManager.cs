using UnityEngine;

/// <summary>
/// Adds up the level's damage and shows it in GameController's damage text.
/// </summary>
public class DamageManager : MonoBehaviour {
	public static DamageManager Instance;

	public static float damageScore;

	void Awake () {
		Instance = this;
	}

	public void increaseDamageScore(float damage)
	{
		damageScore += damage;
		GameController.Instance.damageText.text = damageScore.ToString ();
	}
}

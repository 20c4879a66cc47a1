/*
 * Three seconds after Start, triggers the walking animation. The other methods fire named triggers
 * on the same animator, and those trigger names must match its parameters.
 */
using UnityEngine;

public class StoryHandler : MonoBehaviour {

	public Animator RonnyAnimator;
	public Animator ClarkAnimator;

	public Transform callReceivingPosition;
	public Transform stepIntoGaragePosition;
	public Transform carEnteringPosition;

	// Use this for initialization
	void Start () {
		Invoke ("startWalking", 3.0f);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void startWalking()
	{
		RonnyAnimator.SetTrigger ("Walking");
	}

	void startPickingCall()
	{
		RonnyAnimator.SetTrigger ("Call Picking");
	}

	void angryCall()
	{
		RonnyAnimator.SetTrigger ("Angry Call");
	}
}

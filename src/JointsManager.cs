/*
 * Adds damage when a joint on this object disappears. Start records which joints exist. Each
 * physics step then checks whether a recorded joint has become null, clears its flag so it counts
 * only once, and reports that joint's score to the damage manager.
 */
using UnityEngine;

public class JointsManager : MonoBehaviour {

	public bool hasHingeJoint, hasFixedJoint;

	public HingeJoint hingeJoint;
	public FixedJoint fixedJoint;

	public float fixedJointScore = 2.5f;
	public float hingeJointScore = 5.0f;

	// Use this for initialization
	void Start () 
	{
		hingeJoint = GetComponent<HingeJoint> ();

		if (hingeJoint != null) {
			hasHingeJoint = true;
		}

		fixedJoint = GetComponent<FixedJoint> ();

		if (fixedJoint != null) {
			hasFixedJoint = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void FixedUpdate()
	{
		// The else-if reports at most one joint per step. If both vanish together, the fixed joint
		// is counted on the next step.
		if (hasHingeJoint && hingeJoint == null) {
			//reduce score
			hasHingeJoint = false;
			DamageManager.Instance.increaseDamageScore (hingeJointScore);
		} else if (hasFixedJoint && fixedJoint == null) {
			//reduce score
			hasFixedJoint = false;
			DamageManager.Instance.increaseDamageScore (fixedJointScore);
		}
	}
}

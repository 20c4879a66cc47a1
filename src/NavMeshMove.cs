/*
 * On Start, sends this object's NavMeshAgent toward goal's position once.
 */
using UnityEngine;
using UnityEngine.AI;

public class NavMeshMove : MonoBehaviour {

	public Transform goal;

	// Use this for initialization
	void Start () 
	{
		Debug.Log ("start of mav mesh move ");

		NavMeshAgent agent = GetComponent<NavMeshAgent> ();
		agent.destination = goal.position;

	}
	
}

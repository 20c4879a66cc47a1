/*
 * Pushes objects tagged as the player when they hit or enter this object, and can also push this
 * object itself. Each trigger is checked by tag and then routed to the matching showReaction
 * overload. The Collision and Collider overloads differ in how force is applied.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class HitReaction : MonoBehaviour {

    [Header("Object Info")]
    public bool ObjectShowReaction = false;

    [Header("Player Info")]
    public string PlayerTag = "Player";
    public bool PlayerShowReaction = true;
    /// <summary>
    /// Force is the direction times this factor. With the defaults, 30 × (10,10,10) gives
    /// (300,300,300).
    /// </summary>
    public int playerHitForce = 30;
    public Vector3 playerHitDirection = new Vector3(10f, 10f, 10f);

    [Space]
    public int playerHitTorque = 10;
    public Vector3 playerHitTorqueDirection = new Vector3(0f, 0f, 0f);

    public int objectHitForce = 30;
    public Vector3 objectHitDirection = new Vector3(10f, 10f, 10f);

    // Use this for initialization
    void Start () {
	
	}

    void OnCollisionEnter(Collision other)
    {
        Debug.Log("player is collided" + other.gameObject.name);

        if (other.gameObject.CompareTag(PlayerTag))      
        {
            this.showReaction(other);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        Debug.Log("player is triggered" + other.gameObject.name);


        if (other.gameObject.CompareTag(PlayerTag))
        {
            this.showReaction(other);
        }
    }
    /// <summary>
    /// On solid hits the player gets an impulse, which is an instant change scaled by its mass,
    /// plus a torque impulse. The default torque direction is zero, so it spins nothing until that
    /// field is set.
    /// </summary>
    void showReaction(Collision other)
    {
 
        if (PlayerShowReaction)
        {
            GameObject player = other.gameObject;
            Rigidbody playerRB = player.GetComponent<Rigidbody>();

            if (!playerRB)
            {
                Debug.LogError("Rigid Body Not Found In Player");
            }
            else
            {
                Debug.Log("Applying Force to player");
                playerRB.AddForce(playerHitDirection * playerHitForce,ForceMode.Impulse);
                playerRB.AddTorque(playerHitTorqueDirection * playerHitTorque, ForceMode.Impulse);
            }
            
        }
        if (ObjectShowReaction)
        {
            Debug.Log("collided object name is : " + this.gameObject.name);

            Rigidbody rb = this.gameObject.GetComponent<Rigidbody>();

            if (!rb)
            {
                Debug.LogError("Rigid Body Not Found In Object");
            }
            else {               
                // Acceleration mode ignores this body's mass, so objects of any weight respond the
                // same way.
                rb.AddForce(objectHitDirection * objectHitForce, ForceMode.Acceleration);
            }
        }

    }


    /// <summary>
    /// On trigger entry the player gets only a default-mode force, applied over one physics step,
    /// and no torque. The reaction is weaker than on solid hits for the same settings.
    /// </summary>
    void showReaction(Collider other)
    {

        if (PlayerShowReaction)
        {
            GameObject player = other.gameObject;
            Rigidbody playerRB = player.GetComponent<Rigidbody>();

            if (!playerRB)
            {
                Debug.LogError("Rigid Body Not Found In Player");
            }
            else
            {
                Debug.Log("Applying Force to player");
                playerRB.AddForce(playerHitDirection * playerHitForce);
            }

        }
        if (ObjectShowReaction)
        {
            Debug.Log("collided object name is : " + this.gameObject.name);

            Rigidbody rb = this.gameObject.GetComponent<Rigidbody>();

            if (!rb)
            {
                Debug.LogError("Rigid Body Not Found In Object");
            }
            else {
                rb.AddForce(objectHitDirection * objectHitForce, ForceMode.Acceleration);
            }
        }

    }

}

/*
 * Lets the player push a crate: while a Player-tagged collider stays in its trigger, pressing E
 * plays the move clip and applies a force of 60 along the player's facing.
 */
using UnityEngine;

public class movableCate : MonoBehaviour {


    Vector3 pushDirection;

    Rigidbody rb;

    float rTransZ;

    public AudioClip moveSound;
    AudioSource source;
    // Use this for initialization
    void Start () {
        rb = GetComponent<Rigidbody>();
        source = GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerStay(Collider collider)
    {
        if (collider.gameObject.tag == "Player")
        {
            pushDirection = collider.gameObject.GetComponent<Transform>().forward;

            if (Input.GetKeyDown(KeyCode.E))
            {
                source.PlayOneShot(moveSound);

                // Default force mode, so the 60 acts over a single physics step.
                rb.AddForce(pushDirection * 60);
            }

        }
    }
}

/*
 * Sends the object along its forward axis at Velocity units per second when it starts, destroys it
 * on its 20th Update, and on entering a Player-tagged trigger plays the hit clip there and
 * destroys it.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
    public int Velocity = 20;
    public AudioClip groundHit;
	public GameObject groundParticals;

    Rigidbody rb;
    float timeoutDestructor;
    AudioSource source;
	// Use this for initialization
	void Start () {
        rb = GetComponent<Rigidbody>();
        rb.velocity = transform.forward * Velocity;
        source = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
        timeoutDestructor++;
        if (timeoutDestructor == 20)
        {
            Destroy(gameObject);
        }
	}

	void OnTriggerEnter(Collider collider)
	{
        if (collider.gameObject.tag == "Player")
		{
            // The clip plays from a separate temporary source, so it keeps sounding after the
            // Destroy below.
            AudioSource.PlayClipAtPoint(groundHit, transform.position);
			Destroy(gameObject);
		}
	}
}

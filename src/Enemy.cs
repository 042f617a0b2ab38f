/*
 * Drives an enemy each physics step. A ray from the Detect object spots the Player and switches it
 * from wandering to chasing and shooting, and walls in front cause random turns. Movement goes
 * through the CharacterController with gravity added. Other scripts lower its public Health, and
 * it swaps itself for the Dead prefab once Health reaches zero.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {
	
	public float jumpSpeed = 8.0f;
	public float gravity = 20.0f;
	public float delay = 1000;
	GameObject player;
	public float speed = 5.0f;
    public float range = 20;
    public float wallrange = 5;

    public int Health = 100;

    public GameObject Dead;

	public GameObject Shot;

    public GameObject Detect;
	public float turnDelay;
    public float Delay;
    public Transform Spawn;

    public AudioClip Shoot;
    AudioSource source;

    /// <summary>
    /// Set when the detect ray hits the Player; this class never clears it, so chasing continues
    /// once begun.
    /// </summary>
    public bool isAttacking;
    bool isPatroling = true;
    Vector3 moveDirection = Vector3.zero;
    void Start()
    {
        player = GameObject.Find("Player");
    source = GetComponent<AudioSource>();
      
        isPatroling = true;
    }
	void FixedUpdate() 
    {
		turnDelay++;
        RaycastHit hit;
        Ray attack = new Ray(Detect.transform.position, Detect.transform.forward);
        if (Physics.Raycast(attack, out hit, range))
        {
            if (hit.collider.gameObject.tag == "Player")
            {
                isAttacking = true;
            }
        }

        if (isPatroling)
        {
            // Local speed/2 forward, turned into world space, then scaled by speed again: with
            // speed 5 that is 5/2*5 = 12.5 units per second.
            moveDirection = new Vector3(0, 0, speed / 2);
            moveDirection = transform.TransformDirection(moveDirection);
            moveDirection *= speed;

            if (Physics.Raycast(attack, out hit, wallrange))
            {
                // turnDelay limits the full random turn to one every 10 physics steps while a wall
                // is in range.
                if (turnDelay >= 10)
                {
                    transform.Rotate(new Vector3(0, Random.Range(0, 360), 0));
                    turnDelay = 0;
                }
                // Untagged surfaces within wallrange add a 90 to 270 degree turn every step, on
                // top of the throttled turn above.
                if (hit.collider.gameObject.tag == "Untagged") {
                    transform.Rotate(new Vector3(0, Random.Range(90, 270), 0));
                }
            }
        }

        CharacterController controller = GetComponent<CharacterController>();
        Delay++;
        
        // Destroy takes effect after this step, so the rest of the method still runs once.
        if (Health <= 0)
        {
            Instantiate(Dead,transform.position, transform.rotation);
            Destroy(this.gameObject);
        }


        if (isAttacking)
        {
            transform.LookAt(player.transform);
           

            isPatroling = false;
            moveDirection = new Vector3(0, 0, speed);
            moveDirection = transform.TransformDirection(moveDirection);
            moveDirection *= speed;
            // Chasing moves at speed*speed, 25 units per second with speed 5.
            if (Delay >= delay)
            {
                Instantiate(Shot, Spawn.transform.position, Spawn.transform.rotation);
                source.PlayOneShot(Shoot);
                Delay = 0;
            }
           // Delay gains one per step always and another here, so while attacking the default
           // delay of 1000 is reached after about 500 steps.
           Delay++;
        }
            // Apply gravity
            moveDirection.y -= gravity * Time.deltaTime;
        // Move the controller

            controller.Move(moveDirection * Time.deltaTime);
	}
}

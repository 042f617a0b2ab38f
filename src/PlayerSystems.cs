/*
 * Runs the player's per-frame input and state. Tab cycles between the hand and the cube placer,
 * and the left mouse button punches or fires along the camera's forward ray, subtracting
 * punchDamage from Enemy.Health or Object_Destructor_Script.health. L cycles the lens overlays,
 * Escape toggles pause, and P places a cube on the surface in front. OnGUI draws the health bar,
 * objective text and pause menu and applies pause through Time.timeScale, while trigger contacts
 * grant pickups or take health.
 */
using UnityEngine;

public class PlayerSystems : MonoBehaviour {

    public float Health = 100;

    public float pickUpRange = 5;

    public Camera playerCam;

    public GameObject Cube;

    public GameObject Spawner;
    public GameObject YellowLens;
    public GameObject RedLens;
    public GameObject BlueLens;

    public bool yellowLens;
    public bool redLens;
    public bool blueLens;

    public GameObject flashLight;

    float flashlightnum;

    float lensNum;

    public GameObject cubePlacerModel;
    public GameObject handModel;
    Animation handAnim;

    private Mouse_Look mouseLook;

    /// <summary>
    /// Number of cubes left to place with P; each placement uses one.
    /// </summary>
    float cubes = 100;

    bool cubePlacerIsEquiped;

    /// <summary>
    /// Tab adds one and then checks: 0 to 1 equips the placer, 1 to 2 wraps back to 0 and equips
    /// the hand.
    /// </summary>
    public float toolNum;

    bool handIsEquiped = true;

    public GameObject punchImpactFX;

    public float punchSpeed = 1f;

    public int punchDamage = 10;

    public float meleeRange = 4f;
    public float climbRange = 1f;

    public AudioClip pickupSound;
    public AudioClip dropSound;
    public AudioClip switchTool;

    AudioSource source;
    public AudioClip punchSwingSound;
    public AudioClip punchHitSound;
    public AudioClip Flashlight;
    public AudioClip ShootSound;

    /// <summary>
    /// Seconds since the last punch, raised at the end of Update; a punch needs it above
    /// punchSpeed, so the first one comes punchSpeed seconds after start.
    /// </summary>
    float counter;

    Vector3 positionY;

    bool paused;
    float pauseNum;

    bool useTextGUI;

    float lcflt;

    bool yellowObjectsActive;
    bool showtext;
	// Use this for initialization
	void Start () {
        positionY = new Vector3(0, transform.position.y, 0);
        YellowLens.SetActive(false);
        Cursor.visible = false;
        RedLens.SetActive(false);
        BlueLens.SetActive(false);
        yellowLens = false;
        redLens = false;
        blueLens = false;
        source = GetComponent<AudioSource>();

       handAnim = handModel.GetComponent<Animation>();
        mouseLook = GameObject.Find("PlayerCam").GetComponent<Mouse_Look>();

    }

	// Update is called once per frame
	void Update () {


        RaycastHit hit;

        Ray shootRay = new Ray(playerCam.transform.position, playerCam.transform.forward);

            if (Input.GetKeyDown(KeyCode.Tab))
            {
                toolNum += 1f;
                source.PlayOneShot(switchTool);

            if (toolNum == 0)
            {
                handIsEquiped = true;
                cubePlacerIsEquiped = false;
            }
            if (toolNum == 1)
            {
                handIsEquiped = false;
                cubePlacerIsEquiped = true;
            }
            if (toolNum == 2)
            {
                toolNum = 0;
                handIsEquiped = true;
                cubePlacerIsEquiped = false;
            }
            }


            // GetMouseButton is true while held, so holding punches again each time counter passes
            // punchSpeed; the placer below uses GetKeyDown and fires once per click.
            if (handIsEquiped == true && Input.GetMouseButton(0) && counter > punchSpeed)
            {
                handModel.SetActive(true);
                cubePlacerModel.SetActive(false);
            handAnim.CrossFade("Punch");

            Ray punchRay = new Ray(playerCam.transform.position, playerCam.transform.forward);

                // The swing clip plays only on a miss; a hit on something neither Enemy nor
                // Breakable plays no sound.
                if (Physics.Raycast(punchRay, out hit, meleeRange))
                {
                    if (hit.collider.gameObject.tag == "Enemy")
                    {
                        hit.collider.gameObject.GetComponent<Enemy>().Health -= punchDamage;
                    source.PlayOneShot(punchHitSound);
                }
                    if (hit.collider.gameObject.tag == "Breakable")
                    {
                        hit.collider.gameObject.GetComponent<Object_Destructor_Script>().health -= punchDamage;
                        // The effect is turned so its up axis matches the surface normal at the
                        // hit point.
                        Instantiate(punchImpactFX, hit.point, Quaternion.FromToRotation(Vector3.up, hit.normal));
                    source.PlayOneShot(punchHitSound);
                }
                }
                else
                {
                source.PlayOneShot(punchSwingSound);
            }

                counter = 0;

            }

            if (cubePlacerIsEquiped == true)
            {
                handModel.SetActive(false);
                cubePlacerModel.SetActive(true);
                if (Input.GetKeyDown(KeyCode.Mouse0))
                {
                    // Ten times the melee reach: 40 units with the default meleeRange of 4.
                    if (Physics.Raycast(shootRay, out hit, meleeRange*10))
                {
                    source.PlayOneShot(ShootSound);

                    if (hit.collider.gameObject.tag == "Enemy")
                    {
                        hit.collider.gameObject.GetComponent<Enemy>().Health -= punchDamage;
                        source.PlayOneShot(punchHitSound);

                    }

                }

            }
        }
        
        if (Input.GetKeyDown(KeyCode.L))
        {
            // Incremented before the checks, so presses give 1 yellow, 2 red, 3 blue, 4 all off
            // with a reset to 0.
            lensNum++;
            if (lensNum == 0)
            {
                YellowLens.SetActive(false);
                RedLens.SetActive(false);
                BlueLens.SetActive(false);
            }

            if (lensNum == 1)
            {
                YellowLens.SetActive(true);
                RedLens.SetActive(false);
                BlueLens.SetActive(false);
            }
            // Red only shows after the REDLENS pickup; without it the yellow overlay from press 1
            // stays on at 2.
            if (lensNum == 2 && redLens == true)
                {
                YellowLens.SetActive(false);
                RedLens.SetActive(true);
                BlueLens.SetActive(false);
                // Doubles the current values: from 5 and 1 this gives damage 10 and a punch every
                // 0.5 seconds.
                punchDamage *= 2;
                punchSpeed /= 2;
            }
                else
                {
                punchDamage = 5;
                punchSpeed = 1;
                }
            if (lensNum == 3)
            {
                YellowLens.SetActive(false);
                RedLens.SetActive(false);
                BlueLens.SetActive(true);

            }
            if (lensNum == 4)
            {
                YellowLens.SetActive(false);
                RedLens.SetActive(false);
                BlueLens.SetActive(false);
                lensNum = 0;
            }

          }

        counter += Time.deltaTime;
        // Build index 0 is the same scene the pause menu's Menu button loads.
        if (Health <= 0)
        {
        Application.LoadLevel(0);
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Same counting pattern as the lens: 1 pauses, 2 resets to 0 and unpauses.
            pauseNum++;
            if (pauseNum == 0)
            {
                paused = false;
            }
            if (pauseNum == 1)
            {
                paused = true;

            }
            if (pauseNum == 2)
            {
                pauseNum = 0;
                paused = false;
            }
        }

        if (Input.GetKeyDown(KeyCode.P))
        {
            // Needs a surface within pickUpRange and at least one cube left; the cube's up axis is
            // aligned with the surface normal.
            if (Physics.Raycast(shootRay, out hit, pickUpRange) && cubes > 0)
            {
                Instantiate(Cube, hit.point, Quaternion.FromToRotation(Vector3.up, hit.normal));
                cubes--;
                source.PlayOneShot(dropSound);
            }

        }

	}


    void OnGUI()
    {
        if (useTextGUI == true)
        {
            GUI.Box(new Rect(Screen.width / 2, Screen.height / 2, 200, 20), "Press E To Interact");
        }
        {
            // Bar width is Health*5 pixels: 500 at full health, 250 at 50.
            GUI.Box(new Rect(20, 20, Health * 5, 20), "");

            if (showtext)
            {
            GUI.Box(new Rect(Screen.width / 2 - 100, 20, 400, 40), "Kill The Spectres and get to the door");
          }

            if (paused == true)
            {

                // With timeScale 0, deltaTime is zero so counter stops, and physics steps stop,
                // but Update still runs, so Escape still unpauses.
                Time.timeScale = 0;
                GUI.Box(new Rect(Screen.width / 2 - 250, 10, 500, 500), "");
                Cursor.visible = true;
                if (GUI.Button(new Rect(Screen.width / 2 - 80, 40, 160, 40), "Resume"))
                {
                    paused = false;
                    pauseNum = 0;
                    // Only Resume hides the cursor again; unpausing with Escape leaves it visible.
                    Cursor.visible = false;
                }

                if (GUI.Button(new Rect(Screen.width / 2 - 80, 100, 160, 40), "Menu"))
                {
                    Application.LoadLevel(0);
                }
            }
            else
            {
                // Set on every OnGUI pass, so timeScale follows paused with no other bookkeeping.
                Time.timeScale = 1;
            }
        }
    }
    /// <summary>
    /// Each tagged trigger is handled on entry only; a FireBall costs one point of Health per
    /// entry.
    /// </summary>
    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "FlashLight")
        {
            flashLight.SetActive(true);
            source.PlayOneShot(Flashlight);
        }
        if (collider.gameObject.tag == "REDLENS")
        {
            redLens = true;
            
        }
        if (collider.gameObject.tag == "Yellowlens")
        {
            showtext = true;
        }

        if (collider.gameObject.tag == "FireBall")
        {
            Health -= 1;
        }
    }
}

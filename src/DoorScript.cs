using UnityEngine;

/// <summary>
/// Toggles the door's animation with E while the player stands inside the trigger.
/// </summary>
public class DoorScript : MonoBehaviour {
    public GameObject doorModel;
    public bool isPlayerHere;
    bool isClosed = true;
    public AudioClip OpenDoor;
    public AudioClip CloseDoor;
    AudioSource source;
    Animation doorAnim;
    bool isOpen;
    float pressCount;
    // Use this for initialization
    void Start () {
     doorAnim = doorModel.GetComponent<Animation>();
        isClosed = true;
        source = GetComponent<AudioSource>();
        isOpen = false;
    }
	
	// Update is called once per frame
	void Update () {

        if (isPlayerHere == true && Input.GetKeyDown(KeyCode.E))
        {
            // pressCount alternates 1, 2, 0: the first press opens, the second closes and resets
            // the count.
            pressCount++;
            if (pressCount == 1)
            {
                doorAnim.CrossFade("Open");
                source.PlayOneShot(OpenDoor);
            }
            if (pressCount == 2)
            {
                doorAnim.CrossFade("Close");
                pressCount = 0;
                source.PlayOneShot(CloseDoor);
            }
        }
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "Player")
        {
            isPlayerHere = true;
        }
    }
    /// <summary>
    /// Clears the flag when the Player leaves.
    /// </summary>
    void OnTriggerExit(Collider collider)
    {
        if (collider.gameObject.tag == "Player")
        {
            isPlayerHere = false;
        }
    }

    void OnGUI()
    {
        if (isPlayerHere == true)
        {
            // Prompt's top-left corner sits at the screen centre, so the box extends right and
            // down.
            GUI.Box(new Rect((Screen.width / 2), (Screen.height / 2), 200, 20), "Press E To Open Door");
        }
    }
}

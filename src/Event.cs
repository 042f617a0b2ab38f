using UnityEngine;

/// <summary>
/// Spawns gO once when the Player enters; clearing audioEvent stops repeat spawns.
/// </summary>
public class Event : MonoBehaviour {
	public bool audioEvent;
	public GameObject gO;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider collider)
	{
		if (collider.gameObject.tag == "Player")
		{
			if (audioEvent == true)
			{
				Instantiate (gO, transform.position, transform.rotation);
				audioEvent = false;
			}
		}
	}
}

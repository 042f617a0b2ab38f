using UnityEngine;

/// <summary>
/// Swaps itself for the replacement object once health reaches zero, for example after punches.
/// </summary>
public class Object_Destructor_Script : MonoBehaviour {

	public GameObject replacement;
	public float health = 10;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if (health <= 0) {
			Instantiate(replacement, transform.position, transform.rotation);
			Destroy(this.gameObject);
				}
	}
}

using UnityEngine;
/// <summary>
/// On Player entry, Level1 loads scene 2 and Level2 loads scene 0, the menu.
/// </summary>
public class TransLevel : MonoBehaviour {

	public bool Level1;
	public bool Level2;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerEnter(Collider collider)
    {
		if (collider.gameObject.tag == "Player") {
			if(Level1){
				Application.LoadLevel(2);
	}
			if (Level2){
				Application.LoadLevel(0);
}

    }
    
    	
}
	
}

/*
 * Draws the start menu with immediate-mode GUI, showing one of four panels (main, level select,
 * credits, controls list) chosen by four flags. Each button click plays the click clip and then
 * switches panel, loads a scene by build index, or quits. Panels are checked in order within one
 * OnGUI pass, so a panel switched on by an earlier panel's button is drawn in that same pass.
 */
using UnityEngine;

public class Main_Menu_Script : MonoBehaviour {

	/// <summary>
	/// Panel flags; Start makes only MainMenu true, and every panel-switching handler below sets
	/// all four so exactly one stays true.
	/// </summary>
	bool MainMenu;
	bool CreditMenu;
	bool PlayMenu;
    bool ExtrasMenu;

    public AudioClip Click;
    AudioSource source;

	// Use this for initialization
	void Start () {
        source = GetComponent<AudioSource>();
		CreditMenu = false;
		MainMenu = true;
		PlayMenu = false;
        ExtrasMenu = false;
        // The cursor is shown here; PlayerSystems hides it when a level starts.
        Cursor.visible = true;
		}
	

	void OnGUI () {

		if (MainMenu ) {
			// Panels are 500 px wide and centred by subtracting half the width from the screen
			// centre; buttons are 160 px wide and offset by 80.
			GUI.Box(new Rect(Screen.width/2 - 250, 10, 500, 500), "");

			if (GUI.Button(new Rect (Screen.width/2 -  80, 40, 160, 40), "Play"))
			{
				CreditMenu = false;
		MainMenu = false;
		PlayMenu = true;
                ExtrasMenu = false;
                source.PlayOneShot(Click);

            }
			if (GUI.Button(new Rect (Screen.width/2 - 80, 100, 160, 40), "Credits"))
			{
				CreditMenu = true;
                source.PlayOneShot(Click);

                MainMenu = false;
                PlayMenu = false;
                ExtrasMenu = false;
			}
            if (GUI.Button(new Rect(Screen.width / 2 - 80, 160,160, 40), "Extras")) 
            {
                ExtrasMenu = true;
                CreditMenu = false;
                MainMenu = false;
                PlayMenu = false;
                source.PlayOneShot(Click);
            }
            if (GUI.Button(new Rect(Screen.width / 2 - 80, 220, 160, 40), "Quit")) 
            {
                source.PlayOneShot(Click);
                // Application.Quit has no effect inside the editor, only in a built player.
                Application.Quit ();
            }
		}

		if (PlayMenu) 
		{
            // These assignments repeat every OnGUI pass while the level list is shown, leaving the
            // flags unchanged.
            CreditMenu = false;
            MainMenu = false;
            PlayMenu = true;
            ExtrasMenu = false;
            GUI.Box(new Rect(Screen.width/2 - 250, 10, 500, 500), "");
				if(GUI.Button(new Rect(	Screen.width/2 - 80, 40, 160,40), "Level 1"))
			{
                source.PlayOneShot(Click);
                // Build indices 1 and 2 must match the scene order in the build settings.
                Application.LoadLevel(1);
            }
				if(GUI.Button(new Rect(	Screen.width/2 - 80, 100, 160,40), "Level 2"))
			{
                source.PlayOneShot(Click);
                Application.LoadLevel(2);
            }
						// Unlike the other controls, the Back button uses a fixed position, not
						// one centred on Screen.width.
						if (GUI.Button(new Rect (480, 470, 80, 20), "Back"))
			{
                source.PlayOneShot(Click);
                CreditMenu = false;
				MainMenu = true;
				PlayMenu = false;
                ExtrasMenu = false;
            }

		}
		if (CreditMenu) 
		{

			// Credit lines are stacked 50 px apart inside the 500 px panel.
			GUI.Box(new Rect(Screen.width/2 - 250, 10, 500, 500), "Credits");
            GUI.Box(new Rect(Screen.width / 2 - 200, 50, 400, 30), "ArtWork By: Jordan Hale");

            GUI.Box(new Rect (Screen.width/2 -200, 100, 400, 30), "3D Modeling By: Robin Marsh, and Casey Lind");
            
			GUI.Box(new Rect(Screen.width / 2 - 200, 150, 400, 30), "Music By: Morgan Reyes");

            GUI.Box(new Rect(Screen.width / 2 - 200, 200, 400, 30), "Programing By: Alex Carver");
            GUI.Box(new Rect(Screen.width / 2 - 200, 250, 400, 30), "Marketing By: Drew Foster");
            GUI.Box(new Rect(Screen.width / 2 - 200, 300, 400, 30), "Level 1 Design By: Sam Whitley");
            GUI.Box(new Rect(Screen.width / 2 - 200, 350, 400, 30), "Level 2 Design By: Alex Carver");
            GUI.Box(new Rect(Screen.width / 2 - 200, 400, 400, 30), "Project Overseer By: Sam Whitley");
            if (GUI.Button(new Rect (480, 470, 80, 20), "Back"))
			{
				source.PlayOneShot(Click);
				CreditMenu = false;
				MainMenu = true;
				PlayMenu = false;
                ExtrasMenu = false;
            }
		}
        if (ExtrasMenu) 
        {
            GUI.Box(new Rect(Screen.width / 2 - 250, 10, 500, 500), "Extras");
            // E, Tab, P and the left mouse button listed here are the keys read by the door,
            // player and crate scripts.
            GUI.Box(new Rect(Screen.width / 2 - 200, 50, 400, 30), "Press W,A,S,D for movement");

            GUI.Box(new Rect(Screen.width / 2 - 200, 100, 400, 30), "Use Mouse to look");

            GUI.Box(new Rect(Screen.width / 2 - 200, 150, 400, 30), "Press E to open doors");

            GUI.Box(new Rect(Screen.width / 2 - 200, 200, 400, 30), "Press tab to switch weapons");

            GUI.Box(new Rect(Screen.width / 2 - 200, 250, 400, 30), "Press P when close to a wall to place Block");

            GUI.Box(new Rect(Screen.width / 2 - 200, 300, 400, 30), "Press Mouse button 0 to attack");

            GUI.Box(new Rect(Screen.width / 2 - 200, 350, 400, 30), "Press space bar to Jump");
            GUI.Box(new Rect(Screen.width / 2 - 200, 450, 400, 30), "Disclaimer : The game had a lot more planed");

            if (GUI.Button(new Rect(480, 470, 80, 20), "Back")) 
            {
                source.PlayOneShot(Click);
                CreditMenu = false;
                MainMenu = true;
                PlayMenu = false;
                ExtrasMenu = false;
            }

        }
        }
}

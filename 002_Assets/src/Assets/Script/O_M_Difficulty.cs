/*
 * Drives the adventure difficulty menu, where the player picks relax (1) or action (2) in
 * Player.adventureDifficulty. Each frame it highlights the buttons, handles the clicked object by
 * its name, spins the menu diamonds and resizes two marker objects so only the chosen mode's
 * marker is visible. Start must run first: it fills the button references and finds the static
 * markers that HS_Markers scales.
 */
using UnityEngine;

public class O_M_Difficulty: MonoBehaviour {
	public const string bCloseName = "bClose";
	public const string bActionName = "bAction";
	public const string bRelaxName = "bRelax";
	public GameObject bClose;
	public GameObject bRelax, bAction;
	public static GameObject diamAction, diamRelax;
	string clickedName;
	string menuChildName = "M_Difficulty/";
	
	void Update () {
		UMenu.ButtonLight(bClose, 1);
		UMenu.ButtonLight(bRelax, 0);
		UMenu.ButtonLight(bAction, 0);
		if (O_Cursor.globalClickedObject)
			O_Clicked(O_Cursor.globalClickedObject.name);
		
		Utilites.RotateAnimDiam(gameObject, 1);

		HS_Markers();
	}
	
	public static void HS_Markers() {								//High score markers
		float relaxScale = 1.0f, actionScale = 1.0f;
		// Any value other than 1 or 2 keeps both scales at 1, so both markers show; scale 0 hides
		// a marker.
		switch (Player.adventureDifficulty) {
			case 1: relaxScale = 1.0f; actionScale = 0.0f; break;
			case 2: relaxScale = 0.0f; actionScale = 1.0f; break;
		}
		diamRelax.transform.localScale	= new Vector3(relaxScale, relaxScale, relaxScale);
		diamAction.transform.localScale	= new Vector3(actionScale, actionScale, actionScale);
	}
	
	void O_Clicked(string name) {	
		switch (name){
			case bCloseName:
				O_M_Adventure.U_M_Adventure();
				// The adventure menu is refreshed before the slide so it is up to date when it
				// comes into view.
				UMenu.MenuOb(O_Menu.M_Difficulty, O_Menu.M_Adventure, "Left", 12);
				O_Cursor.globalClickedObject = null;
				break;
			case bRelaxName:
				Player.adventureDifficulty = 1;
				O_Cursor.globalClickedObject = null;
				break;	
			case bActionName:
				Player.adventureDifficulty = 2;
				O_Cursor.globalClickedObject = null;
				break;	
		}
	}
	
	public static void U_M_Difficulty() {			
		HS_Markers();
	}
	
	void AllText() {	//button
		Utilites.SetText(bCloseName, gameObject, "buttonDone");	
		Utilites.SetText(bActionName, gameObject, "textAction");		
		Utilites.SetText(bRelaxName, gameObject, "textRelax");
		Utilites.SetText("textAction", gameObject, "describeAction");
		Utilites.SetText("textRelax", gameObject, "describeRelax");				
		Utilites.SetText("textDifficulty", gameObject, "textDifficulty");
	}

	void Start() {
		transform.localPosition = new Vector3(0, 0, 0);

		AllText();
		
		bClose 		= UMenu.SetButton(gameObject, string.Empty,	bCloseName);
		bRelax 		= UMenu.SetButton(gameObject, menuChildName, bRelaxName);	
		bAction 	= UMenu.SetButton(gameObject, menuChildName, bActionName);

		// These fields are static, so the most recent Start sets them, and HS_Markers fails until
		// one has run.
		diamAction 	= gameObject.transform.Find(menuChildName	+ "diamAction").gameObject;
		diamRelax	= gameObject.transform.Find(menuChildName	+ "diamRelax").gameObject;			
	}
}

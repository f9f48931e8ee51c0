/*
 * Drives the credits menu. Start puts the menu at its parent's origin, creates the close button,
 * finds the two diamond children under M_Credits and fills every label. Update then runs each
 * frame: it lights the close button, handles whichever object the cursor last clicked, and
 * animates and spins the two diamonds in opposite directions.
 */
using UnityEngine;

public class O_M_Credits: MonoBehaviour {
	public const string bCloseName = "bClose";
	public GameObject bClose;
	public GameObject diamL, diamR;
	string clickedName;
	string menuChildName = "M_Credits/";
	
	void Update () {
		UMenu.ButtonLight(bClose, 1);
		// The click arrives through the shared static O_Cursor.globalClickedObject, so it is seen
		// again on every frame until a handler clears it.
		if (O_Cursor.globalClickedObject)
			O_Clicked(O_Cursor.globalClickedObject.name);
		
		Utilites.SetTextureCadrSM(diamL, mat.timeDiamCadr);							//Diam animation
		diamL.transform.Rotate(0,0,+20 * Time.deltaTime);							//Diam animation
		Utilites.SetTextureCadrSM(diamR, mat.timeDiamCadr);							//Diam animation
		diamR.transform.Rotate(0,0,-20 * Time.deltaTime);							//Diam animation
	}
	
	void O_Clicked(string name) {
		switch (name){
			case bCloseName:
				UMenu.MenuOb(O_Menu.M_Credits, O_Menu.M_Options, "Down", 5);
				// Clearing the shared click stops the credits-to-options transition from being
				// started again on the next frame.
				O_Cursor.globalClickedObject = null;
				break;	
		}
	}
	
	void AllText() {	//button
		Utilites.SetText(bCloseName, gameObject, "buttonClose");
		// The bound is inclusive, so seventeen labels are filled: text0 to text16 with keys
		// textCredits0 to textCredits16.
		for(int i = 0; i <= 16; i++) {
			Utilites.SetText("text" + i, gameObject, "textCredits" + i);		
		}
		Utilites.SetText("textCopyright", gameObject, "textCopyright");		
	}
	
	void Start() {
		transform.localPosition = new Vector3(0, 0, 0);
		
		
		bClose 		= UMenu.SetButton(gameObject, string.Empty,		bCloseName);	
		diamL 		= gameObject.transform.Find(menuChildName	+	"diamL").gameObject;
		diamR 		= gameObject.transform.Find(menuChildName	+	"diamR").gameObject;
			
		AllText();
	}
}

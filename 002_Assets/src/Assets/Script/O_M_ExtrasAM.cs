/*
 * Runs a smaller version of the extras menu that has no achievements or leaderboard buttons. Start
 * fills five labels and creates five buttons. Each frame, Update lights those buttons, sends the
 * name of the cursor's last clicked object to O_Clicked, and sets five shared materials to opaque
 * white. The close case returns from M_ExtrasAM to M_Menu. The other cases call the static helpers
 * in O_M_Extras, so a change to those helpers affects both menus.
 */
using UnityEngine;

public class O_M_ExtrasAM: MonoBehaviour {
	public const string bCloseName = "bClose";
	public const string bTellaFriendName = "bTellaFriend";
	public const string bPrivacyPolicyName = "bPrivacyPolicy";
	public const string bTermsOfUseName = "bTermsOfUse";
	public const string bForumName = "bForum";

	public const string bAchievementsResetName = "bAchievementsReset";

	public GameObject bClose, bTermsOfUse, bPrivacyPolicy, bForum, bTellaFriend;
	public static GameObject bAchievementsReset;

	string clickedName;
	string menuChildName = "M_Extras/";
	
	void Update () {								
		UMenu.ButtonLight(bClose, 1);
		UMenu.ButtonLight(bTellaFriend, 1);
		UMenu.ButtonLight(bTermsOfUse, 1);
		UMenu.ButtonLight(bPrivacyPolicy, 1);
		UMenu.ButtonLight(bForum, 1);	
		if (O_Cursor.globalClickedObject)
			O_Clicked(O_Cursor.globalClickedObject.name);	

		if (O_Menu.cheats)	O_Cheats();						//Cheats


		mat.Princ1.color = new Color(1f,1f,1f,1f);								//GC
		mat.Princ2.color = new Color(1f,1f,1f,1f);								//GC
		mat.Princ3.color = new Color(1f,1f,1f,1f);								//GC
		mat.Princ4.color = new Color(1f,1f,1f,1f);								//GC
		mat.Princ5.color = new Color(1f,1f,1f,1f);								//GC
	}
	
	void O_Clicked(string name) {
		// Every matched case clears the shared O_Cursor.globalClickedObject. An unmatched name
		// stays set and is handled again on the next frame.
		switch (name){
			case bCloseName:
				O_M_Adventure.U_M_Adventure();
				O_M_Menu.U_M_Menu();
				// Unlike O_M_Extras, this passes O_Menu.M_ExtrasAM as the menu being left. The
				// same adventure and main-menu U_ methods are called first.
				UMenu.MenuOb(O_Menu.M_ExtrasAM, O_Menu.M_Menu, "Left", 1);
				O_Cursor.globalClickedObject = null;
				break;	
		
			case bTellaFriendName:
				O_M_Extras.ButtonTellaFriend();
				O_Cursor.globalClickedObject = null;
				break;							
				
			case bTermsOfUseName:
				O_M_Extras.ButtonTerms();
				O_Cursor.globalClickedObject = null;
				break;
				
			case bPrivacyPolicyName:
				O_M_Extras.ButtonPrivacy();
				O_Cursor.globalClickedObject = null;
				break;
				
			case bForumName:
				O_M_Extras.ButtonSupport();
				O_Cursor.globalClickedObject = null;
				break;		
		}
	}

	void O_Cheats() {
	}
	
	public static void U_M_ExtrasAM() {
	}

	void AllText() {	//button
		Utilites.SetText(bCloseName, gameObject, "buttonOk");
		Utilites.SetText(bTellaFriendName, gameObject, "buttonTellaFriend");
		Utilites.SetText(bForumName, gameObject, 			 "buttonSupport");
		Utilites.SetText(bPrivacyPolicyName, gameObject, "buttonPrivacyPolicy");
		Utilites.SetText(bTermsOfUseName, gameObject, "buttonTermsOfUse");
	}

	void Start() {
		transform.localPosition = new Vector3(0, 0, 0);
		
		// The labels are looked up by child name on gameObject, so this call does not depend on
		// the button fields created below.
		AllText();
		
		bClose 		= UMenu.SetButton(gameObject, string.Empty, bCloseName);
		bTellaFriend = UMenu.SetButton(gameObject, string.Empty, bTellaFriendName);
		bTermsOfUse			= UMenu.SetButton(gameObject, string.Empty, 	bTermsOfUseName);
		bPrivacyPolicy		= UMenu.SetButton(gameObject, string.Empty, 	bPrivacyPolicyName);
		bForum				= UMenu.SetButton(gameObject, string.Empty, 	bForumName);
	}
}

/*
 * Runs the extras menu. Start fills the localized labels, then creates seven regular buttons and
 * one cheat-only reset button. The reset button is kept in a static field, so U_M_Extras can reach
 * it without an instance. Each frame, Update lights the buttons and sends the name of the cursor's
 * last clicked object to O_Clicked. It lights the reset button only while O_Menu.cheats is set,
 * and sets five shared materials to opaque white. Most click cases forward to CallNativeCode, and
 * O_M_ExtrasAM reuses the static Button helpers.
 */
using UnityEngine;

public class O_M_Extras: MonoBehaviour {
	public const string bCloseName = "bClose";
	public const string bTellaFriendName = "bTellaFriend";
		
	public const string bAchievementsName = "bAchievements";
	public const string bLeaderBoardName = "bLeaderBoard";
	
	
	public const string bPrivacyPolicyName = "bPrivacyPolicy";
	public const string bTermsOfUseName = "bTermsOfUse";
	public const string bForumName = "bForum";

	public const string bAchievementsResetName = "bAchievementsReset";

	public GameObject bClose, bAchievements, bLeaderBoard, bTermsOfUse, bPrivacyPolicy, bForum, bTellaFriend;
	/// <summary>
	/// This field is static so the static U_M_Extras can pass it to Utilites.HS_CheatsButton. Every
	/// instance of this class writes the same field in Start.
	/// </summary>
	public static GameObject bAchievementsReset;

	string clickedName;
	string menuChildName = "M_Extras/";
	
	void Update () {								
		UMenu.ButtonLight(bClose, 1);
		UMenu.ButtonLight(bTellaFriend, 1);
		UMenu.ButtonLight(bAchievements, 1);
		UMenu.ButtonLight(bLeaderBoard, 1);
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
		// Each matched case clears O_Cursor.globalClickedObject. A name that matches no case
		// leaves it set, so the same name reaches this switch again on the next frame.
		switch (name){
			case bCloseName:
				// The adventure and main-menu U_ methods run before the transition, so both are
				// called before M_Menu is brought in.
				O_M_Adventure.U_M_Adventure();
				O_M_Menu.U_M_Menu();
				UMenu.MenuOb(O_Menu.M_Extras, O_Menu.M_Menu, "Left", 1);
				O_Cursor.globalClickedObject = null;
				break;	
		
			case bTellaFriendName:
				ButtonTellaFriend();
				O_Cursor.globalClickedObject = null;
				break;
				
			case bAchievementsName:
				// Both the achievements and leaderboard cases check the ninth trophy flag (index
				// 8). Only the value 1 opens the native view; 0 or any other value shows the
				// native warning instead.
				if (Player.trophyFounded[8] == 1)
					CallNativeCode.GC_ShowAchievements();
				else
					CallNativeCode.GC_ShowWarning();
				O_Cursor.globalClickedObject = null;
				break;
				
			case bLeaderBoardName:
				if (Player.trophyFounded[8] == 1)
					CallNativeCode.GC_ShowLeaderboard(O_Gameplay.gameMode);
				else
					CallNativeCode.GC_ShowWarning();
				O_Cursor.globalClickedObject = null;
				break;
				
			case bTermsOfUseName:
				ButtonTerms();
				O_Cursor.globalClickedObject = null;
				break;
				
			case bPrivacyPolicyName:
				ButtonPrivacy();
				O_Cursor.globalClickedObject = null;
				break;
				
			case bForumName:
				ButtonSupport();
				O_Cursor.globalClickedObject = null;
				break;

			// This case is reached only when the cheat reset button has been clicked. That button
			// is lit only while O_Menu.cheats is set.
			case bAchievementsResetName:		//cheats
				CallNativeCode.GC_ResetAchievements();
				O_Cursor.globalClickedObject = null;
				break;
		}
	}
	
	/// <summary>
	/// These static helpers take no instance state, which lets O_M_ExtrasAM call them for its own
	/// buttons.
	/// </summary>
	public static void ButtonTellaFriend() {
		Debug.Log("Unity: CallJavaCode.getValueJava(): ");
		CallNativeCode.bTellaFriend();
	}
	
	public static void ButtonSupport() {
		CallNativeCode.OpenURL("Support");
	}
	
	public static void ButtonPrivacy() {
		CallNativeCode.OpenURL("Privacy");
	}
	
	public static void ButtonTerms() {
		CallNativeCode.OpenURL("Terms");
	}
	
	void O_Cheats() {
		UMenu.ButtonLight(bAchievementsReset, 10);
	}
	
	public static void U_M_Extras() {
		Utilites.HS_CheatsButton(bAchievementsReset);
	}

	void AllText() {	//button
		Utilites.SetText(bCloseName, gameObject, "buttonOk");
		Utilites.SetText(bAchievementsName, gameObject, "buttonExtAchiev");
		Utilites.SetText(bLeaderBoardName, gameObject, "buttonLeaderBoard");
		Utilites.SetText(bTellaFriendName, gameObject, "buttonTellaFriend");
		Utilites.SetText(bForumName, gameObject, 			 "buttonSupport");
		Utilites.SetText(bPrivacyPolicyName, gameObject, "buttonPrivacyPolicy");
		Utilites.SetText(bTermsOfUseName, gameObject, "buttonTermsOfUse");
	}

	void Start() {
		transform.localPosition = new Vector3(0, 0, 0);
			
		// AllText finds labels by child name on gameObject, not through the button fields, so it
		// can run before the buttons are assigned.
		AllText();
		
		bClose 		= UMenu.SetButton(gameObject, string.Empty, bCloseName);
		bTellaFriend = UMenu.SetButton(gameObject, string.Empty, bTellaFriendName);
		bAchievements		= UMenu.SetButton(gameObject, string.Empty, 	bAchievementsName);
		bLeaderBoard		= UMenu.SetButton(gameObject, string.Empty, 	bLeaderBoardName);
		// The leaderboard button is still created, lit and handled in O_Clicked, but its renderer
		// is switched off here.
		bLeaderBoard.renderer.enabled = false;
		bTermsOfUse			= UMenu.SetButton(gameObject, string.Empty, 	bTermsOfUseName);
		bPrivacyPolicy		= UMenu.SetButton(gameObject, string.Empty, 	bPrivacyPolicyName);
		bForum				= UMenu.SetButton(gameObject, string.Empty, 	bForumName);
	
		bAchievementsReset	= UMenu.SetCheatsButton(gameObject, string.Empty, bAchievementsResetName);	//cheats
	}
}

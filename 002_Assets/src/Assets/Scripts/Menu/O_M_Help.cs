/*
 * Runs the two-page help menu: each frame it fades the selected page in and the other out, and it
 * handles the close and page-arrow clicks and the Escape/F1 keys. It also animates the bonus icons
 * and the two spinning diamonds. Start must run first: it loads the shared materials, finds the
 * buttons and pages, fills the page texts and spawns the bonus icons under page 2. Most of the
 * state is static, so U_M_Help and the Alphing methods can reset the page fades from outside while
 * Update keeps moving them each frame.
 */
using UnityEngine;

public class O_M_Help : MonoBehaviour {
	public const string bCloseName = "bClose";
	public const string bLeftName = "bLeft";
	public const string bRightName = "bRight";
	private string menuChildName = "M_Help/";
	GameObject sparkle;
	/// <summary>
	/// Selected page, kept at 1 or 2 by Set_mHelpLevel; ShowHidePages picks its fade target from
	/// it.
	/// </summary>
	public int mHelpLevel = 0;
	public static GameObject mainMenu, bClose, bLeft, bRight, page0, page1, page2, diamL, diamR;
	public BoxCollider bCloseBC, bLeftBC, bRightBC;
	public string clickedName;
	/// <summary>
	/// Current alpha of each page and its target (the d fields); ShowHidePages moves each current
	/// value toward its target every frame.
	/// </summary>
	public static float alphaPage0, alphaPage0d, alphaPage1, alphaPage1d, alphaPage2, alphaPage2d;
	public static Material blocksHelp, texHelpPage0, texHelpPage1, texHelpPage2, fontHelpPage0, fontHelpPage1, fontHelpPage2;
	public static bool closed, change;
	float cadrTime = 0f;
	/// <summary>
	/// cadr cycles 0..31 and drives the "bon" icon frames; cadr1 swings between 0 and 7 in the
	/// direction cadrDirection and drives the "bop" icon frames.
	/// </summary>
	public int cadr = 0, cadr1 = 0, cadrDirection = 0, cadrOffset = 0;
	
	void Update(){
		ShowHidePages();
		
		UMenu.ButtonLight(bClose, 1);
		UMenu.ButtonLight(bLeft, 0);
		UMenu.ButtonLight(bRight, 0);
		// Reset every frame so that one key press closes the menu only once.
		closed = false;
		switch(O_Menu.menuLevel){
		case 95:
			// At menu level 95, F1 closes the menu as well as Escape.
			if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.F1)) closed = true;
			break;
		default:
			if(Input.GetKeyDown(KeyCode.Escape)) closed = true;
			break;
		}
		// A close key takes priority over any click; with no click the name is empty and O_Clicked
		// matches no case.
		if(closed) clickedName = bCloseName; else if(O_Cursor.globalClickedObject) clickedName = O_Cursor.globalClickedObject.name; else clickedName = string.Empty;
		O_Clicked(clickedName);
		RotateBonus(page2, 1f);
		Utilites.SetTextureCadrSM(diamL, mat.timeDiamCadr);
		diamL.transform.Rotate(0, 0, 20*Time.deltaTime);
		Utilites.SetTextureCadrSM(diamR, mat.timeDiamCadr);
		diamR.transform.Rotate(0, 0, -20*Time.deltaTime);	
	}
	void O_Clicked(string name){
		switch(name){
		case bCloseName:
			switch(O_Menu.menuLevel){
			case 95:
				// At level 95 the help menu leaves upward to level 100 with no menu to return to;
				// in other cases it drops back down to the main menu at level 1.
				UMenu.MenuOb(O_Menu.M_Help, null, "Up", 100);
				break;
			default:
				UMenu.MenuOb(O_Menu.M_Help, O_Menu.M_Menu, "Down", 1);
				break;
			}
			// Cleared after handling; Update reads this field every frame, so otherwise the same
			// click would fire again.
			O_Cursor.globalClickedObject = null;
			break;
		case bRightName:
			Set_mHelpLevel(1);
			O_Cursor.globalClickedObject = null;
			break;
		case bLeftName:
			Set_mHelpLevel(-1);
			O_Cursor.globalClickedObject = null;
			break;
		}
	}
	/// <summary>
	/// Wraps the page index within 1..2: moving right from 2 gives 3, which becomes 1; moving left
	/// from 1 gives 0, which becomes 2.
	/// </summary>
	void Set_mHelpLevel(int i){
		mHelpLevel+=i;
		if(mHelpLevel<1) mHelpLevel = 2;
		if(mHelpLevel>2) mHelpLevel = 1;
	}
	
	void ShowHidePages(){
		// The visible target 1.01 and the hidden target -0.01 sit just outside the open range
		// tested below, so a page's material is updated only while its alpha stays strictly
		// between them.
		float alphaPage = 1.01f, alphaPageSpeed = 2.6f;
		alphaPage0d = -0.01f;
		alphaPage1d = -0.01f;
		alphaPage2d = -0.01f;		
		switch(mHelpLevel){
		case 1:
			alphaPage1d = alphaPage;
			break;
		case 2:
			alphaPage2d = alphaPage;
			break;
		}
		alphaPage1 = Utilites.CurveValue3(alphaPage1, alphaPage1d, alphaPageSpeed);
		alphaPage2 = Utilites.CurveValue3(alphaPage2, alphaPage2d, alphaPageSpeed);
		
		change = false;
		if(alphaPage1>-0.01f && alphaPage1<1.01f) {AlphingPage1(alphaPage1); change = true;}
		if(alphaPage2>-0.01f && alphaPage2<1.01f) {AlphingPage2(alphaPage2); change = true;}
		
		if(change){
			// Below 0.1 alpha a page is deactivated, so its children stop rendering, rather than
			// being drawn almost invisible.
			if(alphaPage1<0.1f) page1.SetActiveRecursively(false); else page1.SetActiveRecursively(true);
			if(alphaPage2<0.1f) page2.SetActiveRecursively(false); else page2.SetActiveRecursively(true);
		}
	}
		
	void RotateBonus(GameObject page, float rot){
		GameObject unit;
		string s;
		// Icons scale with page 2's fade: at alpha 1 they are 0.52 units, and at alpha 0 they
		// shrink to nothing.
		float bonusScale = 0.52f*alphaPage2;
		
		foreach(Transform child in page.transform){
			unit = child.gameObject;
			s = unit.name;
			// cadrTime is updated as soon as the step fires, so the frame counters advance at most
			// once per 0.04 s however many children the page has.
			if(Time.time - cadrTime > 0.04f){
				cadrTime = Time.time;
				cadr++;
				if(cadr>31)cadr = 0;
				
				// The ping-pong step: with cadrDirection 1, cadr1 rises to 7 and the direction
				// flips to -1; it then falls to 0 and flips back.
				cadr1+=cadrDirection;
				switch(cadrDirection){
				case 1:
					if(cadr1==7) cadrDirection = -1;
					break;
				case -1:
					if(cadr1==0) cadrDirection = 1;
					break;
				}
			}
			switch(s){
			// Each "bon" icon uses its own block of 32 frames: bon1 shows frames 33..64, bon2
			// frames 65..96, and so on.
			case "bon1": cadrOffset = 32; Utilites.SetTextureCadr(unit, cadr + 1 + cadrOffset, true); break;
			case "bon2": cadrOffset = 64; Utilites.SetTextureCadr(unit, cadr + 1 + cadrOffset, true); break;
			case "bon3": cadrOffset = 96; Utilites.SetTextureCadr(unit, cadr + 1 + cadrOffset, true); break;
			case "bon5": cadrOffset = 128; Utilites.SetTextureCadr(unit, cadr + 1 + cadrOffset, true); break;
			case "bon6": cadrOffset = 160; Utilites.SetTextureCadr(unit, cadr + 1 + cadrOffset, true); break;
			case "bon7": cadrOffset = 192; Utilites.SetTextureCadr(unit, cadr + 1 + cadrOffset, true); break;
			case "bon8": cadrOffset = 224; Utilites.SetTextureCadr(unit, cadr + 1 + cadrOffset, true); break;
			// The "bop" icons use blocks of 8 frames: bop1 shows frames 1..8 and bop2 frames
			// 9..16.
			case "bop1": Utilites.SetTextureCadr(unit, cadr1 + 1, true); break;
			case "bop2": Utilites.SetTextureCadr(unit, cadr1 + 8 + 1, true); break;
			case "bop3": Utilites.SetTextureCadr(unit, cadr1 + 16 + 1, true); break;
			case "bop4": Utilites.SetTextureCadr(unit, cadr1 + 24 + 1, true); break;
			}
			// Scaling is applied to every child whose name starts with "bon" or "bop".
			s = unit.name.Substring(0, 3);
			switch(s){
			case "bon":
			case "bop":
				unit.transform.localScale = new Vector3(bonusScale, bonusScale, bonusScale);
				break;
			}
		}
	}

	public static void U_M_Help(){
		// Outside a fade, each page is snapped to its end state: a negative alpha hides the page
		// at 0, otherwise it is shown at full alpha unless O_Menu.findMenuObClonesVar is set.
		if(alphaPage1<0f) {AlphingPage1(0f); page1.SetActiveRecursively(false);}
		else if(!O_Menu.findMenuObClonesVar) {AlphingPage1(1f); page1.SetActiveRecursively(true);}
		if(alphaPage2<0f) {AlphingPage2(0f); page2.SetActiveRecursively(false);}
		else if(!O_Menu.findMenuObClonesVar) {AlphingPage2(1f); page2.SetActiveRecursively(true);}
	}
	
	/// <summary>
	/// Both the text material and the picture material are tinted, so text and images fade
	/// together.
	/// </summary>
	public static void AlphingPage1(float alpha){
		fontHelpPage1.color = new Color(1f, 1f, 1f, alpha);
		texHelpPage1.color = new Color(1f, 1f, 1f, alpha);
	}
	public static void AlphingPage2(float alpha){
		fontHelpPage2.color = new Color(1f, 1f, 1f, alpha);
		texHelpPage2.color = new Color(1f, 1f, 1f, alpha);
	}
	void AllTextPage1(){
		for(int i=0; i<=9; i++) Utilites.SetText("text" + i, page1, "textHelp" + i, fontHelpPage1);
		// Runs after the loop so that the platform-specific key replaces the text1 value set
		// there; Android gets the tap wording.
		switch(Application.platform){
		case RuntimePlatform.Android:
			Utilites.SetText("text1", page1, "textHelp1tap", fontHelpPage1); break;
		default:
			Utilites.SetText("text1", page1, "textHelp1", fontHelpPage1); break;
		}
	}
	void AllTextPage2(){
		for(int i=0; i<=14; i++) Utilites.SetText("text" + i, page2, "textHelpSpells" + i, fontHelpPage2);
	}
	void AllText(){
		Utilites.SetText(bCloseName, gameObject, "buttonClose", null);
	}
		
	void Start() {
		transform.localPosition = new Vector3(0f, 0f, 0f);
		// Page 1 starts at alpha 0.8 and is selected, so it finishes fading in during the first
		// frames.
		mHelpLevel = 1;
		alphaPage1d = 0.8f;
		alphaPage1 = 0.8f;
		alphaPage0d = 0f;
		alphaPage0 = 0f;
		alphaPage2d = 0f;
		alphaPage2 = 0f;
		cadrDirection = 1;
		
		// The materials must be loaded before the AllText calls and the Alphing calls below, which
		// use them.
		fontHelpPage1 = Resources.Load("Menu/Texture/fontHelpPage1", typeof(Material)) as Material;
		fontHelpPage2 = Resources.Load("Menu/Texture/fontHelpPage2", typeof(Material)) as Material;
		texHelpPage1 = Resources.Load("Menu/Texture/texHelpPage1", typeof(Material)) as Material;
		texHelpPage2 = Resources.Load("Menu/Texture/texHelpPage2", typeof(Material)) as Material;
		blocksHelp = Resources.Load("Menu/Texture/BlocksHelp", typeof(Material)) as Material;
		
		bClose = UMenu.SetButton(gameObject, string.Empty, bCloseName);
		bLeft = UMenu.SetButton(gameObject, menuChildName, bLeftName);
		bRight = UMenu.SetButton(gameObject, menuChildName, bRightName);
		
		diamL = gameObject.transform.Find(menuChildName + "diamL").gameObject;
		diamR = gameObject.transform.Find(menuChildName + "diamR").gameObject;
		// The diamonds and arrows sit under "M_Help/"; clearing the prefix makes the page lookups
		// below search directly under this object.
		menuChildName = string.Empty;

		page1 = gameObject.transform.Find(menuChildName + "page1").gameObject;
		page2 = gameObject.transform.Find(menuChildName + "page2").gameObject;
		
		AllTextPage1();
		AllTextPage2();
		AllText();
		
		// Tips 1..8 create icons named "bon"+tip, and tips 9..12 create "bop1".."bop4";
		// RotateBonus finds them by these names.
		C_HelpObjectBonus(1, page2);
		C_HelpObjectBonus(2, page2);
		C_HelpObjectBonus(3, page2);
		C_HelpObjectBonus(5, page2);
		C_HelpObjectBonus(6, page2);
		C_HelpObjectBonus(7, page2);
		C_HelpObjectBonus(8, page2);
		
		C_HelpObjectBonus(9, page2);
		C_HelpObjectBonus(10, page2);
		C_HelpObjectBonus(11, page2);
		C_HelpObjectBonus(12, page2);
		
		AlphingPage1(1f);
		AlphingPage2(0f);
	}
	
	/// <summary>
	/// tip must be one of 1..12: only these cases assign unit, which is used after the switch.
	/// </summary>
	void C_HelpObjectBonus(int tip, GameObject parent){
		float size = 0;
		GameObject unit = null;
		string name = "bon";

		switch(tip){
		case 1:
			unit = O_Level.C_FieldObject(0, 0, 3, 101);
			unit.transform.localPosition = new Vector3(-2.87f, 1.32f, 0f);
			name = "bon" + tip;
			break;
		case 2:
			unit = O_Level.C_FieldObject(0, 0, 3, 102);
			unit.transform.localPosition = new Vector3(-3.717f, -0.076f, 0f);
			name = "bon" + tip;
			break;
		case 3:
			unit = O_Level.C_FieldObject(0, 0, 3, 103);
			unit.transform.localPosition = new Vector3(-2.16f, 0.87f, 0f);
			name = "bon" + tip;
			break;
		case 4:
			unit = O_Level.C_FieldObject(0, 0, 3, 104);
			unit.transform.localPosition = new Vector3(-2.87f, 1.32f, 0f);
			name = "bon" + tip;
			break;
		case 5:
			unit = O_Level.C_FieldObject(0, 0, 3, 105);
			unit.transform.localPosition = new Vector3(-3.663f, -0.94f, 0f);
			name = "bon" + tip;
			break;
		case 6:
			unit = O_Level.C_FieldObject(0, 0, 3, 106);
			unit.transform.localPosition = new Vector3(-3.69f, 0.932f, 0f);
			name = "bon" + tip;
			break;
		case 7:
			unit = O_Level.C_FieldObject(0, 0, 3, 107);
			unit.transform.localPosition = new Vector3(-2.104f, -0.056f, 0f);
			name = "bon" + tip;
			break;
		case 8:
			unit = O_Level.C_FieldObject(0, 0, 3, 108);
			unit.transform.localPosition = new Vector3(-2.104f, -0.97f, 0f);
			name = "bon" + tip;
			break;
		case 9:
			unit = O_Level.C_FieldObject(0, 0, 3, 109);
			unit.transform.localPosition = new Vector3(3.66f, -0.71f, 0f);
			name = "bop1";
			break;
		case 10:
			unit = O_Level.C_FieldObject(0, 0, 3, 110);
			unit.transform.localPosition = new Vector3(1.05f, -0.71f, 0f);
			name = "bop2";
			break;
		case 11:
			unit = O_Level.C_FieldObject(0, 0, 3, 111);
			unit.transform.localPosition = new Vector3(2.37f, -0.71f, 0f);
			name = "bop3";
			break;
		case 12:
			unit = O_Level.C_FieldObject(0, 0, 3, 112);
			unit.transform.localPosition = new Vector3(-0.43f, -0.71f, 0f);
			name = "bop4";
			break;
		}
		unit.transform.parent = parent.transform;
		unit.gameObject.name = name;
		// size stays 0, so each icon starts invisible until RotateBonus scales it by page 2's
		// alpha.
		unit.transform.localScale = new Vector3(size, size, size);
	}
	
	/// <summary>
	/// Builds a help picture from a mirror plane or a copy of a stock field plane, places it by
	/// tip, and scales it by the size chosen for that tip.
	/// </summary>
	void C_HelpObject(int tip, GameObject parent){
		float size = 1f;
		GameObject unit = null;
		switch(tip){
		case 1:
			unit = Create.PlaneHelp(mat.mirrors, 7);
			unit.transform.localPosition = new Vector3(3.66f, 0.66f, 0f);
			size = 1.0f;
			break;
		case 2:
			unit = Create.PlaneHelp(mat.mirrors, 8);
			unit.transform.localPosition = new Vector3(2.37f, 0.66f, 0f);
			size = 1.0f;
			break;
		case 3:
			unit = Create.PlaneHelp(mat.mirrors, 9);
			unit.transform.localPosition = new Vector3(1.1f, 0.66f, 0f);
			size = 1.0f;
			break;
		case 4:
			unit = Create.PlaneHelp(mat.mirrors, 10);
			unit.transform.localPosition = new Vector3(-0.351f, 0.66f, 0f);
			size = 1.0f;
			break;
		case 5:
			unit = (GameObject)Instantiate(O_Gameplay.stockFieldPlane[249]);
			unit.transform.localPosition = new Vector3(1.03f, -0.26f, 0f);
			size = 0.6f;
			unit.gameObject.name = "page6";
			break;
		case 6:
			unit = (GameObject)Instantiate(O_Gameplay.stockFieldPlane[250]);
			unit.transform.localPosition = new Vector3(-1.32f, -0.26f, 0f);
			size = 0.6f;
			break;
		case 7:
			unit = (GameObject)Instantiate(O_Gameplay.stockFieldPlane[201]);
			unit.transform.localPosition = new Vector3(3.49f, -0.26f, 0f);
			size = 0.6f;
			break;
		case 8:
			unit = (GameObject)Instantiate(O_Gameplay.stockFieldPlane[253]);
			unit.transform.localPosition = new Vector3(-3.25f, -0.26f, 0f);
			size = 0.7f;
			break;
		case 9:
			unit = Create.PlaneHelp(mat.mirrors, 25);
			unit.transform.localPosition = new Vector3(3.22f, 1.59f, 0f);
			size = 1.4f;
			break;
		case 10:
			unit = Create.PlaneHelp(mat.mirrors, 26);
			unit.transform.localPosition = new Vector3(1.1f, 1.59f, 0f);
			size = 1.4f;
			break;
		case 11:
			unit = Create.PlaneHelp(mat.mirrors, 27);
			unit.transform.localPosition = new Vector3(-1.1f, 1.59f, 0f);
			size = 1.4f;
			break;
		case 12:
			unit = Create.PlaneHelp(mat.mirrors, 28);
			unit.transform.localPosition = new Vector3(-3.22f, 1.59f, 0f);
			size = 1.4f;
			break;
		}
		unit.transform.parent = parent.transform;
		unit.gameObject.name = "name";
		unit.transform.localScale = new Vector3(size, size, size);
	}
}

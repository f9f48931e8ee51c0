/*
 * Runs a menu screen that shows eight trophies, their splinters and hint buttons, and a Play
 * button that unlocks only when all eight are found. Start caches the child objects into static
 * fields and arrays. The static O_TrophyWay and U_M_TrophyWay then read those fields, so Start
 * must have run before either is called. Each frame, Update lights buttons and passes the clicked
 * object's name to the click handler and, in cheat mode, to the cheat handler. It also spins the
 * diamonds, wobbles the trophies and redraws trophy status from Player.trophyFounded. A click is
 * consumed by setting O_Cursor.globalClickedObject to null.
 */
using UnityEngine;

public class O_M_TrophyWay : MonoBehaviour {
	public const string	bCloseName	= "bClose";
	public const string	bPlayName	= "bPlay";
	public const string bGetTr1Name	= "bGetTr1";
	public const string bGetTr2Name	= "bGetTr2";
	public const string bGetTr3Name	= "bGetTr3";
	public const string bGetTr4Name	= "bGetTr4";
	public const string bGetTr5Name	= "bGetTr5";
	public const string bGetTr6Name	= "bGetTr6";
	public const string bGetTr7Name	= "bGetTr7";
	public const string bGetTr8Name	= "bGetTr8";
	public const string bGetTrAllName = "bGetTrAll";
	
	private string		             menuChildName = "M_TrophyWay/";

	/// <summary>
	/// All three arrays are indexed 0 to 7, one slot per trophy, and are filled in Start.
	/// </summary>
	public static GameObject[]	      trophies = new GameObject[8];	// Трофей
	public static GameObject[]	     splinters = new GameObject[8];	// Осколок
	public static GameObject[]		         help = new GameObject[8];  // Кнопки подсказок
	public static bool 			   	  playPermit = false;
	
	/// <summary>
	/// Set when a hint tip is opened, so further hint clicks open nothing until U_M_TrophyWay
	/// clears it.
	/// </summary>
	public static bool						                 tipsHave	 = false;   // Tips != null
	public static GameObject bGetTr1,bGetTr2,bGetTr3,bGetTr4,bGetTr5,bGetTr6,bGetTr7,bGetTr8,bGetTrAll;	
	public static GameObject  diamL,  diamR, bClose, bPlay, tips, tipsText;
	
	private string           clickedName;

	private float keyRoll;
	private float keyRollD;
	private float keyScale;
	
	void Update () {
		
		UMenu.ButtonLight(bClose, 1);
		
		// Кнопки подсказок
		for ( int i=0 ; i<8 ; i++ ) UMenu.ButtonLight(help[i],  0);
		
		// This runs before O_Cheats, so a click that O_Clicked consumes is never seen by the cheat
		// handler.
		if ( O_Cursor.globalClickedObject ) O_Clicked(O_Cursor.globalClickedObject.name);

		if ( O_Menu.cheats ) O_Cheats();

		Utilites.SetTextureCadrSM(diamL, mat.timeDiamCadr);
		diamL.transform.Rotate(0,0,20 *Time.deltaTime);
		Utilites.SetTextureCadrSM(diamR, mat.timeDiamCadr);
		diamR.transform.Rotate(0,0,-20*Time.deltaTime);
		
		FX();
		
		O_TrophyWay();
	}
	
	private void FX() {
		// keyRollD swings between -2 and 2 degrees, and keyRoll eases toward it rather than
		// jumping. Since Cos/20 lies in [-0.05, 0.05], keyScale stays between 1.23 and 1.33.
		keyRollD = 2*Mathf.Sin(Time.time*2.2f);
		keyRoll  = Utilites.CurveValue(keyRoll, keyRollD, 2);
	    keyScale = 1.28f-Mathf.Cos(Time.time*1.8f)/20f;
		for ( int i=0 ; i<8 ; i++ ) {
			trophies[i].transform.localEulerAngles = new Vector3(0, 0, keyRoll);
			trophies[i].transform.localScale = new Vector3(keyScale, keyScale, keyScale);			
		}
	}

	// Вписываем статус трофея(и проверяем готовность перехода)
	public static void O_TrophyWay() {
		float grey	= 1f;
		float hintScale  = 1f;
		float foundCount = 0f;
	
		// A found trophy is drawn at full colour, and its hint button and splinter are scaled to
		// 0. An unfound trophy is drawn near-black at 0.6 alpha, with its splinter at scale 1.
		for ( int i=0 ; i<8 ; i++ ) {
			if ( Player.trophyFounded[i] == 1 ) {
				Utilites.EntityColor(trophies[i], 1f,1f,1f, 1f);
				hintScale = 0;
				foundCount++;
				help[i].transform.localScale = new Vector3(hintScale,hintScale,hintScale);
			} else {
				hintScale = 1; grey = 0.02f;
				Utilites.EntityColor(trophies[i], grey,grey,grey, 0.6f);
			}
			splinters[i].transform.localScale = new Vector3(hintScale,hintScale,hintScale);
		}
		
		// foundCount counts whole steps, so comparing this float to 8 is exact. Play is permitted
		// only when every slot equals 1.
		if ( foundCount == 8 )
			playPermit = true;
		else
			playPermit = false;
		
		if ( playPermit )
			UMenu.ButtonLight(bPlay,  1);
		else
			UMenu.ButtonLight(bPlay, -1);
	}
	
	private void LockUnlockTrophy(string nameTr, string name, int i) {
		if ( nameTr == name ) {
			// Toggles the trophy. Create.TrophiesInGameCanter is called only when a trophy is
			// unlocked, not when it is locked.
			if ( Player.trophyFounded[i] == 1 ) 
				Player.trophyFounded[i] = 0;
			else {
				Player.trophyFounded[i] = 1;
				Create.TrophiesInGameCanter();
			}			
		}
		// Clears the click even when the names differ. Each call in O_Cheats therefore clears it,
		// but the name there was already copied into a local.
		O_Cursor.globalClickedObject = null;
	}
	
	private void  O_Cheats() {
		UMenu.ButtonLight(bGetTr1, 10);  
		UMenu.ButtonLight(bGetTr2, 10);
		UMenu.ButtonLight(bGetTr3, 10);
		UMenu.ButtonLight(bGetTr4, 10);
		UMenu.ButtonLight(bGetTr5, 10);
		UMenu.ButtonLight(bGetTr6, 10);
		UMenu.ButtonLight(bGetTr7, 10);
		UMenu.ButtonLight(bGetTr8, 10);
		UMenu.ButtonLight(bGetTrAll, 10);
		
		if ( O_Cursor.globalClickedObject ) {
			string name = O_Cursor.globalClickedObject.name;     
			LockUnlockTrophy (bGetTr1Name, name, 0);    
			LockUnlockTrophy (bGetTr2Name, name, 1);		
			LockUnlockTrophy (bGetTr3Name, name, 2);
			LockUnlockTrophy (bGetTr4Name, name, 3);
			LockUnlockTrophy (bGetTr5Name, name, 4);
			LockUnlockTrophy (bGetTr6Name, name, 5);
			LockUnlockTrophy (bGetTr7Name, name, 6);
			LockUnlockTrophy (bGetTr8Name, name, 7);
			
			// Sets all eight slots directly, without calling Create.TrophiesInGameCanter.
			if ( bGetTrAllName == name ) {
				Player.trophyFounded[0] = 1;
				Player.trophyFounded[1] = 1;
				Player.trophyFounded[2] = 1;
				Player.trophyFounded[3] = 1;
				Player.trophyFounded[4] = 1;
				Player.trophyFounded[5] = 1;
				Player.trophyFounded[6] = 1;
				Player.trophyFounded[7] = 1;
			}
		}
	}

	private void O_Clicked(string name) {
		int i;
		
		for ( i=0 ; i<8 ; i++ ) {
			// Hint button i opens tip 16+i, so Help03 at i=2 opens tip 18.
			if ( help[i].name == name && !tipsHave ) {
				Create.TipsTrophyWay(16+i); tipsHave	= true;	O_Cursor.globalClickedObject = null;
			}
		}
		
		switch ( name ) {
			case bCloseName:  // Close	
			    O_M_Menu.U_M_Menu();
				UMenu.MenuOb(O_Menu.M_TrophyWay, O_Menu.M_Menu, "Right", 1); 
			    O_Cursor.globalClickedObject = null;
			break;
			
			case bPlayName:  // Enter
				// When Play is not permitted, the click is left in globalClickedObject rather than
				// consumed.
				if ( playPermit ) {		
					Player.PlayerToGameplay();
					O_M_ArcadeTW.U_M_ArcadeTW();
					UMenu.MenuOb(O_Menu.M_TrophyWay, O_Menu.M_ArcadeTW, "Left", 11); 
					O_Cursor.globalClickedObject = null;
				}
			break;
		}
	}
	
	/// <summary>
	/// Called when the screen is entered. It redraws trophy status, re-enables hint tips and passes
	/// each of the nine cheat buttons to Utilites.HS_CheatsButton.
	/// </summary>
	public static void U_M_TrophyWay () {
		O_TrophyWay();
		tipsHave	= false;
		Utilites.HS_CheatsButton(bGetTr1); Utilites.HS_CheatsButton(bGetTr2); Utilites.HS_CheatsButton(bGetTr3);
		Utilites.HS_CheatsButton(bGetTr4); Utilites.HS_CheatsButton(bGetTr5); Utilites.HS_CheatsButton(bGetTr6);
		Utilites.HS_CheatsButton(bGetTr7); Utilites.HS_CheatsButton(bGetTr8); Utilites.HS_CheatsButton(bGetTrAll); 
	}
	
	private void AllText() {		
		Utilites.SetText(bCloseName, gameObject , "buttonBack");
		Utilites.SetText("textTrophyWay", gameObject , "textTrophyWay");
	}

	private void Start() {	
		// Puts the menu at its parent's origin before any children are looked up.
		transform.localPosition	= new Vector3(0f,0f,0f);
		AllText();
		playPermit	= false;
		
		////////// Кнопки без базы
		bClose     = UMenu.SetButton(gameObject, string.Empty, bCloseName);
		bPlay      = UMenu.SetButton(gameObject, string.Empty, bPlayName);
		
		////////// Чит.кнопки		
		bGetTr1    = UMenu.SetCheatsButton(gameObject, string.Empty, bGetTr1Name);
		// The nine cheat buttons are found by the name constants, and those same names are matched
		// in O_Cheats.
		bGetTr2    = UMenu.SetCheatsButton(gameObject, string.Empty, bGetTr2Name);
		bGetTr3    = UMenu.SetCheatsButton(gameObject, string.Empty, bGetTr3Name);
		bGetTr4    = UMenu.SetCheatsButton(gameObject, string.Empty, bGetTr4Name);
		bGetTr5    = UMenu.SetCheatsButton(gameObject, string.Empty, bGetTr5Name);
		bGetTr6    = UMenu.SetCheatsButton(gameObject, string.Empty, bGetTr6Name);
		bGetTr7    = UMenu.SetCheatsButton(gameObject, string.Empty, bGetTr7Name);
		bGetTr8    = UMenu.SetCheatsButton(gameObject, string.Empty, bGetTr8Name);
		bGetTrAll  = UMenu.SetCheatsButton(gameObject, string.Empty, bGetTrAllName);	
		
		string name;
		for ( int i=0 ; i<8 ; i++ ) {
			// Child names are 1-based while arrays are 0-based, so slot 0 reads
			// M_TrophyWay/Splinter1 and M_TrophyWay/Prize1. Trophy i is shown with texture frame
			// 11+i.
			splinters[i] = gameObject.transform.Find(menuChildName+"Splinter"+(i+1)).gameObject;
			
			trophies[i] = gameObject.transform.Find(menuChildName+"Prize"+(i+1)).gameObject;
			Utilites.SetTextureCadr(trophies[i], 11 + i);
			////////// Кнопки-подсказки		
			name = "Help0" +(i+1);
			// Hint buttons are named Help01 to Help08. O_Clicked compares these names with the
			// clicked object's name.
			help[i] = UMenu.SetButton(gameObject, menuChildName , name);            
		}
		////////// Бриллианты	
		diamL  = gameObject.transform.Find(menuChildName+"diamL").gameObject;
	    // The two diamonds are spun in opposite directions at 20 degrees per second in Update.
	    diamR  = gameObject.transform.Find(menuChildName+"diamR").gameObject;
	}
}

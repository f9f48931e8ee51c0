/*
 * Drives the in-game pause menu with resume, main menu and two volume sliders. Each frame it sets
 * O_Menu.otherMenu, lets a held left click drag a slider marker, treats Escape like the resume
 * button, and pauses audio once focus has been lost. A slider marker's x position, clamped to
 * ±O_M_Options.limitXCrawler, maps to a volume from 1 at the left end to 0 at the right end.
 * U_M_GamePause applies the inverse mapping to place the markers from stored volumes. Start finds
 * the static markers and then calls it once.
 */
using UnityEngine;

public class O_M_GamePause: MonoBehaviour {
	public const string bCloseName = "bClose";
	public const string bSoundVolumeName = "bSoundVolume";
	public const string bMusicVolumeName = "bMusicVolume";

	
	
	public const string bMainMenuName = "bMainMenu";
	
	public const string bResolutionPrevName = "bResolutionPrev";
	public const string bResolutionNextName = "bResolutionNext";
	
	float testSoundTime;
	public GameObject bClose;
	public GameObject bsoundVolume;
	public GameObject bmusicVolume;
	public GameObject bLoadLastSave, bMainMenu;
	public static GameObject msoundVolume;
	public static GameObject mmusicVolume;
	string clickedName;
	Transform diamMusicVolume, diamSoundVolume, diamL, diamL01, diamR, diamR01;
	string menuChildName = "M_GamePause/";
	
	void Update () {
		O_Menu.otherMenu = true;
		
		UMenu.ButtonLight(bClose, 1);
		UMenu.ButtonLight(bMainMenu, 1);
		
		O_ClickedCrawler();

		// Escape wins over a click; an empty name matches no case, so nothing happens.
		if (Input.GetKeyDown(KeyCode.Escape))	clickedName = bCloseName;	// Back Button
		else if (O_Cursor.globalClickedObject)	clickedName = O_Cursor.globalClickedObject.name;
		else									clickedName = string.Empty;
		O_Clicked(clickedName);
		Focus();
		Utilites.RotateAnimDiam(gameObject, 1);
	}
	
	void Focus() {						//Focus
		if (O_Audio.focus) {
		} else {
			// When unfocused, audio and background running stop only once 0.8 s have passed since
			// O_M_Console.gamePause.
			if (Time.time - O_M_Console.gamePause > 0.8) {				//Psevdo WaitForSeconds
				AudioListener.pause = true;
				Application.runInBackground = false;
			}
		}
	}
	
	void O_ClickedCrawler() {
		float tempValue, tempY, tempZ;
		string pressedName = string.Empty;
		float limX = O_M_Options.limitXCrawler;
		GameObject picked = null;
		// Only a held left button counts, and it uses the picked object, not the clicked one, so
		// dragging updates every frame.
		if (Input.GetMouseButton(0)) picked = O_Cursor.globalPicketObject;
		if (picked) pressedName = picked.name;
		switch (pressedName){
			case bSoundVolumeName:
				tempValue = O_Menu.cursor.transform.localPosition.x;
				tempY = msoundVolume.transform.localPosition.y;
				tempZ = msoundVolume.transform.localPosition.z;
				tempValue = Utilites.FixValue(tempValue, -limX, +limX);
				msoundVolume.transform.localPosition = new Vector3(tempValue, tempY, tempZ);
				// Example with limX 10: x -10 gives 1 - 0 = 1, x 0 gives 0.5, and x 10 gives 0.
				O_Menu.soundVolume = Utilites.FixValue(1f - (tempValue / limX + 1f) * 0.5f, 0, 1);
				TestSound();
				break;
				
			case bMusicVolumeName:
				tempValue = O_Menu.cursor.transform.localPosition.x;
				tempY = mmusicVolume.transform.localPosition.y;
				tempZ = mmusicVolume.transform.localPosition.z;
				tempValue = Utilites.FixValue(tempValue, -limX, +limX);
				mmusicVolume.transform.localPosition = new Vector3(tempValue, tempY, tempZ);
				O_Menu.musicVolume = Utilites.FixValue(1f - (tempValue / limX + 1f) * 0.5f, 0, 1);
				break;
		}
	}
	
	void TestSound() {														//Test sound if change cursor
		// This limits test sounds to one per 0.2 s while the slider is dragged.
		if (Time.time - testSoundTime > 0.2) {
			testSoundTime = Time.time;
			O_Audio.soundSource.PlayOneShot(O_Audio.menu_MC);
		}
	}
	
	public static void U_M_GamePause() {						//Update marker
		float tempValue, tempY, tempZ;
		float limX 	= O_M_Options.limitXCrawler;
		
		// This inverts the slider mapping: with volume 0.25 and limX 10, ((0.75/0.5) - 1) * 10 =
		// 5. The clamp keeps out-of-range volumes on the track.
		tempValue 	= (((1f - O_Menu.soundVolume) / 0.5f) - 1f) * limX;
		tempY 		= msoundVolume.transform.localPosition.y;
		tempZ 		= msoundVolume.transform.localPosition.z;
		tempValue 	= Utilites.FixValue(tempValue, -limX, +limX);
		msoundVolume.transform.localPosition = new Vector3(tempValue, tempY, tempZ);
		
		tempValue 	= (((1f - O_Menu.musicVolume) / 0.5f) - 1f) * limX;
		tempY 		= mmusicVolume.transform.localPosition.y;
		tempZ 		= mmusicVolume.transform.localPosition.z;
		tempValue 	= Utilites.FixValue(tempValue, -limX, +limX);
		mmusicVolume.transform.localPosition = new Vector3(tempValue, tempY, tempZ);
	}
	
	void O_Clicked(string name) {
		switch (name){
			case bCloseName:
				// Resume slides the menu up, sends MenuLevel 100 to the main menu object and
				// clears otherMenu. Clearing the clicked object stops the click from being handled
				// again on the next Update.
				UMenu.MenuOb(O_Menu.M_GamePause, null, "Up", 1);
				O_Menu.menu.SendMessage("MenuLevel", 100);
				O_Menu.otherMenu = false;
				O_Cursor.globalClickedObject = null;
				break;		
				
			case bMainMenuName:
				// Gameplay state is copied into the player before saving, and only then is the
				// level deleted and menu level 1 requested.
				Player.GameplayToPlayer();
				Player.Save(O_Menu.currentPlayer);
				print("Save" + O_Menu.currentPlayer);
				Create.ScreenChange();
				Delete.Level();
				O_Menu.menu.SendMessage("MenuLevel", 1);
				O_Cursor.globalClickedObject = null;
				break;
		}
	}
	
	void AllText() {	//button
		Utilites.SetText(bCloseName, gameObject, "buttonResume");	
		Utilites.SetText(bMainMenuName, gameObject, "buttonMainMenu");		

		Utilites.SetText("textSoundVolume", gameObject, "textSoundVolume");
		Utilites.SetText("textMusicVolume", gameObject, "textMusicVolume");
		Utilites.SetText("textLevel", 		gameObject, "textProgressLevel");
	}

	void Start() {
		transform.localPosition = new Vector3(0, 0, 0);

		AllText();
		
		bClose		= UMenu.SetButton(gameObject, string.Empty, 	bCloseName);
		bsoundVolume	= UMenu.SetButton(gameObject, menuChildName,	bSoundVolumeName);
		bmusicVolume	= UMenu.SetButton(gameObject, menuChildName,	bMusicVolumeName);

		bMainMenu  = UMenu.SetButton(gameObject, string.Empty, bMainMenuName);
			
		// The static markers must be found before U_M_GamePause runs below, since it reads their
		// positions.
		msoundVolume = gameObject.transform.Find(menuChildName	+ "mSoundVolume").gameObject;
		mmusicVolume = gameObject.transform.Find(menuChildName	+ "mMusicVolume").gameObject;
		
		U_M_GamePause();
	}
}

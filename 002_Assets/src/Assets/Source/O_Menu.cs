/*
 * Runs the menu layer: it finds every menu screen in the scene, and each frame it shows the one
 * that the static integer menuLevel selects. Awake runs first and sets paths, platform, settings
 * and saved config, then picks the starting screen. Start finds the screen objects and hides all
 * of them except the main menu. After that, Update calls HideShowMenuOb every frame, so other code
 * changes screens just by assigning menuLevel. Quit saves config, player and scores before
 * exiting, and OnApplicationQuit sends every other exit through Quit.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;

public class O_Menu : MonoBehaviour {
	/// <summary>
	/// Starts at 1, but SetPlatform in Awake overwrites it with 5, which equals
	/// PLATFORM.MacAppStore.
	/// </summary>
	public static int ourPlatform = 1;
	public static bool cheats = false;

	public static GameObject plane;
	public static GameObject menu = null;
	public static GameObject cursor = null;
	public static GameObject gameplay;
	public static GameObject Camera2d = null;
	public static GameObject M_BG = null;
	public static GameObject M_BG_Border = null;
	public static GameObject M_Menu = null;
	public static GameObject M_Options = null;
	public static GameObject M_Profiles = null;
	public static GameObject M_ProfDelete = null;
	public static GameObject M_ProfNew = null;
	public static GameObject M_Scores = null;
	public static GameObject M_Help = null;
	public static GameObject M_NewPlayer = null;
	public static GameObject M_Console = null;
	public static GameObject M_GamePause = null;
	public static GameObject M_Quit = null;
	public static GameObject M_Adventure = null;
	public static GameObject M_Arcade = null;
	public static GameObject M_TrophyWay = null;
	public static GameObject M_LevelResult = null;
	public static GameObject M_Relax = null;
	public static GameObject M_LevelComplete = null;
	public static GameObject M_Difficulty = null;
	public static GameObject M_TimeIsUpTable = null;
	public static GameObject M_TimeIsUp = null;
	public static GameObject M_Congratulations = null;
	public static GameObject M_CongratulationsTable = null;
	public static GameObject M_ArcadeTW = null;
	public static GameObject M_Mirror = null;
	public static GameObject M_Extras = null;
	public static GameObject M_ExtrasAM = null;
	public static GameObject M_BuyNow = null;
	public static GameObject M_RateItNow = null;
	public static GameObject M_ResetGame = null;
	public static GameObject M_Credits = null;
	public static GameObject M_BuyNowELVINEX = null;

	public static GameObject menuClone = null;
	GameObject menuMain = null;
	GameObject menuOptions = null;

	/// <summary>
	/// Values 1 to 22 are front-end screens drawn over the border background. Values above 80 are
	/// in-game overlays shown with the gameplay root active, and 100 is live play.
	/// </summary>
	public static int menuLevel = 0; //1:Menu,2:Profiles,3:ProfDelete,5:Options,21:Credits,100:Gameplay
	/// <summary>
	/// The level whose screen has already been set up. Each switch case compares against it, so the
	/// show and update calls run only on the first frame after a change.
	/// </summary>
	public static int menuLevel2 = 0;
	/// <summary>
	/// The level for which the hide-all pass last ran. Example, going from 1 to 5: 5 differs from
	/// both menuLevel2 (1) and this (1), so everything is hidden and this becomes 5. Case 5 then
	/// sets menuLevel2 to 5, and from the next frame on neither check passes.
	/// </summary>
	public static int menuLevelOLD = 0;
	/// <summary>
	/// Cleared at the start of every HideShowMenuOb call. Only overlay cases 81, 91 to 93, 95, 96,
	/// 98 and 99 set it again.
	/// </summary>
	public static bool otherMenu = false;

	public static bool focus = false;

	/// <summary>
	/// Set true by case 7. While it is true the whole switch is skipped, so no screen is shown and
	/// escTarget stays null.
	/// </summary>
	public static bool findMenuObClonesVar = false;
	public static bool findMenuObClones2Var = false;
	public int HmenuLevel = 0;
	public int HmenuLevel2 = 0;
	public static GameObject pivot;
	/// <summary>
	/// Records whether ShowAds was the last ad call, so ShowAds and HideAds each run once per entry
	/// into or exit from level 1, not every frame.
	/// </summary>
	bool showBFGbanner = false;

	void Update () {
		// Reads the current window state into fullScreen so that S_Config saves what the player
		// actually has.
		fullScreen = Screen.fullScreen;
		HideShowMenuOb(menuLevel);
		O_Cheats();
	}

	public static void O_Cheats () {
	}

	/// <summary>
	/// The parameter hides the static field of the same name. escTarget is local and starts null on
	/// every call, so Escape acts only on a screen that its case set on this frame.
	/// </summary>
	void HideShowMenuOb(int menuLevel){
		otherMenu = false;
		GameObject escTarget = null;
		// Alt+F4 goes through Quit so that config and scores are written before exit.
		if(Input.GetKey(KeyCode.LeftAlt) && Input.GetKeyDown(KeyCode.F4)){
			Quit();
		}
		if(menuLevel == 1){
			if(showBFGbanner == false){
				showBFGbanner = true;
				CallNativeCode.ShowAds();
			}
		}else{
			if(showBFGbanner == true){
				showBFGbanner = false;
				CallNativeCode.HideAds();
			}
		}
		// Music state: 0 in front-end menus, 1 in gameplay, and -1 for a while after a result
		// screen opens. Example: at level 94 with Time.time - timeCr = 3 the value is -1; at 7 it
		// is back to 1. The Congratulations screens wait 14 seconds instead of 6.
		if(menuLevel > 80){
			O_Audio.gameplayMusicEnable = 1;
			if((menuLevel == 94 || menuLevel == 92) && Time.time - O_M_LevelComplete.timeCr < 6.0f){
				O_Audio.gameplayMusicEnable = -1;
			}
			if((menuLevel == 96 || menuLevel == 97) && Time.time - O_M_TimeIsUp.timeCr < 6.0f){
				O_Audio.gameplayMusicEnable = -1;
			}
			if((menuLevel == 98 || menuLevel == 99) && Time.time - O_M_Congratulations.timeCr < 14.0f){
				O_Audio.gameplayMusicEnable = -1;
			}
		}else{
			O_Audio.gameplayMusicEnable = 0;
		}
		// Hide-all pass, run once per new level before the switch shows the target screen.
		if(menuLevel != menuLevel2 && menuLevel != menuLevelOLD){
			menuLevelOLD = menuLevel;
			Utilites.HideEntity(M_Menu);
			Utilites.HideEntity(M_Options);
			Utilites.HideEntity(M_Profiles);
			Utilites.HideEntity(M_ProfDelete);
			Utilites.HideEntity(M_ProfNew);
			Utilites.HideEntity(M_Scores);
			Utilites.HideEntity(M_Help);
			Utilites.HideEntity(M_Quit);
			Utilites.HideEntity(M_Adventure);
			Utilites.HideEntity(M_Arcade);
			Utilites.HideEntity(M_TrophyWay);
			Utilites.HideEntity(M_GamePause);
			Utilites.HideEntity(M_NewPlayer);
			Utilites.HideEntity(M_LevelResult);
			Utilites.HideEntity(M_CongratulationsTable);
			Utilites.HideEntity(M_TimeIsUpTable);
			Utilites.HideEntity(M_Relax);
			Utilites.HideEntity(M_Difficulty);
			Utilites.HideEntity(M_ArcadeTW);
			Utilites.HideEntity(M_Mirror);
			Utilites.HideEntity(M_Extras);
			Utilites.HideEntity(M_ExtrasAM);
			Utilites.HideEntity(M_BuyNow);
			Utilites.HideEntity(M_BuyNowELVINEX);
			Utilites.HideEntity(M_RateItNow);
			Utilites.HideEntity(M_ResetGame);
			Utilites.HideEntity(M_Credits);
			// These banners survive the hide pass for the levels that pair with them. For example,
			// M_LevelComplete stays up for 92, so the level-result table appears over it.
			if(menuLevel != 94 && menuLevel != 92 && menuLevel != 81)Utilites.HideEntity(M_LevelComplete);
			if(menuLevel != 96 && menuLevel != 97)Utilites.HideEntity(M_TimeIsUp);
			if(menuLevel != 98 && menuLevel != 99)Utilites.HideEntity(M_Congratulations);
			// Overlays keep the gameplay root active and drop the border. Front-end levels hide
			// the console and gameplay and restore the border.
			if(menuLevel > 80){
				gameplay.SetActiveRecursively(true);
				Utilites.HideEntity(M_BG_Border);
				Utilites.D_Particles();
			}else{
				Utilites.HideEntity(M_Console);
				Utilites.HideEntity(gameplay);
				Utilites.ShowEntity(M_BG_Border);
			}
			O_Gameplay.editor.SetActiveRecursively(false);
		}
		if(!findMenuObClonesVar){
			switch(menuLevel){
				case 1: if(menuLevel != menuLevel2){menuLevel2 = 1;
						O_M_Menu.U_M_Menu();
						Utilites.ShowMenu(M_Menu);
						O_M_Menu.U_M_Menu();}
						escTarget = M_Menu;
						break; //M_Menu
				case 2: if(menuLevel != menuLevel2){menuLevel2 = 2;
						Utilites.ShowMenu(M_Profiles);}
						escTarget = M_Profiles;
						break; //M_Profiles
				case 3: if(menuLevel != menuLevel2){menuLevel2 = 3;
						Utilites.ShowMenu(M_ProfDelete);}
						escTarget = M_ProfDelete;
						break; //M_ProfDelete
				case 4: if(menuLevel != menuLevel2){menuLevel2 = 4;
						Utilites.ShowMenu(M_ProfNew);}
						escTarget = M_ProfNew;
						break; //M_ProfNew
				case 5: if(menuLevel != menuLevel2){menuLevel2 = 5;
						Utilites.ShowMenu(M_Options);}
						escTarget = M_Options;
						break; //M_Options
				case 6: if(menuLevel != menuLevel2){menuLevel2 = 6;
						Utilites.ShowMenu(M_Scores);}
						escTarget = M_Scores;
						break; //M_Scores
				case 7: if(menuLevel != menuLevel2){menuLevel2 = 7;
						Utilites.ShowMenu(M_Help);
						// After this the switch is skipped on later frames, as described at
						// findMenuObClonesVar.
						findMenuObClonesVar = true;
						O_M_Help.U_M_Help();
						}
						escTarget = M_Help;
						break; //M_Help
				case 8: if(menuLevel != menuLevel2){menuLevel2 = 8;
						Utilites.ShowMenu(M_NewPlayer);}
						escTarget = M_NewPlayer;
						break; //M_NewPlayer
				case 9: if(menuLevel != menuLevel2){menuLevel2 = 9;
						Utilites.ShowMenu(M_Difficulty);}
						escTarget = M_Difficulty;
						break; //M_Difficulty
				case 10: if(menuLevel != menuLevel2){menuLevel2 = 10;
						Utilites.ShowMenu(M_Quit);}
						escTarget = M_Quit;
						break; //M_Quit
				case 11: if(menuLevel != menuLevel2){menuLevel2 = 11;
						Utilites.ShowMenu(M_ArcadeTW);
						O_M_ArcadeTW.U_M_ArcadeTW();}
						escTarget = M_ArcadeTW;
						break; //M_ArcadeTW
				case 12: if(menuLevel != menuLevel2){menuLevel2 = 12;
						Utilites.ShowMenu(M_Adventure);}
						escTarget = M_Adventure;
						break; //M_Adventure
				case 14: if(menuLevel != menuLevel2){menuLevel2 = 14;
						Utilites.ShowMenu(M_Arcade);
						O_M_Arcade.U_M_Arcade();}
						escTarget = M_Arcade;
						break; //M_Arcade
				case 15: if(menuLevel != menuLevel2){menuLevel2 = 15;
						Utilites.ShowMenu(M_TrophyWay);}
						escTarget = M_TrophyWay;
						break; //M_TrophyWay
				case 16: if(menuLevel != menuLevel2){menuLevel2 = 16;
						Utilites.ShowMenu(M_Extras);}
						escTarget = M_Extras;
						break; //M_Extras
				case 17: if(menuLevel != menuLevel2){menuLevel2 = 17;
						Utilites.ShowMenu(M_BuyNow);}
						escTarget = M_BuyNow;
						break; //M_BuyNow
				case 18: if(menuLevel != menuLevel2){menuLevel2 = 18;
						Utilites.ShowMenu(M_RateItNow);}
						escTarget = M_RateItNow;
						break; //M_RateItNow
				case 19: if(menuLevel != menuLevel2){menuLevel2 = 19;
						Utilites.ShowMenu(M_BuyNowELVINEX);}
						escTarget = M_BuyNowELVINEX;
						break; //M_BuyNowELVINEX
				case 20: if(menuLevel != menuLevel2){menuLevel2 = 20;
						Utilites.ShowMenu(M_ResetGame);}
						escTarget = M_ResetGame;
						break; //M_ResetGame
				case 21: if(menuLevel != menuLevel2){menuLevel2 = 21;
						Utilites.ShowMenu(M_Credits);}
						escTarget = M_Credits;
						break; //M_Credits
				case 22: if(menuLevel != menuLevel2){menuLevel2 = 22;
						Utilites.ShowMenu(M_ExtrasAM);}
						escTarget = M_ExtrasAM;
						break; //M_ExtrasAM


				case 81: otherMenu = true; if(menuLevel != menuLevel2){menuLevel2 = 81;
						Utilites.HideEntity(M_Console);
						Utilites.ShowMenu(M_Mirror);}
						escTarget = M_Mirror;
						break; //M_Mirror
				// No escTarget is set here, so Escape sends nothing while the pause screen is up.
				case 91: otherMenu = true; if(menuLevel != menuLevel2){menuLevel2 = 91;
						Utilites.HideEntity(M_Console);
						Utilites.ShowMenu(M_GamePause);}
						break; //M_GamePause
				case 92: otherMenu = true; if(menuLevel != menuLevel2){menuLevel2 = 92;
						Utilites.HideEntity(M_Console);
						Utilites.ShowMenu(M_LevelResult);
						Utilites.ShowEntity(M_LevelComplete);
							}
						escTarget = M_LevelResult;
						break; //M_LevelResult
				case 93: otherMenu = true; if(menuLevel != menuLevel2){menuLevel2 = 93;
						Utilites.HideEntity(M_Console);
						Utilites.ShowMenu(M_Relax);}
						escTarget = M_Relax;
						break; //M_Relax
				// Sets levelCompleteHave on every frame spent at 94, not only on entry. This case
				// sets neither otherMenu nor escTarget.
				case 94:
						O_Level.levelCompleteHave = true;
						if(menuLevel != menuLevel2){
							O_M_LevelComplete.U_M_LevelCompleted();
							menuLevel2 = 94;
							Utilites.ShowMenu(M_LevelComplete);
						}
						break; //M_LevelComplete
				case 95: otherMenu = true; if(menuLevel != menuLevel2){menuLevel2 = 95;
						Utilites.HideEntity(M_Console);
						Utilites.ShowMenu(M_Help);
						O_M_Help.U_M_Help();
						escTarget = M_Help;
						}
						break; //M_Help
				case 96: otherMenu = true; if(menuLevel != menuLevel2){menuLevel2 = 96;
						Utilites.HideEntity(M_Console);
						Utilites.ShowEntity(M_TimeIsUp);
						Utilites.ShowMenu(M_TimeIsUpTable);}
						escTarget = M_TimeIsUpTable;
						break; //M_TimeIsUpTable
				case 97: if(menuLevel != menuLevel2){
						O_M_TimeIsUp.U_M_TimeIsUp();
						menuLevel2 = 97;
						Utilites.ShowMenu(M_TimeIsUp);
					}break; //M_TimeIsUp
				case 98: otherMenu = true; if(menuLevel != menuLevel2){menuLevel2 = 98;
						Utilites.HideEntity(M_Console);
						Utilites.ShowEntity(M_Congratulations);
						Utilites.ShowMenu(M_CongratulationsTable);
						}
						escTarget = M_CongratulationsTable;
						break; //M_CongratulationsTable
				case 99: otherMenu = true; if(menuLevel != menuLevel2){
							O_M_Congratulations.U_M_Congratulations();
							menuLevel2 = 99;
							Utilites.ShowMenu(M_Congratulations);}
						break; //M_Congratulations
				// Builds the level only when coming from a front-end screen (menuLevel2 < 80).
				// Example: 1 to 100 builds it, but 91 to 100 (leaving pause) resumes without
				// rebuilding.
				case 100: if(menuLevel != menuLevel2 && menuLevel2 < 80){
						O_Level.timeCr = Time.time;
						Create.Level();
						O_M_Console.U_M_Console();
						Utilites.ShowEntity(M_Console);O_M_Console.U_M_Console();}
						menuLevel2 = 100;
						// The overlay cases hide M_Console, so it is re-shown and refreshed
						// whenever it is found inactive at level 100.
						if(!M_Console.active){
							Utilites.ShowEntity(M_Console);
							O_M_Console.U_M_Console();
						}
						break; //gameplay
				case 101:
						break;
			}
		}
		// Escape records the time in Button.timeCrMenuOb and sends "O_Clicked" with "bClose" to
		// the current screen, which triggers that screen's close handler.
		if(Input.GetKeyDown(KeyCode.Escape)){
			Button.timeCrMenuOb = Time.time;
			if(escTarget != null){
				escTarget.SendMessage("O_Clicked", "bClose");
			}
		}
	}
	
	/// <summary>
	/// Set by Quit. It lets the second OnApplicationQuit, which Application.Quit itself triggers,
	/// pass through so the app can exit.
	/// </summary>
	static bool quitSaved;

	/// <summary>
	/// The first quit request is cancelled and sent through Quit, which saves and then calls
	/// Application.Quit again. On that second call quitSaved is true, so the method returns early
	/// and the exit goes ahead.
	/// </summary>
	void OnApplicationQuit() {
		if (quitSaved) return;
		Application.CancelQuit();
		Quit();
	}
	
	/// <summary>
	/// Order: FA_EndGame, then S_Config (which also saves the current player), then scores, then
	/// the actual exit.
	/// </summary>
	public static void Quit() {
		quitSaved = true;
		CallNativeCode.FA_EndGame();
		S_Config();
		O_M_Scores.S_Scores();

		Application.Quit();
	}
	
	/// <summary>
	/// Level 101 is turned into 1 and the cursor is shown, so the switch sees 101 only if menuLevel
	/// is assigned 101 directly.
	/// </summary>
	void MenuLevel(int mL){
		menuLevel = mL;
		
		if(menuLevel == 101){menuLevel = 1;
			Utilites.ShowEntity(cursor);
		}
	}

	void Start () {
		CallNativeCode.GC_Initialise();
		pivot = new GameObject("pivot");
		useGUILayout = false;
		showBFGbanner = false;

		Camera2d = gameObject.transform.Find("Camera2d").gameObject;
		// On iPhone the 2D camera is shifted by -0.005 on x and y. Every other platform uses the
		// origin at depth 10.
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			Camera2d.transform.localPosition = new Vector3(-0.005f, -0.005f, 10f);
		}
		else
		{
			Camera2d.transform.localPosition = new Vector3(0f, 0f, 10f);
		}
		Player.SetCurrent();
		menu = gameObject;

		// All screens are looked up by absolute path under /_Menu. GameObject.Find returns null
		// for a missing path, so the member access that follows would throw.
		M_BG = GameObject.Find("/_Menu/M_BG");
		M_BG_Border = M_BG.transform.Find("M_Ramka/borderBG").gameObject;
		M_Menu = SetMenuTable("M_Menu",true);
		M_Options = SetMenuTable("M_Options",false);
		M_Profiles = SetMenuTable("M_Profiles",false);
		M_ProfDelete = SetMenuTable("M_ProfDelete",false);
		M_ProfNew = SetMenuTable("M_ProfNew",false);
		M_Scores = SetMenuTable("M_Scores",false);
		M_Help = SetMenuTable("M_Help",false);
		M_NewPlayer = SetMenuTable("M_NewPlayer",false);
		M_Console = SetMenuTable("M_Console",false);
		M_GamePause = SetMenuTable("M_GamePause",false);
		M_Quit = SetMenuTable("M_Quit",false);
		M_Adventure = SetMenuTable("M_Adventure",false);
		M_Arcade = SetMenuTable("M_Arcade",false);
		M_TrophyWay = SetMenuTable("M_TrophyWay",false);
		M_Relax = SetMenuTable("M_Relax",false);
		M_LevelResult = SetMenuTable("M_LevelResult",false);
		M_LevelComplete = SetMenuTable("M_LevelComplete",false);
		M_Difficulty = SetMenuTable("M_Difficulty",false);
		M_TimeIsUpTable = SetMenuTable("M_TimeIsUpTable",false);
		M_TimeIsUp = SetMenuTable("M_TimeIsUp",false);
		M_Congratulations = SetMenuTable("M_Congratulations",false);
		M_CongratulationsTable = SetMenuTable("M_CongratulationsTable",false);
		M_ArcadeTW = SetMenuTable("M_ArcadeTW",false);
		M_Mirror = SetMenuTable("M_Mirror",false);
		M_Extras = SetMenuTable("M_Extras",false);
		M_ExtrasAM = SetMenuTable("M_ExtrasAM",false);
		M_BuyNow = SetMenuTable("M_BuyNow",false);
		M_BuyNowELVINEX = SetMenuTable("M_BuyNowELVINEX",false);
		M_RateItNow = SetMenuTable("M_RateItNow",false);
		M_ResetGame = SetMenuTable("M_ResetGame",false);
		M_Credits = SetMenuTable("M_Credits",false);
		cursor = GameObject.Find("/_Menu/Cursor");

		// The piece object inside the console screen, stored in the static plane field.
		plane = M_Console.transform.Find("M_Console/piece").gameObject;

		gameplay = GameObject.Find("/_Gameplay");
		// Gameplay stays inactive until a level above 80 reactivates it in the hide-all pass.
		gameplay.SetActiveRecursively(false);

		print("O_Menu.Start | "+O_Gameplay.gameMode);
	}
	
	/// <summary>
	/// Finds a screen under /_Menu, sets it active or inactive along with its children, and returns
	/// it.
	/// </summary>
	GameObject SetMenuTable(string name,bool active){GameObject ob = GameObject.Find("/_Menu/"+name);
		ob.SetActiveRecursively(active);
		return ob;
	}

	/// <summary>
	/// Paths must be set before the settings and config loads, because both build file names from
	/// them. L_Config fills playerName before AnyPlayerHome checks it. With ourPlatform set to 5, a
	/// first run creates player 1 named "Player" and opens the main menu. Any other platform would
	/// open the new-player screen (8).
	/// </summary>
	void Awake () {
		SetPathes();
		SetPlatform();
		L_Setting();
		L_Config();
		SetUI();
		text.Load();
		if(!AnyPlayerHome()){
			switch(ourPlatform){
				case PLATFORM.MacAppStore: currentPlayer = 1;playerName[currentPlayer] = "Player";
						Player.CreateNew(1,"Player");
						Player.SetCurrent();
						menuLevel = 1;break;
				default: menuLevel = 8;break;
			}
		}else{
			menuLevel = 1;
		}
	}
	
	/// <summary>
	/// A demo build returns here, so it saves neither config nor player. Otherwise the names and
	/// settings go into the shared configHash, the hash is written to Config.plist, and the current
	/// player is saved.
	/// </summary>
	public static void S_Config(){
		if(CallNativeCode.isDemoBuild()){return;}
		Utilites.HashSet(configHash,"Player_1",playerName[1]);
		Utilites.HashSet(configHash,"Player_2",playerName[2]);
		Utilites.HashSet(configHash,"Player_3",playerName[3]);
		Utilites.HashSet(configHash,"Player_4",playerName[4]);
		
		Utilites.HashSet(configHash,"SoundVolume",soundVolume);
		Utilites.HashSet(configHash,"MusicVolume",musicVolume);
		Utilites.HashSet(configHash,"FullScreen",fullScreen);
		Utilites.HashSet(configHash,"CustomCursor",customCursor);
		Utilites.HashSet(configHash,"ShowTips",showTips);
		Utilites.HashSet(configHash,"CurrentPlayerNumber",currentPlayer);
		Utilites.HashSet(configHash,"ResolutionValue",resolutionValue);
		Utilites.HashSet(configHash,"ResolutionIndex",resolutionIndex);
		
		string fileName = pathConfig+"/"+"Config.plist";
		PListSerializer.SavePlistToFile(fileName,configHash);
		
		Player.GameplayToPlayer();
		Player.Save(currentPlayer);
	}
	
	/// <summary>
	/// When Config.plist exists, each key is read with a direct cast. A missing key gives null from
	/// the Hashtable, and the int, float and bool unboxing casts then throw. When the file is
	/// missing, S_Config writes the current defaults, which creates it.
	/// </summary>
	public static void L_Config(){
		string fileName = pathConfig+"/"+"Config.plist";
		if(System.IO.File.Exists(fileName)) {
			PListSerializer.LoadPlistFromFile(fileName,configHash);
			playerName[1] = (string)configHash["Player_1"];
			playerName[2] = (string)configHash["Player_2"];
			playerName[3] = (string)configHash["Player_3"];
			playerName[4] = (string)configHash["Player_4"];

			currentPlayer = (int)configHash["CurrentPlayerNumber"];

			soundVolume = (float)configHash["SoundVolume"];
			musicVolume = (float)configHash["MusicVolume"];
			fullScreen = (bool)configHash["FullScreen"];
			Screen.fullScreen = fullScreen;
			customCursor = (bool)configHash["CustomCursor"];
			showTips = (bool)configHash["ShowTips"];
			resolutionValue = (bool)configHash["ResolutionValue"];

			Player.Load(currentPlayer);
		}else{
			S_Config();
		}
	}
	
	/// <summary>
	/// Reads Language and BuildVersion from Load/Settings.plist under the application path. If the
	/// file is absent, language becomes English and version stays null.
	/// </summary>
	void L_Setting(){
		print ("start L_Setting()");
		O_Level.initMasTipToCadr ();
		string fileName = pathApplicationData+"/"+"Load/Settings.plist";
		System.Collections.Hashtable hashtable = new System.Collections.Hashtable();
		if(System.IO.File.Exists(fileName)) {
			PListSerializer.LoadPlistFromFile(fileName,hashtable);
			language = (string)hashtable["Language"];
			version = (string)hashtable["BuildVersion"];
		}else{
			language = "English";
		}
		print ("end L_Setting()");
	}

	/// <summary>
	/// Checks player slots 1 to 4 only. A slot counts as used when its name is not empty.
	/// </summary>
	public static bool AnyPlayerHome(){
		if(playerName[1] != string.Empty || playerName[2] != string.Empty || playerName[3] != string.Empty || playerName[4] != string.Empty){
			return true;
		}else{
			return false;
		}
	}
	
	public static string pathConfig;
	public static string pathApplicationData;
	public static string version;
	public static string language;
	/// <summary>
	/// Creates the config directory if it is missing, so that later plist saves have somewhere to
	/// write.
	/// </summary>
	public static void SetPathes(){
		pathApplicationData = PathUtils.GetAppPath();
		pathConfig = PathUtils.GetPathConfig();
		if (!System.IO.Directory.Exists(pathConfig)){
			System.IO.Directory.CreateDirectory(pathConfig); 
		}
	}

	public static int resolutionIndex = 0;

	public static bool customCursor = true;
	public static bool customCursorOLD = false;
	public static bool fullScreen = true;
	public static bool showTips = true;
	public static bool resolutionValue = false;
	public static int currentPlayer = 0;
	/// <summary>
	/// Indexed by player number 1 to 4. Index 0 is never read or saved.
	/// </summary>
	public static string[] playerName = {string.Empty,string.Empty,string.Empty,string.Empty,string.Empty};	
	/// <summary>
	/// One shared table used by both L_Config and S_Config, so keys loaded from the file stay in it
	/// when it is saved again.
	/// </summary>
	public static System.Collections.Hashtable configHash = new System.Collections.Hashtable();	

	public static float soundVolume = 0.75f;
	public static float musicVolume = 0.75f;

	public class PLATFORM { public const int Win = 1; public const int WebPlayer = 2; public const int MacAppStore = 5; public const int FBIOS = 6; }
	/// <summary>
	/// Always sets MacAppStore (5) and turns cheats off.
	/// </summary>
	public static void SetPlatform(){ourPlatform = 5;cheats = false;}
	
	public static string monoKok;
	public static string monoUok;
	
	/// <summary>
	/// Assigns fixed values to the two static strings monoKok and monoUok.
	/// </summary>
	public static void SetUI(){
		monoKok = "0000-0000-0000-0000-0000-0000";
		monoUok = "http://www.regnow.com/softsell/nph-softsell.cgi?item=00000-0";
		if(ourPlatform == 1){
		}
	}
}

using UnityEngine;

public class O_Gameplay : MonoBehaviour
{
    public static GameObject editor;										//O_Gameplay.editor;
    public static GameObject temp;												//  O_Gameplay.temp;
	public static bool gameplayIsActive;										//  O_Gameplay.gameplayIsActive

    public static bool endLevel = false, timeFreeze = false, endAdventure = false;	//  O_Gameplay.endLevel; O_Gameplay.timeFreeze; O_Gameplay.endAdventure;
    public static int itsEditor = 0;														//  O_Gameplay.itsEditor;

    public static int cursorMagicDeviceTip = 0;											//  O_Gameplay.cursorMagicDeviceTip;
	public static float playerScoreTemp, playerScoreOLD = 0,  timeFreezeTime = 0;			//  O_Gameplay.playerScoreTemp; O_Gameplay.playerScoreOLD; O_Gameplay.timeFreezeTime;
	public static int levelNumber; 														//  O_Gameplay.levelNumber;
    public static string gameMode;												//  O_Gameplay.gameMode;
    public static int playerDifficulty;											//  O_Gameplay.playerDifficulty
	public static int progressLevels; 


	public static int currentEpisode;												//  O_Gameplay.currentEpisode;

    public static int currentLevel;														//  O_Gameplay.currentLevel;
    public static float playerScore;													//  O_Gameplay.playerScore;
    public static int amountClover;														//  O_Gameplay.amountClover;
    public static int amountDagger;														//  O_Gameplay.amountDagger;
    public static int amountTorch;														//  O_Gameplay.amountTorch;
    public static int amountMagicStick;													//  O_Gameplay.amountMagicStick;
    public static int amountCouns;														//  O_Gameplay.amountCouns;
	public static int accuracyAmateurTrophy7 = 0;

    public bool levelSAR;															//  O_Gameplay.levelSAR;

	public static string unfinishedLevel=string.Empty;
    public static GameObject[] stockFieldPlane=new GameObject[257];								//  O_Gameplay.stockFieldPlane  257
    public static GameObject[] stockBonus = new GameObject[10];									//  O_Gameplay.stockBonus       10
    public static GameObject bonusPatron;													//  O_Gameplay.bonusPatron;
    public static GameObject bonusAll;														//  O_Gameplay.bonusAll;

    void Update()
    {
        if (!O_Menu.findMenuObClonesVar && !O_Menu.otherMenu)
        {
            O_Gameplay.gameplayIsActive = true;
            O_M_Console.globalAlphaD = 1;
        }
        else
        {
            O_Gameplay.gameplayIsActive = false;
            O_M_Console.globalAlphaD = 0;
        }



        if(Input.GetKeyDown(KeyCode.F1) && O_Menu.menuLevel == 100 && !O_Menu.findMenuObClonesVar && !O_Menu.findMenuObClones2Var)
        {
            O_Menu.findMenuObClonesVar = true;
            O_M_Help.U_M_Help();
            UMenu.MenuOb(null, O_Menu.M_Help, "Down", 95);
        }

        if (O_M_Console.globalAlpha == 0)
        {
            if ((levelSAR))
            {
                levelSAR = false;
                O_Level.level.SetActiveRecursively(false);
            }
            if (O_Level.level != null)
            {
                O_Level.level.SetActiveRecursively(false);
            }
        }
        else
        {
            if ((!levelSAR))
            {
                levelSAR = true;
                O_Level.level.SetActiveRecursively(true);
            }
        }

        O_M_Console.globalAlpha = Utilites.CurveValue3(O_M_Console.globalAlpha, O_M_Console.globalAlphaD, 2.2f);
        O_M_Console.globalAlpha = Utilites.FixValue(O_M_Console.globalAlpha, 0, 1);

        mat.blocks.color = new Color(1, 1, 1, O_M_Console.globalAlpha);
        mat.animDiamRed.color = new Color(1, 1, 1, O_M_Console.globalAlpha);
        mat.M_ConsoleTex.color = new Color(1, 1, 1, O_M_Console.globalAlpha);
        mat.fontConsole.color = new Color(1, 1, 1, O_M_Console.globalAlpha);

        mat.animDiamRed.color = new Color(1, 1, 1, O_M_Console.globalAlpha);

        if (Time.time - O_Level.timeCr > 1 && playerDifficulty == 2 && O_Menu.menuLevel == 100 && O_M_Console.scaleTimeBar == 0)
        {
            O_Menu.menuLevel = 97;
        }
        EndLevel();
        if(O_Menu.cheats)
        {
            O_Cheats();
        }

        if (endLevel && Time.time - O_Level.timeCr > 1f)
        {
            if (O_Menu.menuLevel == 100)
            {
                O_Menu.menuLevel = 94;
                NextLevel();
            }
        }

    }

    void NextLevel()
    {

        Player.GameplayToPlayer();
		switch(gameMode)
		{
		case "Adventure": 
			Player.adventureCurrentLevel ++;
			if(Player.adventureCurrentLevel > 60){
				endAdventure = true;
				Player.adventureCurrentLevel = 1;
				Player.trophyFounded[1] = 1;
				CallNativeCode.GC_SendAchievements("towerKey_HD",100);

			}
			break;
		case "Arcade": 
			Player.arcadeCurrentLevel ++;
			if(Player.arcadeProgressLevels < Player.arcadeCurrentLevel){
				Player.arcadeProgressLevels = Player.arcadeCurrentLevel;
			}
			if(Player.arcadeCurrentLevel > 100){
				Player.arcadeCurrentLevel = 1;
			
			}
			print ("NextLevel()" + Player.arcadeCurrentLevel);

			break;
		case "TrophyWay": 
			Player.trophywayCurrentLevel ++;
			if(Player.trophywayProgressLevels < Player.trophywayCurrentLevel){
				Player.trophywayProgressLevels = Player.trophywayCurrentLevel;
			}
			if(Player.trophywayCurrentLevel > 100){
				Player.trophywayCurrentLevel = 1;
				
			}
			break;
		}
		Player.PlayerToGameplay();

			O_Menu.S_Config();

	}

    void O_Cheats()
    {
        UMenu.ButtonLight(O_M_Console.bLevelNext, 10);
        UMenu.ButtonLight(O_M_Console.bLevelPrev, 10);
        UMenu.ButtonLight(O_M_Console.bTimePlus, 10);
        UMenu.ButtonLight(O_M_Console.bTimeMinus, 10);
        UMenu.ButtonLight(O_M_Console.bFinishLevel, 10);
		UMenu.ButtonLight(O_M_Console.bFullAmmo, 10);

        string cursorThis = "";
        float timeS = Time.deltaTime;

        if (O_Cursor.globalClickedObject)
        {
            cursorThis = O_Cursor.globalClickedObject.name;
            if (cursorThis == "bLevelNext")
            {
                O_CheatsLevelChange(1);
                O_Cursor.globalClickedObject = null;

            }

            if (cursorThis == "bLevelPrev")
            {
                O_CheatsLevelChange(-1);
                O_Cursor.globalClickedObject = null;

            }

            if (cursorThis == "bTimePlus")
            {
                O_M_Console.timeGameplay -= 40.8f * timeS;
            }
            if (cursorThis == "bTimeMinus")
            {
                O_M_Console.timeGameplay += 40.8f * timeS;
            }

            if (cursorThis == "bFinishLevel")
            {
                endLevel = true;
                O_Cursor.globalClickedObject = null;
            }
            if (cursorThis == "bFullAmmo")
            {
                amountClover += 11;
                amountDagger += 11;
                amountTorch += 11;
                amountMagicStick += 11;
                amountCouns += 1;
                O_Cursor.globalClickedObject = null;
            }
        }

        if (Input.GetKeyDown(KeyCode.F4))
        {
            O_Audio.OnIOSFocus();
        }
        if(Input.GetKeyDown(KeyCode.F5))
        {
            itsEditor = 0;
        }
        if (Input.GetKeyDown(KeyCode.F6))
        {
            itsEditor = 1;
        }

        switch (itsEditor)
        {
		case 0: editor.SetActiveRecursively(false); break;
		case 1: editor.SetActiveRecursively(true); break;
		}
    }

    void O_CheatsLevelChange(int val)
	{

		switch(gameMode)
		{
		case "Adventure": 
			Player.adventureCurrentLevel += val;
		    Player.adventureCurrentLevel = (int)Utilites.FixValue(Player.adventureCurrentLevel, 1, 60);

			break;
		case "Arcade": 
			Player.arcadeCurrentLevel += val;
			Player.arcadeCurrentLevel = (int)Utilites.FixValue(Player.arcadeCurrentLevel, 1, 100);
			break;
		case "TrophyWay": 
			Player.trophywayCurrentLevel += val;
			Player.trophywayCurrentLevel = (int)Utilites.FixValue(Player.trophywayCurrentLevel, 1, 100);

			break;
		}
		currentLevel = levelNumber;
		O_Editor.ReloadLevel();
    }

    void EndLevel()
    {
        endLevel = true;
        if (O_M_LevelResult.timeSpent < 1d)
        {
        }

        if (!O_M_Console.taskLevel1_Part)
        {
            endLevel = false;
        }
	
        if (!O_M_Console.taskLevel2_Part)
        {
            endLevel = false;
        }
        if (!O_M_Console.taskLevel3_1_Part)
        {
            endLevel = false;
        }
        if (!O_M_Console.taskLevel3_2_Part)
        {
            endLevel = false;
        }
        if (!O_M_Console.taskLevel3_3_Part)
        {
            endLevel = false;
        }
        if (O_Level.artifactHave)
        {
            endLevel = false;
        }
        if (Time.time - O_Level.timeCr < 2f)
        {
            endLevel = false;
        }
    }
	void Start () 
	{
        itsEditor = 0;

        levelSAR = true;
        endLevel = false;

        editor = GameObject.Find("_Gameplay/Editor");
        editor.SetActiveRecursively(false);

    }

	void Awake () 
	{
		mat.blocks = Resources.Load("Menu/Texture/Blocks", typeof(Material)) as Material;

		temp=gameObject.transform.Find("Temporary").gameObject;															//  temp


        for (int i = 1; i <= 256; i++)
        {
            stockFieldPlane[i] = Create.PlaneU(1, -1, i);
            stockFieldPlane[i].name = "stockFieldPlane" + i;
            stockFieldPlane[i].transform.parent = temp.transform;

            stockFieldPlane[i].transform.localPosition = new Vector3(-100, 0, 0);

        }

        bonusAll = Resources.Load("Bonuses/Prefabs/BonusAll") as UnityEngine.GameObject;
        bonusPatron = Resources.Load("Bonuses/Prefabs/BonusPatron") as UnityEngine.GameObject;

    }

    void OnGUI()
    {
    }
}

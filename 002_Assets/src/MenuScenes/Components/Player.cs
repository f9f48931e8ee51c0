/*
 * Keeps a profile's progress for three game modes (arcade, adventure, trophy way) in static
 * fields. It copies the active mode's set into O_Gameplay before play and back out afterwards, and
 * stores all three sets plus nine trophy flags in a plist under a per-profile folder. CreateNew
 * and Reset fill in defaults, then push them to O_Gameplay and call O_Menu.S_Config. SetCurrent
 * reads the chosen profile from disk. GameplayToPlayer pulls results back, and Save writes them
 * through playerHash[n]; both must run for play results to reach the file.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Every field and most methods are static, so all instances share one set of progress values. Only
/// Awake touches the component instance.
/// </summary>
public class Player : MonoBehaviour
{
   
	//	PList
	public static Hashtable[] playerHash = new Hashtable[5];
	/// <summary>
	/// Reset and CreateNew start difficulty, progress, episode and level at 1, score and coins at
	/// 0, and the four item amounts at -1. The adventure and trophy way groups below use the same
	/// defaults.
	/// </summary>
	public static int arcadeDifficulty = 0, arcadeProgressLevels = 0, arcadeCurrentEpisode = 0, arcadeCurrentLevel = 0, arcadeScore = 0;
	public static int arcadeAmountClover = 0, arcadeAmountDagger = 0, arcadeAmountTorch = 0, arcadeAmountMagicStick = 0, arcadeAmountCouns = 0;
	public static string arcadeUnfinishedLevel = string.Empty;

	public static int adventureDifficulty = 0, adventureProgressLevels = 0, adventureCurrentEpisode = 0, adventureCurrentLevel = 0, adventureScore = 0;
	public static int adventureAmountClover = 0, adventureAmountDagger = 0, adventureAmountTorch = 0, adventureAmountMagicStick = 0, adventureAmountCouns = 0;
	public static string adventureUnfinishedLevel = string.Empty;


	public static int trophywayDifficulty = 0, trophywayProgressLevels = 0, trophywayCurrentEpisode = 0, trophywayCurrentLevel = 0, trophywayScore = 0;
	public static int trophywayAmountClover = 0, trophywayAmountDagger = 0, trophywayAmountTorch = 0, trophywayAmountMagicStick = 0, trophywayAmountCouns = 0;
	public static string trophywayUnfinishedLevel = string.Empty;
	/// <summary>
	/// Nine trophy entries stored under the keys trophyFounded_0 to trophyFounded_8. CreateNew
	/// zeroes them, but Reset leaves them as they are.
	/// </summary>
	public static int[] trophyFounded = new int[9];

    void Update()
    {
         
    }
	
	/// <summary>
	/// Restores defaults for all three modes in memory only; nothing is written to disk here. It
	/// then pushes the active mode's values to O_Gameplay before O_Menu.S_Config runs, so gameplay
	/// sees the reset values.
	/// </summary>
	public static void Reset()
	{
		MonoBehaviour.print("Reset player");
		arcadeDifficulty = 1;
		arcadeProgressLevels = 1;
		arcadeCurrentEpisode = 1;
		arcadeCurrentLevel = 1;
		arcadeScore = 0;
		arcadeAmountClover = -1;
		arcadeAmountDagger = -1;
		arcadeAmountTorch = -1;
		arcadeAmountMagicStick = -1;
		arcadeAmountCouns = 0;
		arcadeUnfinishedLevel = string.Empty;

		adventureDifficulty = 1;
		adventureProgressLevels = 1;
		adventureCurrentEpisode = 1;
		adventureCurrentLevel = 1;
		adventureScore = 0;
		adventureAmountClover = -1;
		adventureAmountDagger = -1;
		adventureAmountTorch = -1;
		adventureAmountMagicStick = -1;
		adventureAmountCouns = 0;
		adventureUnfinishedLevel = string.Empty;

		trophywayDifficulty = 1;
		trophywayProgressLevels = 1;
		trophywayCurrentEpisode = 1;
		trophywayCurrentLevel = 1;
		trophywayScore = 0;
		trophywayAmountClover = -1;
		trophywayAmountDagger = -1;
		trophywayAmountTorch = -1;
		trophywayAmountMagicStick = -1;
		trophywayAmountCouns = 0;
		trophywayUnfinishedLevel = string.Empty;

		
		PlayerToGameplay();
		O_Menu.S_Config();
	}
	
	/// <summary>
	/// Sets up a new profile in slot number. For example, number 2 and name Ann create the folder
	/// Player_2_Ann under O_Menu.pathConfig, the same folder Save and Load build.
	/// Directory.CreateDirectory does not fail if the folder already exists. The name and current
	/// slot are set before the defaults, so later Save calls target this profile.
	/// </summary>
	public static void CreateNew(int number, string name)
	{
		System.IO.Directory.CreateDirectory(O_Menu.pathConfig + "/" + "Player_"+number+"_"+name);
		
		O_Menu.playerName[number] = name;
		O_Menu.currentPlayer = number;
		
		MonoBehaviour.print("CreateNew");
		arcadeDifficulty = 1;
		arcadeProgressLevels = 1;
		arcadeCurrentEpisode = 1;
		arcadeCurrentLevel = 1;
		arcadeScore = 0;
		arcadeAmountClover = -1;
		arcadeAmountDagger = -1;
		arcadeAmountTorch = -1;
		arcadeAmountMagicStick = -1;
		arcadeAmountCouns = 0;
		arcadeUnfinishedLevel = string.Empty;

		adventureDifficulty = 1;
		adventureProgressLevels = 1;
		adventureCurrentEpisode = 1;
		adventureCurrentLevel = 1;
		adventureScore = 0;
		adventureAmountClover = -1;
		adventureAmountDagger = -1;
		adventureAmountTorch = -1;
		adventureAmountMagicStick = -1;
		adventureAmountCouns = 0;
		adventureUnfinishedLevel = string.Empty;

		trophywayDifficulty = 1;
		trophywayProgressLevels = 1;
		trophywayCurrentEpisode = 1;
		trophywayCurrentLevel = 1;
		trophywayScore = 0;
		trophywayAmountClover = -1;
		trophywayAmountDagger = -1;
		trophywayAmountTorch = -1;
		trophywayAmountMagicStick = -1;
		trophywayAmountCouns = 0;
		trophywayUnfinishedLevel = string.Empty;
        
		// Clears all nine trophy entries, which Reset does not do.
		for (int i = 0; i < 9; i++)
		{
			trophyFounded[i] = 0;
		}

		PlayerToGameplay();
		O_Menu.S_Config();
	}

	/// <summary>
	/// Updates the welcome label only if it exists, then reads the current slot from disk. It does
	/// not call PlayerToGameplay, so O_Gameplay keeps its old values until something pushes them.
	/// </summary>
	public static void SetCurrent()
	{
		if(O_M_Menu.playerNameM != null) Utilites.U_Text(O_M_Menu.playerNameM, O_M_Menu.stringWelcome+O_Menu.playerName[O_Menu.currentPlayer]);
		MonoBehaviour.print("SetCurrent");
		Load(O_Menu.currentPlayer);
	}
	
	/// <summary>
	/// Copies the stored values for O_Gameplay.gameMode into O_Gameplay. It first recalculates that
	/// mode's episode from its level, at 15 levels per episode for Adventure and 20 for Arcade and
	/// TrophyWay.
	/// </summary>
	public static void PlayerToGameplay()
	{
		MonoBehaviour.print("PlayerToGameplay");
		
		switch(O_Gameplay.gameMode)
		{
			case "Adventure":
				// Rounds up, so level 15 gives episode 1 and level 16 gives 16/15 ≈ 1.07, which
				// becomes 2. Level 0 gives episode 0.
				adventureCurrentEpisode = (int)Mathf.Ceil((float)adventureCurrentLevel/15.0f);
				break;
			case "Arcade":
				// With 20 per episode, level 40 is episode 2 and level 41 is episode 3.
				arcadeCurrentEpisode = (int)Mathf.Ceil((float)arcadeCurrentLevel/20.0f);
				break;
			case "TrophyWay":
				trophywayCurrentEpisode = (int)Mathf.Ceil((float)trophywayCurrentLevel/20.0f);
				break;
		}
		
		// Runs whatever the mode is, and only for adventure: progress is raised to the current
		// level and never lowered. For example, current level 7 with progress 5 sets progress to
		// 7.
		if(adventureCurrentLevel > adventureProgressLevels)
			adventureProgressLevels = adventureCurrentLevel;
		
		// If the mode string matches none of the three cases, no fields are copied, but
		// playerScoreTemp below is still set from O_Gameplay's existing score.
		switch(O_Gameplay.gameMode)
		{
			case "Adventure":
				O_Gameplay.playerDifficulty = adventureDifficulty;
				O_Gameplay.progressLevels = adventureProgressLevels;
				O_Gameplay.currentEpisode = adventureCurrentEpisode;
				O_Gameplay.currentLevel = adventureCurrentLevel;
				O_Gameplay.playerScore = adventureScore;
			
				O_Gameplay.amountClover = adventureAmountClover;
				O_Gameplay.amountDagger = adventureAmountDagger;
				O_Gameplay.amountTorch = adventureAmountTorch;
				O_Gameplay.amountMagicStick = adventureAmountMagicStick;
				O_Gameplay.amountCouns = adventureAmountCouns;
				
				O_Gameplay.unfinishedLevel = adventureUnfinishedLevel;
				
				break;
			case "Arcade":
				O_Gameplay.playerDifficulty = arcadeDifficulty;
				O_Gameplay.progressLevels = arcadeProgressLevels;
				O_Gameplay.currentEpisode = arcadeCurrentEpisode;
				O_Gameplay.currentLevel = arcadeCurrentLevel;
				O_Gameplay.playerScore = arcadeScore;
			
				O_Gameplay.amountClover = arcadeAmountClover;
				O_Gameplay.amountDagger = arcadeAmountDagger;
				O_Gameplay.amountTorch = arcadeAmountTorch;
				O_Gameplay.amountMagicStick = arcadeAmountMagicStick;
				O_Gameplay.amountCouns = arcadeAmountCouns;
			
				O_Gameplay.unfinishedLevel = arcadeUnfinishedLevel;
				
				break;
			case "TrophyWay":
				O_Gameplay.playerDifficulty = trophywayDifficulty;
				O_Gameplay.progressLevels = trophywayProgressLevels;
				O_Gameplay.currentEpisode = trophywayCurrentEpisode;
				O_Gameplay.currentLevel = trophywayCurrentLevel;
				O_Gameplay.playerScore = trophywayScore;
			
				O_Gameplay.amountClover = trophywayAmountClover;
				O_Gameplay.amountDagger = trophywayAmountDagger;
				O_Gameplay.amountTorch = trophywayAmountTorch;
				O_Gameplay.amountMagicStick = trophywayAmountMagicStick;
				O_Gameplay.amountCouns = trophywayAmountCouns;
				
				O_Gameplay.unfinishedLevel = trophywayUnfinishedLevel;
				
				break;
		}
		// Snapshot of the score as gameplay starts, kept separately from the score that play
		// changes.
		O_Gameplay.playerScoreTemp =  O_Gameplay.playerScore; 
	}
	
	
	/// <summary>
	/// The reverse of PlayerToGameplay for the active mode; it changes memory only, so Save must
	/// follow to persist. Each branch is skipped when O_Gameplay.currentEpisode is 0, which leaves
	/// the stored values untouched. Unlike PlayerToGameplay, progress is taken as given and the
	/// episode is not recalculated.
	/// </summary>
	public static void GameplayToPlayer()
	{
		MonoBehaviour.print("GameplayToPlayer | "+O_Gameplay.gameMode);
		
		switch(O_Gameplay.gameMode)
		{
			case "Adventure":
				if(O_Gameplay.currentEpisode != 0)
				{
					adventureDifficulty = O_Gameplay.playerDifficulty;
					adventureProgressLevels = O_Gameplay.progressLevels;
					adventureCurrentEpisode = O_Gameplay.currentEpisode;
					adventureCurrentLevel = O_Gameplay.currentLevel;
					// The score is rounded up to a whole number, so 120.2 would be stored as 121.
					// That rounded value is submitted to the leaderboard on every successful copy,
					// not only when it improves.
					adventureScore = (int)Mathf.Ceil(O_Gameplay.playerScore);
					CallNativeCode.GC_SendLeaderboard("Adventure", adventureScore);
					
					adventureAmountClover = O_Gameplay.amountClover;
					adventureAmountDagger = O_Gameplay.amountDagger;
					adventureAmountTorch = O_Gameplay.amountTorch;
					adventureAmountMagicStick = O_Gameplay.amountMagicStick;
					adventureAmountCouns = O_Gameplay.amountCouns;
					
					adventureUnfinishedLevel = O_Gameplay.unfinishedLevel;
				}
				break;
			case "Arcade":
				if(O_Gameplay.currentEpisode != 0)
				{
					arcadeDifficulty = O_Gameplay.playerDifficulty;
					arcadeProgressLevels = O_Gameplay.progressLevels;
					arcadeCurrentEpisode = O_Gameplay.currentEpisode;
					arcadeCurrentLevel = O_Gameplay.currentLevel;
					arcadeScore = (int)Mathf.Ceil(O_Gameplay.playerScore);
					CallNativeCode.GC_SendLeaderboard("Arcade", arcadeScore);

					arcadeAmountClover = O_Gameplay.amountClover;
					arcadeAmountDagger = O_Gameplay.amountDagger;
					arcadeAmountTorch = O_Gameplay.amountTorch;
					arcadeAmountMagicStick = O_Gameplay.amountMagicStick;
					arcadeAmountCouns = O_Gameplay.amountCouns;
					
					arcadeUnfinishedLevel = O_Gameplay.unfinishedLevel;
				}
				break;
			case "TrophyWay":
				if(O_Gameplay.currentEpisode != 0)
				{
					trophywayDifficulty = O_Gameplay.playerDifficulty;
					trophywayProgressLevels = O_Gameplay.progressLevels;
					trophywayCurrentEpisode = O_Gameplay.currentEpisode;
					trophywayCurrentLevel = O_Gameplay.currentLevel;
					trophywayScore = (int)Mathf.Ceil(O_Gameplay.playerScore);
					CallNativeCode.GC_SendLeaderboard("TrophyWay", trophywayScore);

					trophywayAmountClover = O_Gameplay.amountClover;
					trophywayAmountDagger = O_Gameplay.amountDagger;
					trophywayAmountTorch = O_Gameplay.amountTorch;
					trophywayAmountMagicStick = O_Gameplay.amountMagicStick;
					trophywayAmountCouns = O_Gameplay.amountCouns;
					
					trophywayUnfinishedLevel = O_Gameplay.unfinishedLevel;
				}
				break;
		}
	}

	/// <summary>
	/// First reports the end of a level through CallNativeCode.FA_EndLevel, with the mode, a fixed
	/// 1, and the episode and level cast to uint. That report is sent even when the save below is
	/// skipped. Writing happens only when O_Menu.currentPlayer is nonzero and slot n has a
	/// non-empty name.
	/// </summary>
	public static void Save(int n)
	{
		CallNativeCode.FA_EndLevel(O_Gameplay.gameMode, 1, (uint)O_M_BG.episode, (uint)O_Level.curLevel);
		Debug.Log("FLURRY END "+O_Gameplay.gameMode+" "+(uint)O_M_BG.episode+""+(uint)O_Level.curLevel);
		
		if(O_Menu.currentPlayer != 0 && O_Menu.playerName[n] != string.Empty)
		{
			MonoBehaviour.print("start Player.Save()");
			MonoBehaviour.print("Save player "+O_Menu.currentPlayer+" "+O_Menu.playerName[n]);
			// Each key is the field's own name, and these keys must match the ones Load reads back
			// exactly. Renaming one on only one side breaks loading.
			Utilites.HashSet(playerHash[n], "arcadeDifficulty", arcadeDifficulty);
			Utilites.HashSet(playerHash[n], "arcadeProgressLevels", arcadeProgressLevels);
			Utilites.HashSet(playerHash[n], "arcadeCurrentEpisode", arcadeCurrentEpisode);
			Utilites.HashSet(playerHash[n], "arcadeCurrentLevel", arcadeCurrentLevel);
			Utilites.HashSet(playerHash[n], "arcadeScore", arcadeScore);
			
			Utilites.HashSet(playerHash[n], "arcadeAmountClover", arcadeAmountClover);
			Utilites.HashSet(playerHash[n], "arcadeAmountDagger", arcadeAmountDagger);
			Utilites.HashSet(playerHash[n], "arcadeAmountTorch", arcadeAmountTorch);
			Utilites.HashSet(playerHash[n], "arcadeAmountMagicStick", arcadeAmountMagicStick);
			Utilites.HashSet(playerHash[n], "arcadeAmountCouns", arcadeAmountCouns);
			
			Utilites.HashSet(playerHash[n], "arcadeUnfinishedLevel", arcadeUnfinishedLevel);
			
			Utilites.HashSet(playerHash[n], "adventureDifficulty", adventureDifficulty);
			Utilites.HashSet(playerHash[n], "adventureProgressLevels", adventureProgressLevels);
			Utilites.HashSet(playerHash[n], "adventureCurrentEpisode", adventureCurrentEpisode);
			Utilites.HashSet(playerHash[n], "adventureCurrentLevel", adventureCurrentLevel);
			Utilites.HashSet(playerHash[n], "adventureScore", adventureScore);
			
			Utilites.HashSet(playerHash[n], "adventureAmountClover", adventureAmountClover);
			Utilites.HashSet(playerHash[n], "adventureAmountDagger", adventureAmountDagger);
			Utilites.HashSet(playerHash[n], "adventureAmountTorch", adventureAmountTorch);
			Utilites.HashSet(playerHash[n], "adventureAmountMagicStick", adventureAmountMagicStick);
			Utilites.HashSet(playerHash[n], "adventureAmountCouns", adventureAmountCouns);
			
			Utilites.HashSet(playerHash[n], "adventureUnfinishedLevel", adventureUnfinishedLevel);
			
			Utilites.HashSet(playerHash[n], "trophywayDifficulty", trophywayDifficulty);
			Utilites.HashSet(playerHash[n], "trophywayProgressLevels", trophywayProgressLevels);
			Utilites.HashSet(playerHash[n], "trophywayCurrentEpisode", trophywayCurrentEpisode);
			Utilites.HashSet(playerHash[n], "trophywayCurrentLevel", trophywayCurrentLevel);
			Utilites.HashSet(playerHash[n], "trophywayScore", trophywayScore);
			
			Utilites.HashSet(playerHash[n], "trophywayAmountClover", trophywayAmountClover);
			Utilites.HashSet(playerHash[n], "trophywayAmountDagger", trophywayAmountDagger);
			Utilites.HashSet(playerHash[n], "trophywayAmountTorch", trophywayAmountTorch);
			Utilites.HashSet(playerHash[n], "trophywayAmountMagicStick", trophywayAmountMagicStick);
			Utilites.HashSet(playerHash[n], "trophywayAmountCouns", trophywayAmountCouns);
			
			Utilites.HashSet(playerHash[n], "trophywayUnfinishedLevel", trophywayUnfinishedLevel);
			
			MonoBehaviour.print("SaveD player ");
			// Only logs a marker when the adventure episode is 0; no state changes.
			if(adventureCurrentEpisode == 0)
			{
			 MonoBehaviour.print("BLAAAAAAAAAAAAA!!!!!!!!!!!!!!");
			}
			
			for (int i = 0; i < 9; i++)
			{
				Utilites.HashSet(playerHash[n], "trophyFounded_"+i, trophyFounded[i]);
			}
				
			// For example, n = 2 with the name Ann gives pathConfig/Player_2_Ann/Player.plist,
			// inside the folder that CreateNew made.
			string path = O_Menu.pathConfig+"/"+"Player_"+n+"_"+O_Menu.playerName[n]+"/"+"Player.plist";
				
			PListSerializer.SavePlistToFile(path, playerHash[n]);
			
			
			MonoBehaviour.print("end Player.Save()");
		}
	}
	
	/// <summary>
	/// Loads slot n from its plist into the static fields for all three modes and the trophies. It
	/// skips everything when the slot name is empty. It does not push the values to O_Gameplay.
	/// </summary>
	public static void Load(int n)
	{
		if(O_Menu.playerName[n] != string.Empty)
		{
			string path = O_Menu.pathConfig+"/"+"Player_"+n+"_"+O_Menu.playerName[n]+"/"+"Player.plist";

			// A fresh table replaces the slot, so keys from an earlier load or save do not
			// survive.
			playerHash[n] = new Hashtable();
			MonoBehaviour.print("Load player | "+O_Gameplay.gameMode);
			PListSerializer.LoadPlistFromFile(path, playerHash[n]);
			
            // Each lookup must find its key holding a boxed int, or a string for the
            // UnfinishedLevel keys. A missing key returns null, and unboxing null to int throws,
            // which stops the load partway.
            arcadeDifficulty = (int)playerHash[n]["arcadeDifficulty"];
			arcadeProgressLevels = (int)playerHash[n]["arcadeProgressLevels"];
            arcadeCurrentEpisode = (int)playerHash[n]["arcadeCurrentEpisode"];

			arcadeCurrentLevel = (int)playerHash[n]["arcadeCurrentLevel"];
            arcadeScore = (int)playerHash[n]["arcadeScore"];
			
			arcadeAmountClover = (int)playerHash[n]["arcadeAmountClover"];
			arcadeAmountDagger = (int)playerHash[n]["arcadeAmountDagger"];
			arcadeAmountTorch = (int)playerHash[n]["arcadeAmountTorch"];
			arcadeAmountMagicStick = (int)playerHash[n]["arcadeAmountMagicStick"];
			arcadeAmountCouns = (int)playerHash[n]["arcadeAmountCouns"];
			
			arcadeUnfinishedLevel = (string)playerHash[n]["arcadeUnfinishedLevel"];
			
            adventureDifficulty = (int)playerHash[n]["adventureDifficulty"];
			
			adventureProgressLevels = (int)playerHash[n]["adventureProgressLevels"];
            adventureCurrentEpisode = (int)playerHash[n]["adventureCurrentEpisode"];

			adventureCurrentLevel = (int)playerHash[n]["adventureCurrentLevel"];
            adventureScore = (int)playerHash[n]["adventureScore"];
			
			adventureAmountClover = (int)playerHash[n]["adventureAmountClover"];
			adventureAmountDagger = (int)playerHash[n]["adventureAmountDagger"];
			adventureAmountTorch = (int)playerHash[n]["adventureAmountTorch"];
			adventureAmountMagicStick = (int)playerHash[n]["adventureAmountMagicStick"];
			adventureAmountCouns = (int)playerHash[n]["adventureAmountCouns"];
			
			adventureUnfinishedLevel = (string)playerHash[n]["adventureUnfinishedLevel"];
			
            trophywayDifficulty = (int)playerHash[n]["trophywayDifficulty"];
			trophywayProgressLevels = (int)playerHash[n]["trophywayProgressLevels"];
            trophywayCurrentEpisode = (int)playerHash[n]["trophywayCurrentEpisode"];

			trophywayCurrentLevel = (int)playerHash[n]["trophywayCurrentLevel"];
            trophywayScore = (int)playerHash[n]["trophywayScore"];
			
			trophywayAmountClover = (int)playerHash[n]["trophywayAmountClover"];
			trophywayAmountDagger = (int)playerHash[n]["trophywayAmountDagger"];
			trophywayAmountTorch = (int)playerHash[n]["trophywayAmountTorch"];
			trophywayAmountMagicStick = (int)playerHash[n]["trophywayAmountMagicStick"];
			trophywayAmountCouns = (int)playerHash[n]["trophywayAmountCouns"];
			
			trophywayUnfinishedLevel = (string)playerHash[n]["trophywayUnfinishedLevel"];
			
			// Reads the same nine trophyFounded_ keys that Save writes.
			for (int i = 0; i < 9; i++)
			{
				trophyFounded[i] = (int)playerHash[n]["trophyFounded_"+i];
			}
			MonoBehaviour.print("Load player (end) | "+O_Gameplay.gameMode);
		}
	}
	
	/// <summary>
	/// Allocates table slots 1 to 4; slot 0 stays null unless Load(0) fills it. Because the array
	/// is static, each Awake on any instance replaces these tables, dropping entries written since
	/// the last save.
	/// </summary>
	void Awake()
	{
		// Create Hash;
		for(int i = 1; i <= 4; i++)
		{
			playerHash[i] = new Hashtable();
		}
	}

	void Start()
	{
		
	}
	
}

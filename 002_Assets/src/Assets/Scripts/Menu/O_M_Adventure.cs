/*
 * Drives the adventure-mode menu screen frame by frame: it works out the current episode and the
 * level within it from Player.adventureCurrentLevel, fades that episode's princess in, then shows
 * either an intro table or a map with a lit path and an animated butterfly, and reacts to the
 * clicks that O_Cursor publishes. Start must run before anything else, because it finds the child
 * objects, allocates the static alpha arrays and clones the fifteen path particles. U_M_Adventure
 * resets the shared static state each time the screen is entered. O_ButtonNextPlay recomputes
 * episodeLevel, which the title, table, map and cheat code all read later in the same Update.
 */
using UnityEngine;

public class O_M_Adventure : MonoBehaviour
{
	/// <summary>
	/// Child object names for the buttons; O_Clicked and O_Cheats compare clicked object names
	/// against them, so renaming a child breaks its button.
	/// </summary>
	public const string bCloseName = "bClose";
	public const string bNextName = "bNext";
	public const string bPlayName = "bPlay";
	public const string bLevelNextName = "bLevelNext";
	public const string bLevelPrevName = "bLevelPrev";
	/// <summary>
	/// Path prefix for children found under the M_Adventure node; textTable labels and the title
	/// are looked up without it.
	/// </summary>
	string menuChildName = "M_Adventure/";
	
	public GameObject bClose;
	public GameObject bMirror;
	
	public GameObject title;
	public GameObject diamL;
	public GameObject diamR;
	/// <summary>
	/// Slots 1 to 15 hold the path particles cloned in Start; slot 0 is never filled.
	/// </summary>
	public static GameObject[] particles = new GameObject[16];
	public static GameObject[] princess = new GameObject[6];
	public static GameObject[] map = new GameObject[6];
	public static GameObject[] table = new GameObject[6];
	
	public static GameObject bNext;
	public GameObject butterfly;
	
	public static GameObject[] textTable = new GameObject[6];
	public static GameObject bPlay;
	
	// Cheats Buttons
	public static GameObject bLevelNext;
	public static GameObject bLevelPrev;
	
	string clickedName;
	
	/// <summary>
	/// Current alphas indexed by episode (1 to 4 are looped over), each eased toward the matching D
	/// array's target every frame by Utilites.CurveValue3.
	/// </summary>
	public static float[] alphaPrinc; // Array
	public static float[] alphaPrincD; // Array
	public static float[] alphaMap; // Array
	public static float[] alphaMapD; // Array
	public static float[] alphaTable; // Array
	public static float[] alphaTableD; // Array
	/// <summary>
	/// Shared alpha for both path particle materials and the butterfly material, eased toward
	/// alphaPartD.
	/// </summary>
	public static float alphaPart;
	public static float alphaPartD;
	/// <summary>
	/// Rate passed to CurveValue3 for every fade on this screen.
	/// </summary>
	float alphaSpeed = 0.8f;
	
	/// <summary>
	/// Level within the current episode, 1 to 15 for levels 1 to 60, set by O_ButtonNextPlay.
	/// </summary>
	public static int episodeLevel;
	float speed;
	float scale, scaleD;
	float pitch, pitchD;
	string season;
	string titleTextAdd;
	/// <summary>
	/// Set when Next is clicked; it switches the first level of an episode from the table view to
	/// the map view and swaps the Next button for Play.
	/// </summary>
	public static bool nextButton;
	/// <summary>
	/// Last title season text; setting it to "for update" differs from the season text so the next
	/// O_Title call rewrites the title.
	/// </summary>
	public static string seasonOLD;
	
	// --------------------------------- Void Update ------------------------------
	void Update ()
	{
		// Cheats
		if (O_Menu.cheats == true)
		{
			// Cheats run first, so a level change is applied before O_ButtonNextPlay and O_Title
			// read the level later in this frame.
			O_Cheats();
		}
		
		// Gameplay Type
		O_Gameplay.gameMode = "Adventure";

		// Button Light
		UMenu.ButtonLight(bClose, 1);
		UMenu.ButtonLight(bNext, 1);
		UMenu.ButtonLight(bPlay, 1);
		
		// Play or Next Button
		O_ButtonNextPlay();
		
		// Click Object
		if (O_Cursor.globalClickedObject)
		{
			// O_Cursor keeps globalClickedObject for about 0.2 s unless a handler clears it, so
			// each handler below nulls it to act only once per click.
			O_Clicked(O_Cursor.globalClickedObject.name);
		}
		
		// Rotate Animation Diam
		Utilites.RotateAnimDiam(gameObject, 1);
		
		// Change Title
		O_Title();
		
		// Change Princess and others
		O_Princes();
	}

	// --------------------------------- Void O_Cheats --------------------------------	
	void O_Cheats()
	{
		// Cheats Buttons
		UMenu.ButtonLight(bLevelNext, 10);
		UMenu.ButtonLight(bLevelPrev, 10);
		
		// Current Level
		if (O_Cursor.globalClickedObject)
		{
			// This local hides the field of the same name; clearing globalClickedObject after a
			// cheat click keeps O_Clicked from also seeing it in this frame.
			string clickedName = O_Cursor.globalClickedObject.name;
			if (clickedName == bLevelNextName)
			{
				// Levels wrap around: next from 60 goes to 1, and previous from 1 goes to 60.
				if (Player.adventureCurrentLevel < 60)
				{
					Player.adventureCurrentLevel++;
				}
				else
				{
					Player.adventureCurrentLevel = 1;
				}
				seasonOLD = "for update";
				O_Cursor.globalClickedObject = null;
			}
			if (clickedName == bLevelPrevName)
			{
				if (Player.adventureCurrentLevel > 1)
				{
					Player.adventureCurrentLevel--;
				}
				else
				{
					Player.adventureCurrentLevel = 60;
				}
				seasonOLD = "for update";
				O_Cursor.globalClickedObject = null;
			}
		}
		
		// Set Way Part Position
		SetWayPartPosition();
		
		// Title Text Add
		titleTextAdd = string.Empty;
		// With the state settled at level 17 (episode 2, episodeLevel 2) this gives " 2/2
		// Level-17", appended to the season text in O_Title.
		titleTextAdd = " " + Player.adventureCurrentEpisode + "/" + episodeLevel + "   " + "Level-" + Player.adventureCurrentLevel;
	}
	
	// --------------------------------- Void O_Title --------------------------------	
	void O_Title()
	{
		// Picks the season string from the episode computed on an earlier pass; other episode
		// values leave season unchanged.
		switch (Player.adventureCurrentEpisode)
		{
		case 1 : season = (string)text.tips["seasonSPRING"]; break;
		case 2 : season = (string)text.tips["seasonSUMMER"]; break;
		case 3 : season = (string)text.tips["seasonAUTUMN"]; break;
		case 4 : season = (string)text.tips["seasonWINTER"]; break;
		case 5 : season = (string)text.tips["seasonSnowQueen"]; break;
		}
		
		// Change Title Level
		Player.adventureCurrentEpisode = (int) Mathf.Ceil(Player.adventureCurrentLevel/15f);
		// The episode has just been recomputed as ceil(level / 15), so level 15 gives 1 and level
		// 16 gives 2. The title is rewritten only when the season text changes or seasonOLD has
		// been set to force a refresh.
		if (season != seasonOLD)
		{
			seasonOLD = season;
			Utilites.U_Text(title, season + titleTextAdd);
		}
	}

	// --------------------------------- Void O_Princes -------------------------------
	void O_Princes()
	{
		// All four princess targets drop to 0 and only the current episode's target goes to 1, so
		// switching episodes cross-fades the old princess out and the new one in.
		for(int i = 1; i <= 4; i++)
		{
			alphaPrincD[i] = 0f;
		}
		alphaPrincD[Player.adventureCurrentEpisode] = 1f;
		
		for(int i = 1; i <= 4; i++)
		{
			alphaPrinc[i] = Utilites.CurveValue3(alphaPrinc[i], alphaPrincD[i], alphaSpeed);
			princess[i].renderer.material.color = new Color(1f, 1f, 1f, alphaPrinc[i]);
			// A princess whose alpha is exactly 0 has its renderer disabled; any nonzero alpha
			// turns it back on.
			if (alphaPrinc[i] == 0)
			{
				princess[i].renderer.enabled = false;
			}
			else
			{
				princess[i].renderer.enabled = true;
			}
		}
		
		// The path and butterfly target is cleared on every frame and is raised again only inside
		// O_Map.
		alphaPartD = 0f;
		// The table or map is updated only once the current princess has reached full alpha.
		if (alphaPrinc[Player.adventureCurrentEpisode] == 1f)
		{
			// Works with table
			O_Table();
		
			// Works with map
			O_Map();
		}
	}
	
	// --------------------------------- Void O_Table -------------------------------
	void O_Table()
	{
		for(int i = 1; i <= 4; i++)
		{
			alphaTableD[i] = 0f;
		}
		// The table shows only on an episode's first level before Next is pressed, which is the
		// opposite of the condition in O_Map, so the two views never both target 1.
		if (episodeLevel == 1 && !nextButton)
		{
			alphaTableD[Player.adventureCurrentEpisode] = 1f;
		}
		
		for(int i = 1; i <= 4; i++)
		{
			// Table
			alphaTable[i] = Utilites.CurveValue3(alphaTable[i], alphaTableD[i], alphaSpeed);
			table[i].renderer.material.color = new Color(1f, 1f, 1f, alphaTable[i]);
			// Each table label fades and switches its renderer on or off together with its table
			// background.
			textTable[i].renderer.material.color = new Color(1f, 1f, 1f, alphaTable[i]);
			if (alphaTable[i] == 0)
			{
				table[i].renderer.enabled = false;
				textTable[i].renderer.enabled = false;
			}
			else
			{
				table[i].renderer.enabled = true;
				textTable[i].renderer.enabled = true;
			}
		}
	}
	
	// --------------------------------- Void O_Map --------------------------------	
	void O_Map()
	{
		for(int i = 1; i <= 4; i++)
		{
			alphaMapD[i] = 0f;
		}
		// Any later level, or the first level after Next, shows the current map and raises the
		// path target.
		if (episodeLevel != 1 || nextButton)
		{
			alphaMapD[Player.adventureCurrentEpisode] = 1f;
			alphaPartD = 1f;
		}
		
		for(int i = 1; i <= 4; i++)
		{
			// Map
			alphaMap[i] = Utilites.CurveValue3(alphaMap[i], alphaMapD[i], alphaSpeed);
			map[i].renderer.material.color = new Color(1f, 1f, 1f, alphaMap[i]);
			if (alphaMap[i] == 0)
			{
				map[i].renderer.enabled = false;
			}
			else
			{
				map[i].renderer.enabled = true;
			}
		}
		// The path particles share two materials, so setting the color on each material fades
		// every particle at once.
		alphaPart = Utilites.CurveValue3(alphaPart, alphaPartD, alphaSpeed);
		mat.AnimAdventurePart1.color = new Color(1f, 1f, 1f, alphaPart);
		mat.AnimAdventurePart2.color = new Color(1f, 1f, 1f, alphaPart);
		mat.Butterfly.color = new Color(1f, 1f, 1f, alphaPart);
		
		// Particles after the current level keep Part1 and the rest get Part2; for episodeLevel 4,
		// particles 1 to 4 use Part2 and 5 to 15 use Part1.
		for(int i = 1; i <= 15; i++)
		{
			if (i > episodeLevel)
			{
				particles[i].renderer.sharedMaterial = mat.AnimAdventurePart1;
			}
			else
			{
				particles[i].renderer.sharedMaterial = mat.AnimAdventurePart2;
			}
			
			if(i == episodeLevel)
			{
				// The butterfly is placed over the current level's particle, 1 unit further along
				// local z.
				float xx = particles[i].transform.localPosition.x;
				float yy = particles[i].transform.localPosition.y;
				float zz = particles[i].transform.localPosition.z;
				butterfly.transform.localPosition = new Vector3(xx, yy, zz + 1f);
			}
		}
		
		O_Butterfly();
	}

	// --------------------------------- Void O_Butterfly -------------------------------	
	void O_Butterfly()
	{
		// 60·sin(1.6t) is clamped to ±30, so the butterfly tilts to a limit and holds there for
		// part of each swing; speed falls from 1.001 to 1 while clamped.
		pitchD = 60f * Mathf.Sin(1.6f * Time.time);
		speed = 1.001f;
		if (pitchD > 30) {pitchD = 30; speed = 1f;}
		if (pitchD < -30) {pitchD = -30; speed = 1f;}
		// Target horizontal scale runs from 0.4 to about 1.11 (0.4 + 1/1.4), and pitch and scale
		// ease toward their targets through CurveValue.
		float s = 0.4f + Mathf.Abs(Mathf.Sin(speed * (Time.time/0.4f))) / 1.4f;
		
		pitch = Utilites.CurveValue(pitch, pitchD, 1.5f);
		scale = Utilites.CurveValue(scale, s, 1.5f);
		butterfly.transform.localEulerAngles = new Vector3(0,0, pitch);
		butterfly.transform.localScale = new Vector3(scale,1f,1f);
	}
	
	// --------------------------------- Void O_ButtonNextPlay -------------------------------
	public static void O_ButtonNextPlay()
	{
		// Level within the episode; for example, level 17 in episode 2 gives 17 − 15 = 2.
		episodeLevel = Player.adventureCurrentLevel - (Player.adventureCurrentEpisode - 1)* 15;
		// Next is offered only on the first level of an episode before it is pressed; in every
		// other case Play is shown.
		if (episodeLevel == 1 && !nextButton)
		{
			Utilites.HS_Button(bNext, true);
			Utilites.HS_Button(bPlay, false);
		}
		else
		{
			Utilites.HS_Button(bNext, false);
			Utilites.HS_Button(bPlay, true);
		}
	}
	
	// --------------------------------- Void U_M_Adventure ->-------------------------------	
	public static void U_M_Adventure()
	{
		// Static reset called when the screen is entered; it indexes the arrays that Start
		// allocates and fills, so Start must have run first.
		nextButton = false;
		O_Gameplay.gameMode = "Adventure";
		// Forces the title to be rewritten on the next O_Title call.
		seasonOLD = "for update";
		alphaPart = 0f;
		alphaPartD = 0f;
		mat.AnimAdventurePart1.color = new Color(1f, 1f, 1f, alphaPart);
		mat.AnimAdventurePart2.color = new Color(1f, 1f, 1f, alphaPart);
		mat.Butterfly.color = new Color(1f, 1f, 1f, alphaPart);
		O_ButtonNextPlay();
		
		for (int i = 1; i <= 4; i++)
		{
			alphaPrinc[i] = 0f;
			alphaPrincD[i] = 0f;
			alphaMap[i] = 0f;
			alphaMapD[i] = 0f;
			alphaTable[i] = 0f;
			alphaTableD[i] = 0f;
		}
		for (int i = 1; i <= 4; i++)
		{
			princess[i].renderer.material.color = new Color(1f, 1f, 1f, 0f);
			map[i].renderer.material.color = new Color(1f, 1f, 1f, 0f);
			table[i].renderer.material.color = new Color(1f, 1f, 1f, 0f);
			textTable[i].renderer.material.color = new Color(1f, 1f, 1f, 0f);
		}
		// Lays out the path for the current episode at once, so particles are already in place
		// when they fade in.
		SetWayPartPosition();		
		if (O_Menu.cheats == false)
		{
			// With cheats off, the cheat buttons are hidden by scaling them to zero rather than
			// removing them.
			bLevelNext.transform.localScale = new Vector3(0f, 0f, 0f);
			bLevelPrev.transform.localScale = new Vector3(0f, 0f, 0f);
		}
	}

	// --------------------------------- Void Clicked -------------------------------
	void O_Clicked(string name)
	{
		// Handles the name of the object clicked this frame; unknown names are ignored.
		switch (name)
		{
		case bCloseName: 
			O_M_Menu.U_M_Menu(); 
			UMenu.MenuOb(O_Menu.M_Adventure, O_Menu.M_Menu, "Right", 1);
			O_Cursor.globalClickedObject = null;
			break;
		case bPlayName: 
			// Player.PlayerToGameplay runs before the level switch, which then reads
			// O_Gameplay.currentLevel.
			Player.PlayerToGameplay();
			switch (O_Gameplay.currentLevel)
			{
			case 6:
				// On level 6, a rating request replaces the start when the app is not yet rated.
				if(CallNativeCode.AppAlreadyRated() == false)
				{
					CallNativeCode.bRateIt();
				}
				else
				{
					StartGameplay();
				}
				break;
			case 10:
				// Level 10 goes through PayWall, which may show a purchase screen instead of
				// starting.
				PayWall();
				break;
			default:
				StartGameplay();
				break;
			}
			O_Cursor.globalClickedObject = null;
			break;
		// Only flags Next; O_ButtonNextPlay, O_Table and O_Map react to it on the following
		// frames.
		case bNextName: nextButton = true;  O_Cursor.globalClickedObject = null; break;
		}
	}

	// --------------------------------- Void RateItNow ------------------------------
	public static void RateItNow()
	{
		// Two platform values start at once; the third opens the rate screen with reminder set to
		// 1 if not yet rated. Any other value does nothing.
		switch(O_Menu.ourPlatform)
		{
		case O_Menu.PLATFORM.Win: StartGameplay(); break;
		case O_Menu.PLATFORM.WebPlayer: StartGameplay(); break;
		case O_Menu.PLATFORM.MacAppStore:
			if(CallNativeCode.AppAlreadyRated() == false)
			{
				O_M_RateItNow.reminder = 1;
				UMenu.MenuOb(O_Menu.M_Adventure, O_Menu.M_RateItNow, "Left", 18);
			}
			else
			{
				StartGameplay();
			}
			break;
		}
	}

	// --------------------------------- Void PayWall ------------------------------
	public static void PayWall()
	{
		// Switches on the integer value of O_Menu.ourPlatform; value 2 starts at once, 1 and 5
		// check their own condition first, and other values start nothing.
		switch(O_Menu.ourPlatform)
		{
		case 1:
			// For value 1, the purchase menu is set up through its own U_ method before being
			// shown whenever resolutionValue is false.
			if(O_Menu.resolutionValue == false)
			{
				O_M_BuyNowELVINEX.U_M_BuyNowELVINEX();
				UMenu.MenuOb(O_Menu.M_Adventure, O_Menu.M_BuyNowELVINEX, "Left", 19);
			}
			else
			{
				StartGameplay();
			}
			break;
		case 2: StartGameplay(); break;
		case 5:
			// For value 5, the buy screen appears until CallNativeCode reports a purchase.
			if(CallNativeCode.AppAlreadyPurchased() == false)
			{
				UMenu.MenuOb(O_Menu.M_Adventure, O_Menu.M_BuyNow, "Left", 17);
			}
			else
			{
				StartGameplay();
			}
			break;
		}
	}

	// --------------------------------- Void StartGameplay ------------------------------
	public static void StartGameplay()
	{
		// Sends MenuLevel with 100 to the main menu object and clears the pending click.
		Create.ScreenChange();
		O_Menu.menu.SendMessage("MenuLevel", 100);
		O_Cursor.globalClickedObject = null;
	}
	
	// --------------------------------- Void SetWayPartPosition -------------------------------
	public static void SetWayPartPosition()
	{
		// Each episode case places particles 1 to 15 at z = 1 in local space; episode 5 sets none,
		// so the previous layout stays.
		float z = 1f; // Для удобства
		switch (Player.adventureCurrentEpisode)
		{
		case 1: 	
			particles[ 1].transform.localPosition = new Vector3 (-0.5838773f, -1.688723f, z); // 1
			particles[ 2].transform.localPosition = new Vector3 (-0.300492f, -1.08499f, z); // 2
			particles[ 3].transform.localPosition = new Vector3 (-0.3867395f,  0.1717618f, z); // 3
			particles[ 4].transform.localPosition = new Vector3 (-0.9042259f,  0.7015687f, z); // 4
			particles[ 5].transform.localPosition = new Vector3 (-1.187611f,  0.5906786f, z); // 5
			particles[ 6].transform.localPosition = new Vector3 (-2.234903f,  1.108165f, z); // 6
			particles[ 7].transform.localPosition = new Vector3 (-2.432041f,  0.8863851f, z); // 7
			particles[ 8].transform.localPosition = new Vector3 (-2.838637f,  0.5413947f, z); // 8
			particles[ 9].transform.localPosition = new Vector3 (-3.528618f,  0.208725f, z); // 9
			particles[10].transform.localPosition = new Vector3 (-3.54094f, -0.2471552f, z); // 10
			particles[11].transform.localPosition = new Vector3 (-3.417729f, -1.011063f, z); // 11
			particles[12].transform.localPosition = new Vector3 (-2.555252f, -1.910503f, z); // 12
			particles[13].transform.localPosition = new Vector3 (-2.099372f, -2.206209f, z); // 13
			particles[14].transform.localPosition = new Vector3 (-1.779024f, -1.984429f, z); // 14
			particles[15].transform.localPosition = new Vector3 (-1.347785f, -2.009072f, z); // 15
		break;
		
		case 2: 
			particles[ 1].transform.localPosition = new Vector3 ( 2.483788f, -1.688723f, z); // 1
			particles[ 2].transform.localPosition = new Vector3 (2.570768f, -1.468449f, z); // 2
			particles[ 3].transform.localPosition = new Vector3 (2.896037f, -0.9879658f, z); // 3
			particles[ 4].transform.localPosition = new Vector3 (2.808772f, -0.439454f, z); // 4
			particles[ 5].transform.localPosition = new Vector3 (2.57215f,  0.02016664f, z); // 5
			particles[ 6].transform.localPosition = new Vector3 (2.263716f,  0.1167846f, z); // 6
			particles[ 7].transform.localPosition = new Vector3 (1.944994f,  0.2784633f, z); // 7
			particles[ 8].transform.localPosition = new Vector3 (1.575808f,  0.2701676f, z); // 8
			particles[ 9].transform.localPosition = new Vector3 (1.138349f,  0.1806667f, z); // 9
			particles[10].transform.localPosition = new Vector3 (1.116674f, -0.1629822f, z); // 10
			particles[11].transform.localPosition = new Vector3 (0.5758479f, -0.5153737f, z); // 11
			particles[12].transform.localPosition = new Vector3 (0.4843558f, -0.8443025f, z); // 12
			particles[13].transform.localPosition = new Vector3 (0.6503025f, -1.411235f, z); // 13
			particles[14].transform.localPosition = new Vector3 (1.419577f, -1.713203f, z); // 14
			particles[15].transform.localPosition = new Vector3 (1.626354f, -1.981014f, z); // 15
		break;
			
		case 3: 
			particles[ 1].transform.localPosition = new Vector3 (-0.8270459f, -1.885128f, z); // 1
			particles[ 2].transform.localPosition = new Vector3 (-0.5904239f, -1.618091f, z); // 2
			particles[ 3].transform.localPosition = new Vector3 ( 0.0247764f, -0.9599078f, z); // 3
			particles[ 4].transform.localPosition = new Vector3 (-0.5768837f, -0.1682271f, z); // 4
			particles[ 5].transform.localPosition = new Vector3 (-0.9163845f,  0.3194517f, z); // 5
			particles[ 6].transform.localPosition = new Vector3 (-1.262229f,  0.7621175f, z); // 6
			particles[ 7].transform.localPosition = new Vector3 (-1.898941f,  0.4187532f, z); // 7
			particles[ 8].transform.localPosition = new Vector3 (-2.651584f,  0.8126211f, z); // 8
			particles[ 9].transform.localPosition = new Vector3 (-2.976812f,  0.1713142f, z); // 9
			particles[10].transform.localPosition = new Vector3 (-3.063956f, -0.2939187f, z); // 10
			particles[11].transform.localPosition = new Vector3 (-3.773129f, -0.7024258f, z); // 11
			particles[12].transform.localPosition = new Vector3 (-3.378284f, -1.489634f, z); // 12
			particles[13].transform.localPosition = new Vector3 (-3.156219f, -2.10333f, z); // 13
			particles[14].transform.localPosition = new Vector3 (-2.471119f, -2.330477f, z); // 14
			particles[15].transform.localPosition = new Vector3 (-1.918296f, -2.336414f, z); // 15
		break;
		
		case 4: 
			particles[ 1].transform.localPosition = new Vector3 (-1.790368f, -2.240528f, z); // 1
			particles[ 2].transform.localPosition = new Vector3 (-1.039351f, -2.254071f, z); // 2
			particles[ 3].transform.localPosition = new Vector3 (-0.8730772f, -1.549124f, z); // 3
			particles[ 4].transform.localPosition = new Vector3 (-0.7452313f, -1.009965f, z); // 4
			particles[ 5].transform.localPosition = new Vector3 (-0.4487525f, -0.3071753f, z); // 5
			particles[ 6].transform.localPosition = new Vector3 (-1.140645f,  0.0793749f, z); // 6
			particles[ 7].transform.localPosition = new Vector3 (-1.50613f,  0.3345794f, z); // 7
			particles[ 8].transform.localPosition = new Vector3 (-2.109131f,  0.8406789f, z); // 8
			particles[ 9].transform.localPosition = new Vector3 (-2.696233f,  0.3677195f, z); // 9
			particles[10].transform.localPosition = new Vector3 (-3.073309f,  0.07083426f, z); // 10
			particles[11].transform.localPosition = new Vector3 (-3.782481f, -0.309615f, z); // 11
			particles[12].transform.localPosition = new Vector3 (-3.481163f, -1.040707f, z); // 12
			particles[13].transform.localPosition = new Vector3 (-3.305861f, -1.57023f, z); // 13
			particles[14].transform.localPosition = new Vector3 (-3.144509f, -2.23695f, z); // 14
			particles[15].transform.localPosition = new Vector3 (-2.432691f, -2.289651f, z); // 15
		break;
		
		case 5: 
		break;
		}
	}
	
	// --------------------------------- Void AllText -----------------------------------
	void AllText()
	{
		// The four table labels get the fontTransparent material so that O_Table can fade their
		// color; the button labels pass null.
		Utilites.SetText("textTable01", gameObject, "Adventure1", mat.fontTransparent);
		Utilites.SetText("textTable02", gameObject, "Adventure2", mat.fontTransparent);
		Utilites.SetText("textTable03", gameObject, "Adventure3", mat.fontTransparent);
		Utilites.SetText("textTable04", gameObject, "Adventure4", mat.fontTransparent);
		Utilites.SetText(bCloseName, gameObject, "buttonBack", null);
		Utilites.SetText(bNextName, gameObject, "buttonNextQuestScreen", null);
		Utilites.SetText(bPlayName, gameObject, "buttonPlay", null);
	}
	
	// --------------------------------- Void Start ------------------------------
	void Start ()
	{
		// Start builds the buttons, finds the children and allocates state before the first Update
		// reads them.
		transform.localPosition = new Vector3(0f,0f,0f);
		
		titleTextAdd = string.Empty;
		
		// All Text
		AllText();

		// Button
		bClose = UMenu.SetButton(gameObject, string.Empty, bCloseName);
		// The static button references are shared with the static O_ButtonNextPlay and
		// U_M_Adventure.
		bNext = UMenu.SetButton(gameObject, string.Empty, bNextName);
		bPlay = UMenu.SetButton(gameObject, string.Empty, bPlayName); 
		
		// Cheats Button
		bLevelNext = UMenu.SetCheatsButton(gameObject, string.Empty, bLevelNextName);
		// Cheat buttons are always created; U_M_Adventure hides them when cheats are off.
		bLevelPrev = UMenu.SetCheatsButton(gameObject, string.Empty, bLevelPrevName);
				
		// The title and textTable labels hang directly under this object, while the other parts
		// sit under M_Adventure.
		title = gameObject.transform.Find("title").gameObject; // Title
		butterfly = gameObject.transform.Find("M_Adventure/butterfly").gameObject; // Butterfly;
		
		// Six slots cover the 1-based episode index; slot 0 is unused.
		alphaPrinc = new float [6]; // Array
		alphaPrincD = new float [6]; // Array
		alphaMap = new float [6]; // Array
		alphaMapD = new float [6]; // Array
		alphaTable = new float [6]; // Array
		alphaTableD = new float [6]; // Array
		// Children are found by names ending in 01 to 04; a missing child makes Find return null
		// and .gameObject then throws.
		for(int i = 1; i <= 4; i++)
		{
			princess[i] = gameObject.transform.Find(menuChildName + "Princ0" + i).gameObject; // Princess
			map[i] = gameObject.transform.Find(menuChildName + "Map0" + i).gameObject; // Map
			table[i] = gameObject.transform.Find(menuChildName + "Table0" + i).gameObject; // Table		
			textTable[i] = gameObject.transform.Find("textTable0" + i).gameObject; // Table		
		}
		
		// Maps and tables start fully transparent so they can fade in.
		for(int i = 1; i <= 4; i++)
		{
			map[i].renderer.material.color = new Color(1f, 1f, 1f, 0f);
			Utilites.EntityAlpha(table[i], 0f);
		}

		// Diamond Ways
		diamL = gameObject.transform.Find(menuChildName + "diamL").gameObject;
		diamR = gameObject.transform.Find(menuChildName + "diamR").gameObject;

		// Diamond Ways
		for(int i = 1; i <= 15; i++)
		{
			// Each path particle is a clone of diamL, parented to this menu and named
			// wayParticles1 to wayParticles15.
			particles[i] = (GameObject)Instantiate(diamL);
			particles[i].transform.parent = gameObject.transform;
			particles[i].name = "wayParticles" + i;
			particles[i].renderer.sharedMaterial = mat.AnimAdventurePart1;
			particles[i].transform.localScale = new Vector3 (0.6f,0.6f,0.6f);
		}
	}
}

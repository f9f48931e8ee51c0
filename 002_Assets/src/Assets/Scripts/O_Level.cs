/*
 * Builds and runs one puzzle level on this GameObject. Start resets the shared static state and
 * calls L_Level, which starts LoadPlistFile. That coroutine reads the level file into the fieldDim
 * grids and level settings, then C_Field instantiates planes, pieces, bonuses, artifacts and ice
 * as children of the level. During play, Update clears the blast-analysis flag, awards combo
 * trophies and bonuses, runs the no-moves check, and shows the level tip once. PieceBlast and
 * PieceBlastAnaliz message children near a piece, and S_Level walks the children to write the
 * level back to pathToLevelFile.
 */
using UnityEngine;
using System.Collections;

public class O_Level : MonoBehaviour
{
	/// <summary>
	/// Root table that S_Level fills and saves. LoadPlistFile reads into a local table of the same
	/// name, so loading does not fill this field.
	/// </summary>
	public static Hashtable levelHash = new Hashtable();
	/// <summary>
	/// Rebuilt by S_Level on each save, one tip/ix/iy key triple per child named "fieldPlane".
	/// </summary>
	public static Hashtable cubeHash = new Hashtable();
	public static Hashtable pieceHash = new Hashtable();
	/// <summary>
	/// Start sets this to "gameMode/currentLevel" so the file path can be built. LoadPlistFile then
	/// replaces it with the file's "Level Name" value.
	/// </summary>
	public static string levelName;
	/// <summary>
	/// Set to Time.time in Start. Update waits until more than one second has passed since this
	/// time before it shows the level tip.
	/// </summary>
	public static float timeCr;

	/// <summary>
	/// Set by LoadPlistFile to "Levels/" + levelName. S_Level saves to the same path.
	/// </summary>
	public static string pathToLevelFile;

	/// <summary>
	/// Only indices 1 to 9 of permitPiece and 1 to 12 of permitBonus are loaded and saved here.
	/// </summary>
	public static bool[] permitPiece = new bool[20];
	public static bool[] permitBonus = new bool[20];
	/// <summary>
	/// SetBonus awards combo bonuses only while this is 0. It resets this to 0 once 0.2 s have
	/// passed since pieceBlastTime.
	/// </summary>
	public static int topCollapseLocal = 0;
	public static int youNeedBonus = 0;
	/// <summary>
	/// Set to 1 on load when any permitBonus entry from 1 to 12 is true, otherwise 0.
	/// </summary>
	public static int youNeedBonus2 = 0;
	public static float timeLevel, timeLevelSave;
	public static float coinsTime = 0;
	public static float taskLevel1 = 0;
	public static float taskLevel2 = 0;
	public static float taskLevel3_1_Tip = 0;
	public static float taskLevel3_1 = 0;
	public static float taskLevel3_2_Tip = 0;
	public static float taskLevel3_2 = 0;
	public static float taskLevel3_3_Tip = 0;
	public static float taskLevel3_3 = 0;
	/// <summary>
	/// In editor mode, S_Level copies amountBlock and amountCell into createdBlock and createdCell.
	/// On load, a zero count clears the matching taskLevel1 or taskLevel2.
	/// </summary>
	public static float createdBlock = 0;
	public static float createdCell = 0;
	public static GameObject pivotBonus = null;
	public static GameObject clickedObject = null;
	public static GameObject level = null;
	public static GameObject editor = null;
	public static GameObject plane = null;
	public static Transform levelTransform;
	public static Transform pivotBonusTransform;
	public static float enabledMirror = 0;
	/// <summary>
	/// Set to -999 after loading, while enabledMirror takes the value from the file.
	/// </summary>
	public static float enabledMirrorOLD = 0;
	/// <summary>
	/// Tip number read from the level file. 0 shows nothing. 15 is skipped when playerDifficulty is
	/// 2.
	/// </summary>
	public static float tipTipsOnThisLevel = 0;
	public static int curLevel = 0;
	public static bool createButterflyHint = false;
	public static bool artifactHave;
	public static bool tipsHave;
	public static bool levelCompleteHave;

	public GameObject current;
	public GameObject currentOLD;
	public GameObject player;
	public GameObject ceiling;
	public GameObject cursor;
	public float dx;
	public float dz;

	/// <summary>
	/// Grids are 40x40, but C_Field and CalcNoMoved use only cells 1..18 by 1..14. fieldDim holds
	/// plane tips, fieldDim2 holds piece, bonus and artifact tips, and fieldDim3 holds ice tips.
	/// fieldDim5 is the grid that CalcNoMoved scans. ZeroVar clears all five grids.
	/// </summary>
	public static GameObject[,] fieldPlane = new GameObject[40, 40];
	public static int[,] fieldDim = new int[40, 40];
	public static int[,] fieldDim2 = new int[40, 40];
	public static int[,] fieldDim3 = new int[40, 40];
	public static int[,] fieldDim4 = new int[40, 40];
	public static int[,] fieldDim5 = new int[40, 40];

	/// <summary>
	/// Lookup table of 550 rows by 3 columns, filled by initMasTipToCadr. It is null until that
	/// method runs.
	/// </summary>
	private static int[,] mas;
	private static int i_size = 550;
	private static int j_size = 3;

	/// <summary>
	/// Runs the per-frame checks first: blast-analysis expiry, then combo bonuses, then the
	/// no-moves check. After that come the one-time level refresh and the one-time tip.
	/// </summary>
	void Update()
	{
        PieceBlastAnalizZero();
        SetBonus();
        CalcNoMoved();

		// On the first frame only, the level hierarchy is switched off and back on recursively.
		if (!wasUpdate)
		{
			wasUpdate = true;
			level.SetActiveRecursively(false);
			level.SetActiveRecursively(true);
		}
		// wasTips makes the tip fire at most once per Start, at the first frame more than one
		// second after timeCr.
		if ((Time.time - timeCr > 1) && (!wasTips))
		{
			wasTips = true;
			switch ((int)tipTipsOnThisLevel)
			{
			case 0:
				break;
			case 15:
				if (O_Gameplay.playerDifficulty != 2)
				{
					Create.Tips((int)tipTipsOnThisLevel);
				}
				break;
			default:
				Create.Tips((int)tipTipsOnThisLevel);
				break;
			}
		}
	}
	/// <summary>
	/// These per-instance flags are reset in Start, so each level start refreshes the level once
	/// and shows the tip once.
	/// </summary>
	private bool wasUpdate = false;
    private bool wasTips = false;

	public static float pieceBlastActivated = 0;

	public static float bonusActivatedTime = 0;
	
	/// <summary>
	/// PieceBlastAnaliz acts only within startBlastAnalizTimeLimit (0.1 s) of startBlastAnalizTime.
	/// PieceBlastAnalizZero clears startBlastAnaliz once that window has passed.
	/// </summary>
	public static float startBlastAnalizTime = 0;
	public static float startBlastAnalizTimeLimit = 0.1f;
	public static int startBlastAnaliz = 0;
	
	/// <summary>
	/// SetBonus compares pieceBlastAmount against the combo thresholds. pieceBlastAmountSniper
	/// drives the three sniper slots.
	/// </summary>
	public static float pieceBlastAmount = 0;
	public static float pieceBlastAmountSniper = 0;
	public static float pieceBlastTime = 0;
	public static float pieceBlastTip = 0;
	public static float pieceBlastTipOLD = 0;
	
	public static int amountBlock = 0;
	public static int amountCell = 0;

	public static float calcNoMovedTime = 0;
	public static float calcNoMovedTime2 = 0;
    public static float calcNoMovedMovePieceTime = 0;
	public static bool calcNoMovedStart = false;
	public static bool calcNoMovedLaunch = false;
	public int calcNoMovedAmount = 0;
	
	/// <summary>
	/// World-space radius used by PieceBlast and PieceBlastAnaliz to pick neighbouring children.
	/// </summary>
	public static float distToNearPiece = 0.66f;

	public int[] permitPieceView = new int[20];

	public float ttime = 0;
	public float ttime2 = 0;

	//===============================================Test Time
	void TestTime()
	{
		GameObject ob;
		string obName;
		float distanse;

		foreach (Transform tran in levelTransform)
		{
			ob = tran.gameObject;
			distanse = Vector3.Distance(ob.transform.position, this.gameObject.transform.position);
			if (distanse < distToNearPiece)
			{
				obName = ob.name;
				switch (obName)
				{
					case "piece":
						break;
					case "bonus":
						break;
					case "fieldPlane":
						break;
					case "ice":
						break;
				}
			}
		}
	}
	//===============================================Test Time



    public int[] trophySniperCount = new int[3];

	//===============================================SetBonus
	void SetBonus()
	{
        // Checked every frame. Once the coin count reaches 50 while trophyFounded[3] is 0,
        // Create.Trophy(4) is called.
        if (O_Gameplay.amountCouns > 49 && Player.trophyFounded[3] == 0) Create.Trophy(4);

        if (topCollapseLocal == 0)
        {
            //Sniper
            if (pieceBlastAmountSniper > 9)
            {
                if (trophySniperCount[0] == 0)
                {
                    trophySniperCount[0] = (int)pieceBlastAmount;
                    pieceBlastAmountSniper = 0;
                }
                else if (trophySniperCount[1] == 0)
                {
                    trophySniperCount[1] = (int)pieceBlastAmount;
                    pieceBlastAmountSniper = 0;
                }
                else if (trophySniperCount[2] == 0)
                {
                    trophySniperCount[2] = (int)pieceBlastAmount;
                    pieceBlastAmountSniper = 0;

                    Create.Trophy(6);
                }
            }

            // A blast run of more than 0 but under 9 pieces clears all three slots. The three
            // qualifying runs must therefore come without a small run between them.
            if (pieceBlastAmount > 0 && pieceBlastAmount < 9)
            {
                trophySniperCount[0] = 0;
                trophySniperCount[1] = 0;
                trophySniperCount[2] = 0;
                pieceBlastAmountSniper = 0;
            }

            // Tiers are tested from the highest down, and the counter is zeroed after any award.
            // For example, 25 pieces gives Bonus1000 level 1, 35 gives level 2, and 50 or more
            // gives trophy 5. Totals up to 20 award nothing and are left as they are.
            if (pieceBlastAmount > 49)
            {
                Create.Trophy(5);
                pieceBlastAmount = 0;
            }
            else if (pieceBlastAmount > 30)
            {
                Create.Bonus1000(pivotBonus, 2);
                pieceBlastAmount = 0;
            }
            else if (pieceBlastAmount > 20)
            {
                Create.Bonus1000(pivotBonus, 1);
                pieceBlastAmount = 0;
            }
        }

        // Within 0.2 s of the last blast, topCollapseLocal keeps its value. After that it returns
        // to 0, which lets the combo checks above run again.
        if (Time.time - pieceBlastTime < 0.2)
        {
        }
        else
        {
            topCollapseLocal = 0;
        }
	}
	//===============================================SetBonus

	void Start()
	{
		// Resets the gameplay, result and console state before anything is built, so nothing from
		// a previous level carries over.
		O_Audio.ChangeGPMusic();
		O_Gameplay.accuracyAmateurTrophy7 = 0;
        O_Gameplay.endAdventure = false;
		timeCr = Time.time;

		Player.PlayerToGameplay();
		O_Gameplay.timeFreeze = false;

		O_M_LevelResult.ZeroVariable();

		// Places and scales the level object. Field cells are later offset from this origin at one
		// local unit per cell.
		base.transform.localPosition = new Vector3(4.9f, 3.4f, -10);
		base.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

		O_Gameplay.cursorMagicDeviceTip = 0;
		startBlastAnaliz = 0;
		amountBlock = 0;
		amountCell = 0;

		calcNoMovedStart = false;
		calcNoMovedLaunch = false;

		wasTips = false;
		wasUpdate = false;
		createButterflyHint = false;

		pieceBlastAmount = 0;
		trophySniperCount[0] = 0;
		trophySniperCount[1] = 0;
		trophySniperCount[2] = 0;

		enabledMirrorOLD = 0;
		enabledMirror = 0;
		O_M_Console.timeGameplay = 0;
		artifactHave = false;
		youNeedBonus = 0;
		youNeedBonus2 = 0;
		curLevel = O_Gameplay.currentLevel;
		tipsHave = false;
		levelCompleteHave = false;
		
		System.GC.Collect();

		cursor = O_Menu.cursor;
		// level and levelTransform must be set before L_Level. C_FieldObject parents objects to
		// level, and the blast methods iterate levelTransform.
		level = this.gameObject;
		levelTransform = level.transform;
		// The bonus pivot becomes a child of the level. Its name matches none of the cases in the
		// child loops, so those loops skip it.
		pivotBonus = new GameObject("pivotBonus");
		pivotBonusTransform = pivotBonus.transform;

			pivotBonus.transform.parent = level.transform;

		plane = O_Menu.M_Console.transform.Find("M_Console/piece").gameObject;
		plane.renderer.sharedMaterial = mat.blocks;
		// levelName has to be built before L_Level, because LoadPlistFile derives the file path
		// from it.
		levelName = O_Gameplay.gameMode + "/" + O_Gameplay.currentLevel;
		L_Level();
	}

	//================================================0 CalcNoMoved 
	void CalcNoMoved()
	{
		// Decides whether the board is stuck. It runs only when calcNoMovedStart is set, more than
		// 2 s have passed since calcNoMovedMovePieceTime, and more than 5 s have passed since the
		// last launch. It stores the largest fieldDim5 value over the 18x14 cells in
		// calcNoMovedAmount.
		int amountNotMoved = 0;
		bool levelComplete = false;
		// If any collectible count is exactly 10, the level counts as complete, and the no-moves
		// notice is not created.
		if (O_Gameplay.amountClover == 10 || O_Gameplay.amountDagger == 10 || O_Gameplay.amountMagicStick == 10 || O_Gameplay.amountTorch == 10)
		{
			levelComplete = true;
		}
        if (Time.time - calcNoMovedMovePieceTime > 2 && calcNoMovedStart && Time.time - calcNoMovedTime2 > 5)
		{
			for (int ii = 1; ii <= 18; ii++)
			{
				for (int i = 1; i <= 14; i++)
				{
					if (amountNotMoved < O_Level.fieldDim5[ii, i]) amountNotMoved = O_Level.fieldDim5[ii, i];
				}
			}
			calcNoMovedAmount = amountNotMoved;

			// A maximum above 1 refreshes calcNoMovedTime. Only after more than a second with the
			// maximum at 1 or below does the launch happen, and calcNoMovedLaunch makes it fire
			// once until the flag is cleared.
			if (amountNotMoved > 1)
			{
				calcNoMovedTime = Time.time;
			}
			else if (Time.time - calcNoMovedTime > 1 && !calcNoMovedLaunch)
			{
				calcNoMovedLaunch = true;
				calcNoMovedTime2 = Time.time;

				if (!levelComplete)
				{
					Create.NoMoved();
				}
			}
		}
	}











	//=============================================================== Create Level
	void C_Field()
	{
		// Builds every cell from 1..18 by 1..14. A plane is created for each cell, even when its
		// fieldDim tip is 0.
		int tip;

		for (int ii = 1; ii <= 18; ii++)
		{
			for (int i = 1; i <= 14; i++)
			{
				C_FieldPlane(ii, i, fieldDim[ii, i]);
				tip = fieldDim2[ii, i];
			if (tip != 0)
			{
				// fieldDim2 ranges decide what is built: below 100 is a piece, 101–199 a bonus,
				// and 701–799 a field artifact. Other non-zero values build nothing here.
				if (tip < 100)
				{
					Create.Piece(ii, i, tip);
				}
				else if (tip > 100 && tip < 200)
				{
					C_Bonus(ii, i, tip);
				}
                else if (tip > 700 && tip < 800)
                {
                    Create.FieldArtifact(tip, ii, i);
                }
			}
			// Ice comes from the separate fieldDim3 grid, so a cell can hold both a piece and ice.
			tip = fieldDim3[ii, i];
			if (tip != 0)
			{
				Create.FieldIce(tip, ii, i);
			}
		}
		}
	}

	public static void C_FieldPlane(int ix, int iy, int tip)
	{
		// Tips above 100 use the mas table through C_FieldObject case 4. Other tips use the fixed
		// switch in case 1. The O_FieldPlane component stores tip, ix and iy so that S_Level can
		// read them back.
		int tipOb = 1;
		if (tip > 100) tipOb = 4;
		O_Level.fieldPlane[ix, iy] = C_FieldObject(ix, iy, tipOb, tip);
		O_Level.fieldPlane[ix, iy].gameObject.name = "fieldPlane";
		O_Level.fieldPlane[ix, iy].AddComponent("O_FieldPlane");
		O_FieldPlane fieldPlane = O_Level.fieldPlane[ix, iy].GetComponent("O_FieldPlane") as O_FieldPlane;
		fieldPlane.tip = tip;
		fieldPlane.ix = ix;
		fieldPlane.iy = iy;
	}

	public static void C_Bonus(int ix, int iy, int tip)
	{
		// Writes the tip back into fieldDim2. After C_FieldObject has set scale 1, this overrides
		// it with 0.001 on every axis.
		GameObject ob = C_FieldObject(ix, iy, 3, tip);
		ob.gameObject.name = "bonus";
		ob.AddComponent("O_Bonus");
		O_Bonus bonus = ob.GetComponent("O_Bonus") as O_Bonus;
		bonus.tip = tip;
		bonus.ix = ix;
		bonus.iy = iy;

		fieldDim2[ix, iy] = tip;
		ob.transform.parent = O_Level.level.transform;
		float dScale = 0.001f;
		ob.transform.localScale = new Vector3(dScale, dScale, dScale);
	}

	public static GameObject C_FieldObject(int ix, int iy, int tipOb, int tip)
	{
		// tipOb chooses the source. 3 is a bonus prefab or plane, 1 a plane picked by the switch,
		// 2 a piece frame from SetTipPieces, and 4 a block from the mas table. Any other tipOb
		// leaves fieldObject null, and the transform access below then throws.
		float offSet = 0f;
		GameObject fieldObject = null;
		int block = 1;

		switch (tipOb)
		{
		case 3:
			// Tips 101–108 instantiate res.bonus[tip - 100]; for example, 103 uses res.bonus[3].
			// Other bonus tips get res.plane with the bonuses material.
			if (tip > 100 && tip < 109)
				{
					fieldObject = (GameObject)Object.Instantiate(res.bonus[tip - 100]);
				}
				else
				{
					fieldObject = (GameObject)Object.Instantiate(res.plane);
					fieldObject.renderer.sharedMaterial = res.bonuses;
				}
				break;
		}

		switch (tipOb)
		{
		case 1:
				// Each group of eight tips maps to consecutive stockFieldPlane indices, and each
				// group starts 16 above the previous one. For example, tip 9 gives 210 and tip 26
				// gives 243. Tips outside 0–31 keep block = 1.
				switch (tip)
				{
					case 0: block = 193; break;
					case 1: block = 194; break;
					case 2: block = 195; break;
					case 3: block = 196; break;
					case 4: block = 197; break;
					case 5: block = 198; break;
					case 6: block = 199; break;
					case 7: block = 200; break;

					case 8: block = 209; break; ;
					case 9: block = 210; break; ;
					case 10: block = 211; break; ;
					case 11: block = 212; break; ;
					case 12: block = 213; break; ;
					case 13: block = 214; break; ;
					case 14: block = 215; break; ;
					case 15: block = 216; break; ;

					case 16: block = 225; break; ;
					case 17: block = 226; break; ;
					case 18: block = 227; break; ;
					case 19: block = 228; break; ;
					case 20: block = 229; break; ;
					case 21: block = 230; break; ;
					case 22: block = 231; break; ;
					case 23: block = 232; break; ;

					case 24: block = 241; break; ;
					case 25: block = 242; break; ;
					case 26: block = 243; break; ;
					case 27: block = 244; break; ;
					case 28: block = 245; break; ;
					case 29: block = 246; break; ;
					case 30: block = 247; break; ;
					case 31: block = 248; break; ;
				}
				fieldObject = (GameObject)Object.Instantiate(O_Gameplay.stockFieldPlane[block]);
				fieldObject.AddComponent("BoxCollider");
				offSet = -2;
				break;
			case 2:
				fieldObject = (GameObject)Object.Instantiate(O_Gameplay.stockFieldPlane[SetTipPieces(tip)]);
				break;
			case 4:
				block = (int)SetTipBlocks(tip).x;
				fieldObject = (GameObject)Object.Instantiate(O_Gameplay.stockFieldPlane[block]);
				fieldObject.AddComponent("BoxCollider");
                offSet = -0.3f;
				// Tips 501–598 use the deeper -1.2 offset and count toward amountCell. All other
				// case-4 tips count toward amountBlock. These counters feed createdBlock and
				// createdCell in editor saves.
				if (tip > 500 && tip < 599)
				{
                    offSet = -1.2f;
					amountCell++;
				}
				else
				{
					amountBlock++;
				}
				break;
		}

		// Without a level object the item is left unparented, but it still gets the same local
		// position.
		if (O_Level.level != null) fieldObject.transform.parent = O_Level.level.transform;
		fieldObject.transform.localScale = new Vector3(1, 1, 1);
		// Cell (ix, iy) sits at (-(ix-1), -(iy-1), offSet). For example, cell (3, 2) with a plane
		// offset lands at (-2, -1, -2).
		fieldObject.transform.localPosition = new Vector3(-(ix - 1), -(iy - 1), offSet);
		fieldObject.tag = "fieldObject";
		return fieldObject;
	}

	public static int SetTipPieces(int tip)
	{
		// Tips 1–8 give frames 201–208, and tip 9 gives 217. Any other tip falls back to 201.
		int cadr = 201;
		switch (tip)
		{
			case 1: cadr = 201; break;
			case 2: cadr = 202; break;
			case 3: cadr = 203; break;
			case 4: cadr = 204; break;
			case 5: cadr = 205; break;
			case 6: cadr = 206; break;
			case 7: cadr = 207; break;
			case 8: cadr = 208; break;
			case 9: cadr = 217; break;
		}
		return cadr;
	}

	public static void initMasTipToCadr()
	{
		Debug.Log("EvmeVia initMasTipToCadr()");
        // First every row is set to 193 in column 1 and 1 in column 2. Then rows 101–116, 201–224,
        // 301–384 and 501–512 are overwritten. Only columns 1 and 2 are written.
        mas = new int[i_size, j_size];

        for (int i = 0; i < i_size; i++) mas[i, 1] = 193; for (int i = 0; i < i_size; i++) mas[i, 2] = 1;

        mas[101, 1] = 1; mas[102, 1] = 2; mas[103, 1] = 3; mas[104, 1] = 4; mas[105, 1] = 49; mas[106, 1] = 50; mas[107, 1] = 51; mas[108, 1] = 52; mas[109, 1] = 97; mas[110, 1] = 98; mas[111, 1] = 99; mas[112, 1] = 100; mas[113, 1] = 145; mas[114, 1] = 146; mas[115, 1] = 147; mas[116, 1] = 148;

        mas[201, 1] = 5; mas[201, 2] = 2; mas[202, 1] = 6; mas[202, 2] = 1; mas[203, 1] = 7; mas[203, 2] = 2; mas[204, 1] = 8; mas[204, 2] = 1; mas[205, 1] = 9; mas[205, 2] = 2; mas[206, 1] = 10; mas[206, 2] = 1;
        mas[207, 1] = 53; mas[207, 2] = 2; mas[208, 1] = 54; mas[208, 2] = 1; mas[209, 1] = 55; mas[209, 2] = 2; mas[210, 1] = 56; mas[210, 2] = 1; mas[211, 1] = 57; mas[211, 2] = 2; mas[212, 1] = 58; mas[212, 2] = 1;
        mas[213, 1] = 101; mas[213, 2] = 2; mas[214, 1] = 102; mas[214, 2] = 1; mas[215, 1] = 103; mas[215, 2] = 2; mas[216, 1] = 104; mas[216, 2] = 1; mas[217, 1] = 105; mas[217, 2] = 2; mas[218, 1] = 106; mas[218, 2] = 1;
        mas[219, 1] = 149; mas[219, 2] = 2; mas[220, 1] = 150; mas[220, 2] = 1; mas[221, 1] = 151; mas[221, 2] = 2; mas[222, 1] = 152; mas[222, 2] = 1; mas[223, 1] = 153; mas[223, 2] = 2; mas[224, 1] = 154; mas[224, 2] = 1;

        mas[301, 1] = 17; mas[301, 2] = 3; mas[302, 1] = 18; mas[302, 2] = 2; mas[303, 1] = 19; mas[303, 2] = 1; mas[304, 1] = 20; mas[304, 2] = 3; mas[305, 1] = 21; mas[305, 2] = 2; mas[306, 1] = 22; mas[306, 2] = 1; mas[307, 1] = 23; mas[307, 2] = 3; mas[308, 1] = 24; mas[308, 2] = 2; mas[309, 1] = 25; mas[309, 2] = 1; mas[310, 1] = 26; mas[310, 2] = 3; mas[311, 1] = 27; mas[311, 2] = 2; mas[312, 1] = 28; mas[312, 2] = 1; mas[313, 1] = 29; mas[313, 2] = 3; mas[314, 1] = 30; mas[314, 2] = 2; mas[315, 1] = 31; mas[315, 2] = 1; mas[316, 1] = 33; mas[316, 2] = 3; mas[317, 1] = 37; mas[317, 2] = 2; mas[318, 1] = 38; mas[318, 2] = 1; mas[319, 1] = 39; mas[319, 2] = 3; mas[320, 1] = 40; mas[320, 2] = 2; mas[321, 1] = 41; mas[321, 2] = 1; mas[322, 1] = 65; mas[322, 2] = 3; mas[323, 1] = 66; mas[323, 2] = 2; mas[324, 1] = 67; mas[324, 2] = 1; mas[325, 1] = 68; mas[325, 2] = 3; mas[326, 1] = 69; mas[326, 2] = 2; mas[327, 1] = 70; mas[327, 2] = 1; mas[328, 1] = 71; mas[328, 2] = 3; mas[329, 1] = 72; mas[329, 2] = 2; mas[330, 1] = 73; mas[330, 2] = 1; mas[331, 1] = 74; mas[331, 2] = 3; mas[332, 1] = 75; mas[332, 2] = 2; mas[333, 1] = 76; mas[333, 2] = 1; mas[334, 1] = 77; mas[334, 2] = 3; mas[335, 1] = 78; mas[335, 2] = 2; mas[336, 1] = 79; mas[336, 2] = 1; mas[337, 1] = 81; mas[337, 2] = 3; mas[338, 1] = 85; mas[338, 2] = 2; mas[339, 1] = 86; mas[339, 2] = 1; mas[340, 1] = 87; mas[340, 2] = 3; mas[341, 1] = 88; mas[341, 2] = 2; mas[342, 1] = 89; mas[342, 2] = 1; mas[343, 1] = 113; mas[343, 2] = 3; mas[344, 1] = 114; mas[344, 2] = 2; mas[345, 1] = 115; mas[345, 2] = 1; mas[346, 1] = 116; mas[346, 2] = 3; mas[347, 1] = 117; mas[347, 2] = 2; mas[348, 1] = 118; mas[348, 2] = 1; mas[349, 1] = 119; mas[349, 2] = 3; mas[350, 1] = 120; mas[350, 2] = 2; mas[351, 1] = 121; mas[351, 2] = 1; mas[352, 1] = 122; mas[352, 2] = 3; mas[353, 1] = 123; mas[353, 2] = 2; mas[354, 1] = 124; mas[354, 2] = 1; mas[355, 1] = 125; mas[355, 2] = 3; mas[356, 1] = 126; mas[356, 2] = 2; mas[357, 1] = 127; mas[357, 2] = 1; mas[358, 1] = 129; mas[358, 2] = 3; mas[359, 1] = 133; mas[359, 2] = 2; mas[360, 1] = 134; mas[360, 2] = 1; mas[361, 1] = 135; mas[361, 2] = 3; mas[362, 1] = 136; mas[362, 2] = 2; mas[363, 1] = 137; mas[363, 2] = 1; mas[364, 1] = 161; mas[364, 2] = 3; mas[365, 1] = 162; mas[365, 2] = 2; mas[366, 1] = 163; mas[366, 2] = 1; mas[367, 1] = 164; mas[367, 2] = 3; mas[368, 1] = 165; mas[368, 2] = 2; mas[369, 1] = 166; mas[369, 2] = 1; mas[370, 1] = 167; mas[370, 2] = 3; mas[371, 1] = 168; mas[371, 2] = 2; mas[372, 1] = 169; mas[372, 2] = 1; mas[373, 1] = 170; mas[373, 2] = 3; mas[374, 1] = 171; mas[374, 2] = 2; mas[375, 1] = 172; mas[375, 2] = 1; mas[376, 1] = 173; mas[376, 2] = 3; mas[377, 1] = 174; mas[377, 2] = 2; mas[378, 1] = 175; mas[378, 2] = 1; mas[379, 1] = 177; mas[379, 2] = 3; mas[380, 1] = 181; mas[380, 2] = 2; mas[381, 1] = 182; mas[381, 2] = 1; mas[382, 1] = 183; mas[382, 2] = 3; mas[383, 1] = 184; mas[383, 2] = 2; mas[384, 1] = 185; mas[384, 2] = 1;

        mas[501, 1] = 15; mas[502, 1] = 16; mas[503, 1] = 32; mas[504, 1] = 63; mas[505, 1] = 64; mas[506, 1] = 80; mas[507, 1] = 111; mas[508, 1] = 112; mas[509, 1] = 128; mas[510, 1] = 159; mas[511, 1] = 160; mas[512, 1] = 176;
    }

    public static Vector2 SetTipBlocks(int tip)
	{
		// Returns column 1 as x and column 2 as y. C_FieldObject uses x as the stockFieldPlane
		// index; for example, tip 501 gives (15, 1). tip must be in 0–549, and initMasTipToCadr
		// must run first.
		return new Vector2(mas[tip, 1], mas[tip, 2]);
	}










	//===============================================PieceBlast
	public static void PieceBlast(GameObject piece, int tip)
	{
		// Checks only direct children of the level. Each child named piece, bonus, fieldPlane or
		// ice within distToNearPiece of the piece receives ApplyDamage(tip). A blasting piece that
		// is itself a child is at distance 0, so it receives the message too.
		Transform pieceTran = piece.transform;
		GameObject ob;
		string obName;
		float distanse;

		foreach (Transform tran in levelTransform)
		{
            ob = tran.gameObject;
            distanse = Vector3.Distance(ob.transform.position, pieceTran.position);
			if (distanse < distToNearPiece)
			{
                obName = ob.name;
                switch (obName)
                {
                    case "piece": ob.SendMessage("ApplyDamage", tip); break;
                    case "bonus": ob.SendMessage("ApplyDamage", tip); break;
                    case "fieldPlane": ob.SendMessage("ApplyDamage", tip); break;
                    case "ice": ob.SendMessage("ApplyDamage", tip); break;
                }
			}
		}
	}
	//===============================================PieceBlast

    //===============================================PieceBlastAnaliz
    public static void PieceBlastAnalizZero()
    {
        // Clears startBlastAnaliz once more than 0.1 s have passed since startBlastAnalizTime.
        // Update calls this every frame.
        if (Time.time - startBlastAnalizTime > startBlastAnalizTimeLimit)
        {
            startBlastAnaliz = 0;
        }
    }

	public static void PieceBlastAnaliz(GameObject piece, int tip)
	{
        GameObject ob;
        string obName;
        float distanse;

        Transform pieceTran = piece.transform;
        // Works only inside the 0.1 s window. Nearby children named "piece" receive Analiz(tip),
        // and other objects are ignored.
        if (Time.time - startBlastAnalizTime < startBlastAnalizTimeLimit)
        {
            foreach (Transform tran in levelTransform)
            {
                ob = tran.gameObject;
                distanse = Vector3.Distance(ob.transform.position, pieceTran.position);
                if (distanse < distToNearPiece)
                {
                    obName = ob.name;
                    if (obName == "piece")
                    {
                        ob.SendMessage("Analiz", tip);
                    }
                }
            }
        }
    }
	//===============================================PieceBlastAnaliz






































	//=============================================================== Save and Load Level
	public static void S_Level()
	{
		// Saves in three passes over the level's children. Planes get their own counter. Pieces,
		// bonuses and artifacts share one counter under FieldPiece, and ice has its own counter.
		// Each entry writes exactly three keys, because the loader divides Count by 3 and reads
		// keys 1..n.
		Debug.Log("S_Level()");
		GameObject ob;
		string obName;

		int tip;
		int ix, iy;
		int numCub = 0;
		int numPiece = 0;

		cubeHash = new Hashtable();

		foreach (Transform child in level.transform)
		{
			ob = child.gameObject;
			obName = ob.name;


			if (obName == "fieldPlane")
			{
				numCub++;

				O_FieldPlane fieldPlane = ob.GetComponent("O_FieldPlane") as O_FieldPlane;
				tip = fieldPlane.tip;
				ix = fieldPlane.ix;
				iy = fieldPlane.iy;
				Utilites.HashSet(cubeHash, "FieldPlane" + numCub + "_tip", tip);
				Utilites.HashSet(cubeHash, "FieldPlane" + numCub + "_ix", ix);
				Utilites.HashSet(cubeHash, "FieldPlane" + numCub + "_iy", iy);
			}
		}

		numPiece = 0;
		pieceHash = new Hashtable();
		foreach (Transform child in level.transform)
		{
			ob = child.gameObject;
			obName = ob.name;

			if (obName == "piece")
			{
				numPiece++;
				O_Piece piece = ob.GetComponent("O_Piece") as O_Piece;
				tip = piece.tip;
				ix = piece.ix;
				iy = piece.iy;
				Utilites.HashSet(pieceHash, "FieldPiece" + numPiece + "_tip", tip);
				Utilites.HashSet(pieceHash, "FieldPiece" + numPiece + "_ix", ix);
				Utilites.HashSet(pieceHash, "FieldPiece" + numPiece + "_iy", iy);
			}
			if (obName == "bonus")
			{
				numPiece++;
				O_Bonus bonus = ob.GetComponent("O_Bonus") as O_Bonus;
				tip = bonus.tip;
				ix = bonus.ix;
				iy = bonus.iy;
				Utilites.HashSet(pieceHash, "FieldPiece" + numPiece + "_tip", tip);
				Utilites.HashSet(pieceHash, "FieldPiece" + numPiece + "_ix", ix);
				Utilites.HashSet(pieceHash, "FieldPiece" + numPiece + "_iy", iy);
			}

            if (obName == "artifact")
            {
                numPiece++;
                O_Artifact artifact = ob.GetComponent("O_Artifact") as O_Artifact;
                tip = artifact.tip;
                ix = artifact.ix;
                iy = artifact.iy;
                Utilites.HashSet(pieceHash, "FieldPiece" + numPiece + "_tip", tip);
                Utilites.HashSet(pieceHash, "FieldPiece" + numPiece + "_ix", ix);
                Utilites.HashSet(pieceHash, "FieldPiece" + numPiece + "_iy", iy);
            }
		}
		numPiece = 0;
		Hashtable iceHash = new Hashtable();
		foreach (Transform child in level.transform)
		{
			ob = child.gameObject;
			obName = ob.name;
			if (obName == "ice")
			{
				numPiece++;
				O_FieldIce ice = ob.GetComponent("O_FieldIce") as O_FieldIce;
				tip = ice.tip;
				ix = ice.ix;
				iy = ice.iy;
				Utilites.HashSet(iceHash, "FieldIce" + numPiece + "_tip", tip);
				Utilites.HashSet(iceHash, "FieldIce" + numPiece + "_ix", ix);
				Utilites.HashSet(iceHash, "FieldIce" + numPiece + "_iy", iy);
			}
		}

		Utilites.HashSet(levelHash, "FieldIce", iceHash);
		Utilites.HashSet(levelHash, "FieldPlane", cubeHash);
		Utilites.HashSet(levelHash, "FieldPiece", pieceHash);
		// Writes fixed text under "Level Name", and LoadPlistFile copies that text into levelName
		// on the next load.
		Utilites.HashSet(levelHash, "Level Name", "There is the level name");
		Utilites.HashSet(levelHash, "tipTipsOnThisLevel", (tipTipsOnThisLevel));
		for (int ii = 1; ii <= 9; ii++)
		{
			Utilites.HashSet(levelHash, "permitPiece_" + ii, permitPiece[ii]);
		}
		for (int ii = 1; ii <= 12; ii++)
		{
			Utilites.HashSet(levelHash, "permitBonus_" + ii, permitBonus[ii]);
		}


		//redactor saves
		if (O_Gameplay.itsEditor == 1)
		{
			createdBlock = amountBlock;
			createdCell = amountCell;
		}

		Utilites.HashSet(levelHash, "timeLevel", timeLevel);
		Utilites.HashSet(levelHash, "timeLevelSave", timeLevelSave);
		Utilites.HashSet(levelHash, "coinsTime", coinsTime);
		Utilites.HashSet(levelHash, "taskLevel1", taskLevel1);
		Utilites.HashSet(levelHash, "taskLevel2", taskLevel2);
		Utilites.HashSet(levelHash, "taskLevel3_1_Tip", taskLevel3_1_Tip);
		Utilites.HashSet(levelHash, "taskLevel3_1", taskLevel3_1);
		Utilites.HashSet(levelHash, "taskLevel3_2_Tip", taskLevel3_2_Tip);
		Utilites.HashSet(levelHash, "taskLevel3_2", taskLevel3_2);
		Utilites.HashSet(levelHash, "taskLevel3_3_Tip", taskLevel3_3_Tip);
		Utilites.HashSet(levelHash, "taskLevel3_3", taskLevel3_3);
		Utilites.HashSet(levelHash, "createdBlock", createdBlock);
		Utilites.HashSet(levelHash, "createdCell", createdCell);
		Utilites.HashSet(levelHash, "enabledMirror", enabledMirror);

		print(pathToLevelFile);
		// Writes the whole table to pathToLevelFile, which LoadPlistFile set earlier.
		PListSerializer.SavePlistToFile(pathToLevelFile, levelHash);
	}



	//========================================
	void ZeroVar()
	{
		// Clears all 40x40 cells of the five grids. Cells the file does not mention therefore stay
		// 0 instead of keeping the last level's data.
		for (int ii = 0; ii < 40; ii++)
		{
			for (int i = 0; i < 40; i++)
			{
				fieldDim[ii, i] = 0;
				fieldDim2[ii, i] = 0;
				fieldDim3[ii, i] = 0;
                fieldDim4[ii, i] = 0;
                fieldDim5[ii, i] = 0;
			}
		}
		topCollapseLocal = 0;
	}
	//========================================

	//========================================
	IEnumerator LoadPlistFile()
	{
		// Coroutine. It clears the grids, reads the plist, and waits for the end of the frame
		// before parsing.
		ZeroVar();

		Hashtable levelHash = new Hashtable();
		pathToLevelFile = "Levels/" + levelName;
		Debug.Log(pathToLevelFile);
		PListSerializer.LoadPlistFromRes(pathToLevelFile, levelHash);
		yield return new WaitForEndOfFrame();
		Hashtable cubeHash = (Hashtable)levelHash["FieldPlane"];

		// Counts entries as keys / 3. For example, 756 plane keys give 252 planes, a full 18x14
		// field. A missing key or a value of another type makes the unboxing cast throw.
		int count = cubeHash.Count / 3;
		int i = 1;
		while (i <= count)
		{
			int tip = (int)cubeHash["FieldPlane" + i + "_tip"];
			int ix = (int)cubeHash["FieldPlane" + i + "_ix"];
			int iy = (int)cubeHash["FieldPlane" + i + "_iy"];

			fieldDim[ix, iy] = tip;
			i++;
		}

		Hashtable pieceHash = (Hashtable)levelHash["FieldPiece"];
		count = pieceHash.Count / 3;
		for (int i1 = 1; i1 <= count; i1++)
		{
			int tip = (int)pieceHash["FieldPiece" + i1 + "_tip"];
			int ix = (int)pieceHash["FieldPiece" + i1 + "_ix"];
			int iy = (int)pieceHash["FieldPiece" + i1 + "_iy"];
			fieldDim2[ix, iy] = tip;
		}
		Hashtable iceHash = (Hashtable)levelHash["FieldIce"];
		count = iceHash.Count / 3;
		for (int i1 = 1; i1 <= count; i1++)
		{
			int tip = (int)iceHash["FieldIce" + i1 + "_tip"];
			int ix = (int)iceHash["FieldIce" + i1 + "_ix"];
			int iy = (int)iceHash["FieldIce" + i1 + "_iy"];
			fieldDim3[ix, iy] = tip;
		}
		levelName = (string)levelHash["Level Name"];
        tipTipsOnThisLevel = (float)levelHash["tipTipsOnThisLevel"];
		for (int i1 = 1; i1 <= 9; i1++)
		{
			permitPiece[i1] = (bool)levelHash["permitPiece_" + i1];
		}
		youNeedBonus2 = 0;
		for (int i1 = 1; i1 <= 12; i1++)
		{
			permitBonus[i1] = (bool)levelHash["permitBonus_" + i1];
			// Any permitted bonus sets youNeedBonus2. Only indices 1–12 are read.
			if (permitBonus[i1] == true) youNeedBonus2 = 1;
		}



		timeLevel = (float)levelHash["timeLevel"];
		timeLevelSave = (float)levelHash["timeLevelSave"];
		coinsTime = (float)levelHash["coinsTime"];
		taskLevel1 = (float)levelHash["taskLevel1"];
		taskLevel2 = (float)levelHash["taskLevel2"];
		taskLevel3_1_Tip = (float)levelHash["taskLevel3_1_Tip"];
		taskLevel3_1 = (float)levelHash["taskLevel3_1"];
		taskLevel3_2_Tip = (float)levelHash["taskLevel3_2_Tip"];
		taskLevel3_2 = (float)levelHash["taskLevel3_2"];
		taskLevel3_3_Tip = (float)levelHash["taskLevel3_3_Tip"];
		taskLevel3_3 = (float)levelHash["taskLevel3_3"];
		createdBlock = (float)levelHash["createdBlock"];
		createdCell = (float)levelHash["createdCell"];
		enabledMirror = (float)levelHash["enabledMirror"];
		enabledMirrorOLD = -999f;

		// A level with no created blocks or cells has the matching task cleared, whatever the file
		// stored.
		if (createdBlock == 0) taskLevel1 = 0;
		if (createdCell == 0) taskLevel2 = 0;

		O_M_Console.timeLevel = timeLevel;
		// Waits one fixed update, then refreshes the console and builds the field from the filled
		// grids.
		yield return new WaitForFixedUpdate();
		O_M_Console.U_M_Console();
		C_Field();
	}
	//========================================






































	void L_Level()
	{
		// Reports the level start through the native call with the mode, episode and level number.
		// It then starts the loading coroutine, which builds the field over the next frames, not
		// within this call.
		Debug.Log("L_Level()");

		Debug.Log("FLURRY START " + O_Gameplay.gameMode + " " + (uint)O_M_BG.episode + "" + (uint)curLevel);
		CallNativeCode.FA_StartLevel(O_Gameplay.gameMode, 1, (uint)O_M_BG.episode, (uint)curLevel);


		StartCoroutine(LoadPlistFile());
	}
}

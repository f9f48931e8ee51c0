/*
 * Drives the in-game HUD: each frame it reads shared static state from O_Gameplay, O_Level and
 * O_Menu and redraws button highlights, magic-device charge, the countdown bar, task icons, the
 * coin counter and the mirror icon. It also turns HUD clicks into actions such as pausing,
 * choosing a cursor device or spending a coin. Start looks up every child object and stores it in
 * static fields, and the static helpers U_M_Console, U_TaskIcon, O_TaskIcon and O_Coins work on
 * those fields. So Start must run before any of them is called, or they hit null references.
 */
using UnityEngine;

public class O_M_Console : MonoBehaviour {
	
	#region Consts
	
	/// <summary>
	/// These strings are child object names. Start passes them to UMenu.SetButton to find the
	/// buttons, and O_Clicked compares the clicked object's name against them, so renaming a scene
	/// object breaks both the lookup and the click.
	/// </summary>
	public const string bMenuName = "btn_Menu";
	public const string bMagic1Name = "bMagic1";
	public const string bMagic2Name = "bMagic2";
	public const string bMagic3Name = "bMagic3";
	public const string bMagic4Name = "bMagic4";
	public const string bCoinName = "bCoin";
	public const string timeBarDName = "TimeBarD";
	public const string bCoinTimeName = "bCoinTime";
	public const string bLevelNextName = "bLevelNext";
	public const string bLevelPrevName = "bLevelPrev";
	public const string bTimePlusName = "bTimePlus";
	public const string bTimeMinusName = "bTimeMinus";
	public const string bFinishLevelName = "bFinishLevel";
	public const string bFullAmmoName = "bFullAmmo";
	
	#endregion Consts

	/// <summary>
	/// Two halo sprites per device button plus a pair for the coin. Start overwrites them with Find
	/// results, and O_MD_Texture shows only the pair matching O_Gameplay.cursorMagicDeviceTip.
	/// </summary>
	public GameObject bMagic1_Galo1;
	public GameObject bMagic1_Galo2;
	public GameObject bMagic2_Galo1;
	public GameObject bMagic2_Galo2;
	public GameObject bMagic3_Galo1;
	public GameObject bMagic3_Galo2;
	public GameObject bMagic4_Galo1;
	public GameObject bMagic4_Galo2;
	
	public GameObject bCoin_Galo1;
	public GameObject bCoin_Galo2;
	
	/// <summary>
	/// These are static, so they are shared by every instance. The last Start to run decides which
	/// objects they point at.
	/// </summary>
	public static GameObject bMenu;		//кнопка вызова меню которая в игре
	public static GameObject bMagic1;
	public static GameObject bMagic2;
	public static GameObject bMagic3;
	public static GameObject bMagic4;
	public static GameObject bCoin;		//монетка и счетчик монет
	public static GameObject mirror;	//зеркало
	public static GameObject timeBar;	//шкала времени
	public static GameObject bCoinTime;	//кнопка иконка 30 секунд
	public static GameObject timeBarD;	//шкала времени с алмазом
	public static GameObject timeLock;	//часы стоп-т
	public static GameObject timeBarDiam;	//алмаз на шкале времени
	public static GameObject taskIcon1;	//иконка выбивания блоков
	public static GameObject taskIcon1_Text;
	public static GameObject taskIcon2;	//иконка выбивания клеточек
	public static GameObject taskIcon2_Text;
	public static GameObject scorePivot;	//точка вылета текста очков
	public static GameObject bFinishLevel;//чит кнопка завершения уровня
	public static GameObject bTimeMinus;//чит кнопка
	public static GameObject bTimePlus;//чит кнопка
	public static GameObject bLevelNext;//чит кнопка
	public static GameObject bLevelPrev;//чит кнопка
	public static GameObject bFullAmmo;	//чит кнопка полного магазина
	public static GameObject textCoins;	//текст монетки
	public static GameObject textTime;	//текст времени
	public static GameObject textTimeFreeze;	//текст времени при замораживании
	public static GameObject textScore;	//текст очков
	public static GameObject textLevelNumber;	//текст номера уровня
	public static GameObject taskIcon3_1;		//задачи ACES
	public static GameObject taskIcon3_2;
	public static GameObject taskIcon3_3;
	public static GameObject taskIcon3_1_Text;
	public static GameObject taskIcon3_2_Text;
	public static GameObject taskIcon3_3_Text;
	/// <summary>
	/// Path prefix for objects nested under the "M_Console" child. Text objects and bMenu are found
	/// directly under this transform instead.
	/// </summary>
	private string menuChildName = "M_Console/";


	/// <summary>
	/// Recomputed every active frame: the menu name for Escape or lost focus, the clicked object's
	/// name, or empty.
	/// </summary>
	private string clickedName;
	
	/// <summary>
	/// Score label prefix, read from text.tips in AllText and prepended to the rounded-up score.
	/// </summary>
	string stringScore;	//текст очки
	
	/// <summary>
	/// Set after O_Clicked in Update, so a menu click is judged by the value from the previous
	/// frame.
	/// </summary>
	public bool findMenuObClone;
	
	
	/// <summary>
	/// Alpha applied to the four device buttons and the coin every frame.
	/// </summary>
	public static float globalAlpha;
	public static float globalAlphaD;
	/// <summary>
	/// Animation frame of the diamond, cycling 1..32. It advances every 0.04 s, so one loop takes
	/// about 1.28 s.
	/// </summary>
	int timeBarDiamCadr;
	private float timeBarDiamCadrTime;
	/// <summary>
	/// Timestamps that pace the low-time warning: a 0.6 s alarm interval and a 0.2 s text blink.
	/// </summary>
	private float timeBarTime2;
	private float timeBarTime3;
	/// <summary>
	/// mdRollD is the target sway angle and mdRoll the smoothed angle that is actually applied.
	/// </summary>
	private float mdRoll;
	private float mdRollD;
	private bool timeBarDiamBlink;
	
	public float amountCadrColumn;	//кадров в колумне в общей текстуре
	public float amountCadrString;	//кадров в строке
	public float uuu;	//смещение текст текстуры в самом кадре
	public float vvv;	//смещение текст текстуры в самом кадре
	public float texWidth;	//размер текстуры в кадре
	public float texHeight;	//размер текстуры в кадре

	/// <summary>
	/// Set by Focus when the application loses focus. The next active Update treats it as a menu
	/// click, so the pause menu opens.
	/// </summary>
	bool localFocus;
	
	public float uuu2;	//смещение текст текстуры в самом кадре
	public float vvv2;	//смещение текст текстуры в самом кадре

	/// <summary>
	/// timeGameplay counts seconds used and timeLevel is the limit. scaleTimeBar is the remaining
	/// fraction in 0..1. gamePause holds Time.time at the moment focus was lost.
	/// </summary>
	public static float timeGameplay;
	public static float timeLevel;
	public static float timeDelta;	//отклонения в оценки ACES
	public static float scaleTimeBar;
	public static float gamePause;
	
	
	/// <summary>
	/// True means the completion sparks for that task have already played or must not play.
	/// U_TaskIcon resets them per level.
	/// </summary>
	public static bool taskLevel1_Part;	//частици задач
	public static bool taskLevel2_Part;	//частици задач
	public static bool taskLevel3_1_Part;	//частици задач
	public static bool taskLevel3_2_Part;	//частици задач
	public static bool taskLevel3_3_Part;	//частици задач
	
	
	/// <summary>
	/// Cached in Start from the task text objects.
	/// </summary>
	public static SpriteTextMesh taskIcon3_1_TextTM;	
	public static SpriteTextMesh taskIcon3_2_TextTM;
	public static SpriteTextMesh taskIcon3_3_TextTM;


	/// <summary>
	/// Order matters: clicks are handled only during active gameplay, then focus and score update,
	/// and the display refreshes run last so they show this frame's changes.
	/// </summary>
	void Update () 
	{
		if (O_Gameplay.gameplayIsActive) {
			UMenu.ButtonLight(bMenu, 1);
			#region MD
			// A device button lights up only when its charge is at the maximum of 10, the same
			// condition that lets O_Clicked select it.
			if (O_Gameplay.amountClover == 10) UMenu.ButtonLight(bMagic1, 2);
			if (O_Gameplay.amountDagger == 10) UMenu.ButtonLight(bMagic2, 2);
			if (O_Gameplay.amountTorch == 10) UMenu.ButtonLight(bMagic3, 2);
			if (O_Gameplay.amountMagicStick == 10) UMenu.ButtonLight(bMagic4, 2);
			#endregion MD
			UMenu.ButtonLight(bCoin, 2);
		   // Escape and lost window focus are both routed through the menu button's click path.
		   if (Input.GetKeyDown(KeyCode.Escape)||localFocus) {
    		clickedName = bMenuName;
            localFocus = false;
            }
      		else if (O_Cursor.globalClickedObject) clickedName = O_Cursor.globalClickedObject.name; 
			else 
	 		   clickedName = string.Empty;
		
			O_Clicked(clickedName);
		}
		
		findMenuObClone = false;
		if (O_Menu.findMenuObClonesVar || O_Menu.findMenuObClones2Var) findMenuObClone = true;

		Focus();

		// In gameplay the shown score eases toward playerScoreTemp through CurveValue with factor
		// 5. The text is rebuilt only when the value changes, and U_M_Console sets playerScoreOLD
		// to -999 to force the first write. In any other menu state the score jumps straight to
		// the target.
		if (O_Menu.menuLevel == 100) {		//если есть гемплей то Врменный статус  равен статусу  
			O_Gameplay.playerScore = Utilites.CurveValue(O_Gameplay.playerScore, O_Gameplay.playerScoreTemp, 5);  //тащит очки к врменному статусу  очков 
			if (O_Gameplay.playerScore != O_Gameplay.playerScoreOLD) {
				O_Gameplay.playerScoreOLD = O_Gameplay.playerScore;
				Utilites.U_Text(textScore,stringScore + Mathf.Ceil(O_Gameplay.playerScore), mat.fontConsole);
			} 
		}
		else O_Gameplay.playerScore = O_Gameplay.playerScoreTemp;	
		

		O_MD_Texture();
		O_Mirror();
		O_TaskIcon();
		O_TimeBar();
		O_Coins();
		
	}

	/// <summary>
	/// Only acts while O_Menu.menuLevel is 100. The flag is left set until Update consumes it.
	/// </summary>
	void Focus() {
		if (O_Menu.menuLevel == 100) {
			if (O_Audio.focus == false) {
				localFocus = true;
				gamePause = Time.time;
			}
			else { 
				localFocus = false;
			}
		}
	}

	/// <summary>
	/// Redraws only when enabledMirror differs from enabledMirrorOLD. The value is cast to int: 0
	/// hides the icon, 1 and 2 select frames 251 and 252, and any other value, negatives included,
	/// selects frame 253.
	/// </summary>
	void O_Mirror() {
		if (O_Level.enabledMirror != O_Level.enabledMirrorOLD) {
			O_Level.enabledMirrorOLD = O_Level.enabledMirror;
			switch ((int)O_Level.enabledMirror) {
			case 0: mirror.renderer.enabled = false; break;
			case 1: mirror.renderer.enabled = true;  Utilites.SetTextureCadr(mirror, 251); break;
			case 2: mirror.renderer.enabled = true;  Utilites.SetTextureCadr(mirror, 252); break;
			default: mirror.renderer.enabled = true; Utilites.SetTextureCadr(mirror, 253); break;
			}
		}
	}

	/// <summary>
	/// Counts are clamped to -1..10 before use. -1 means the device is absent and its button is
	/// deactivated. The fill offset is count/10 - 0.5, so 10 gives 0.5, 4 gives -0.1 and 0 gives
	/// -0.5. The offset is written to sharedMaterial, so it reaches every renderer using that
	/// material.
	/// </summary>
	void O_MD_Texture() {
		Utilites.EntityAlpha(bMagic1, globalAlpha);
		Utilites.EntityAlpha(bMagic2, globalAlpha);
		Utilites.EntityAlpha(bMagic3, globalAlpha);
		Utilites.EntityAlpha(bMagic4, globalAlpha);
		Utilites.EntityAlpha(bCoin, globalAlpha);

		O_Gameplay.amountClover = (int)Utilites.FixValue(O_Gameplay.amountClover, -1, 10);
		O_Gameplay.amountDagger = (int)Utilites.FixValue(O_Gameplay.amountDagger, -1, 10);
		O_Gameplay.amountTorch = (int)Utilites.FixValue(O_Gameplay.amountTorch, -1, 10);
		O_Gameplay.amountMagicStick = (int)Utilites.FixValue(O_Gameplay.amountMagicStick, -1, 10);
		
		bMagic1.renderer.sharedMaterial.SetTextureOffset("_Clouds", new Vector2(1f, (float)O_Gameplay.amountClover / 10f - 0.5f));
		bMagic2.renderer.sharedMaterial.SetTextureOffset("_Clouds", new Vector2(1f, (float)O_Gameplay.amountDagger / 10f - 0.5f));
		bMagic3.renderer.sharedMaterial.SetTextureOffset("_Clouds", new Vector2(1f, (float)O_Gameplay.amountTorch / 10f - 0.5f));
		bMagic4.renderer.sharedMaterial.SetTextureOffset("_Clouds", new Vector2(1f, (float)O_Gameplay.amountMagicStick / 10f - 0.5f));

		if (O_Gameplay.amountClover == -1) {
			bMagic1.SetActiveRecursively(false);
		}
		else {
			bMagic1.SetActiveRecursively(true);
		}
		if (O_Gameplay.amountDagger == -1) {
			bMagic2.SetActiveRecursively(false);
		}
		else {
			bMagic2.SetActiveRecursively(true);
		}
		if (O_Gameplay.amountTorch == -1) {
			bMagic3.SetActiveRecursively(false);
		}
		else {
			bMagic3.SetActiveRecursively(true);
		}
		if (O_Gameplay.amountMagicStick == -1) {
			bMagic4.SetActiveRecursively(false);
		}
		else {
			bMagic4.SetActiveRecursively(true);
		}
		
		// Target sway is 4·sin(2.2·t), about ±4 degrees with a period of roughly 2.86 s, smoothed
		// through CurveValue. Only fully charged buttons sway; the rest are reset to 0.
		mdRollD = 4 * Mathf.Sin(Time.time * 2.2f);
		mdRoll = Utilites.CurveValue(mdRoll, mdRollD, 2);
		
		if (O_Gameplay.amountClover == 10) {
			bMagic1.transform.localEulerAngles = new Vector3(0, 0, mdRoll);
		}
		else {
			bMagic1.transform.localEulerAngles = new Vector3(0, 0, 0);
		}
		if (O_Gameplay.amountDagger == 10) {
			bMagic2.transform.localEulerAngles = new Vector3(0, 0, mdRoll);
		}
		else {
			bMagic2.transform.localEulerAngles = new Vector3(0, 0, 0);
		}
		if (O_Gameplay.amountTorch == 10) {
			bMagic3.transform.localEulerAngles = new Vector3(0, 0, mdRoll);
		}
		else {
			bMagic3.transform.localEulerAngles = new Vector3(0, 0, 0);
		}
		if (O_Gameplay.amountMagicStick == 10) {
			bMagic4.transform.localEulerAngles = new Vector3(0, 0, mdRoll);
		}
		else {
			bMagic4.transform.localEulerAngles = new Vector3(0, 0, 0);
		}

		// Halos counter-rotate at 20 degrees per second. All halos are hidden first, so at most
		// one pair is visible; a tip of 0 or anything outside 1..5 shows none.
		float haloRoll = 20 * Time.deltaTime;
				bMagic1_Galo1.renderer.enabled = false;
				bMagic1_Galo2.renderer.enabled = false;
				bMagic2_Galo1.renderer.enabled = false;
				bMagic2_Galo2.renderer.enabled = false;
				bMagic3_Galo1.renderer.enabled = false;
				bMagic3_Galo2.renderer.enabled = false;
				bMagic4_Galo1.renderer.enabled = false;
				bMagic4_Galo2.renderer.enabled = false;
				bCoin_Galo1.renderer.enabled = false;
				bCoin_Galo2.renderer.enabled = false;

		switch (O_Gameplay.cursorMagicDeviceTip) {
			case 1:  
				bMagic1_Galo1.renderer.enabled = true;
				bMagic1_Galo2.renderer.enabled = true;
				bMagic1_Galo1.transform.Rotate(0, 0, haloRoll); 
				bMagic1_Galo2.transform.Rotate(0, 0, -haloRoll); 
				break;
			case 2:  
				bMagic2_Galo1.renderer.enabled = true;
				bMagic2_Galo2.renderer.enabled = true;
				bMagic2_Galo1.transform.Rotate(0, 0, haloRoll); 
				bMagic2_Galo2.transform.Rotate(0, 0, -haloRoll); 
				break;
			case 3:  
				bMagic3_Galo1.renderer.enabled = true;
				bMagic3_Galo2.renderer.enabled = true;
				bMagic3_Galo1.transform.Rotate(0, 0, haloRoll); 
				bMagic3_Galo2.transform.Rotate(0, 0, -haloRoll); 
				break;
			case 4:  
				bMagic4_Galo1.renderer.enabled = true;
				bMagic4_Galo2.renderer.enabled = true;
				bMagic4_Galo1.transform.Rotate(0, 0, haloRoll); 
				bMagic4_Galo2.transform.Rotate(0, 0, -haloRoll); 
				break;
			case 5:  
			bCoin_Galo1.renderer.enabled = true;
			bCoin_Galo2.renderer.enabled = true;
			bCoin_Galo1.transform.Rotate(0, 0, haloRoll); 
			bCoin_Galo2.transform.Rotate(0, 0, -haloRoll); 
			break;
		}
	}
	
	
	
	/// <summary>
	/// timeLock is hidden first and shown again at the end only while time is frozen.
	/// </summary>
	void O_TimeBar() {
		timeLock.renderer.enabled = false;
		if ((Time.time - timeBarDiamCadrTime) > 0.04f) {
			timeBarDiamCadrTime = Time.time;
			timeBarDiamCadr++;
			if (timeBarDiamCadr > 32) timeBarDiamCadr = 1;
			Utilites.SetTextureCadr(timeBarDiam, timeBarDiamCadr);
		}
		// The clock runs only during active gameplay that is not frozen and has no tips showing.
		// Each tick also adds to O_M_LevelResult.timeSpent.
		if (O_Gameplay.gameplayIsActive == true & O_Gameplay.timeFreeze == false & O_Level.tipsHave==false) {
			timeGameplay += Time.deltaTime;
			O_M_LevelResult.timeSpent += Time.deltaTime;
		}
		
		timeBarDiam.transform.Rotate(0, 0, 20 * Time.deltaTime);
	
		// Remaining fraction, clamped to 0..1. With timeLevel 120 and 30 s used: 90/120 = 0.75, so
		// x = -0.54 - 0.75·2.26 = -2.235. A full bar sits at -2.8 and an empty one at -0.54.
		scaleTimeBar = (timeLevel - timeGameplay) / timeLevel;
		scaleTimeBar = Utilites.FixValue(scaleTimeBar, 0f, 1f);
		float localXPos = -0.54f - scaleTimeBar * 2.26f;
		
		float localTimeBarYPos = -3.574f;
		float localTimeBarZPos = -2.85f;
		
		timeBar.transform.localPosition = new Vector3(localXPos, localTimeBarYPos, localTimeBarZPos);
		timeBarD.transform.localPosition = new Vector3(localXPos, localTimeBarYPos, -1.5f);

	
		// Below 10 % remaining, and only at playerDifficulty 2 in unfrozen active gameplay, the
		// time text blinks every 0.2 s and an alarm sounds every 0.6 s. Otherwise the text is
		// forced visible.
		if (scaleTimeBar < 0.1f  && (O_Gameplay.gameplayIsActive == true && O_Gameplay.timeFreeze == false && O_Menu.menuLevel==100 && O_Gameplay.playerDifficulty == 2)) {
			if ((Time.time - timeBarTime3) > 0.2f) {
				timeBarTime3 = Time.time;
				timeBarDiamBlink = !timeBarDiamBlink;
				textTime.renderer.enabled = timeBarDiamBlink;
			}
			if ((Time.time - timeBarTime2) > 0.6f) {
				timeBarTime2 = Time.time;
				O_Audio.soundSource.PlayOneShot(O_Audio.TimeAlrm);
			}
		}
		else {
			textTime.renderer.enabled = true;
		}
		// A freeze lasts 15 s from O_Gameplay.timeFreezeTime and ends here with a sound. This
		// block runs after the blink logic, so a freeze always hides textTime.
		if (O_Gameplay.timeFreeze == true) {
			if ((Time.time - O_Gameplay.timeFreezeTime) > 15) {
				O_Gameplay.timeFreeze = false;
				O_Audio.soundSource.PlayOneShot(O_Audio.TimeUnFreeze);
			}
			textTime.renderer.enabled = false;
			textTimeFreeze.renderer.enabled = true;
			timeLock.renderer.enabled = true;
		}
		else {
			textTimeFreeze.renderer.enabled = false;
			timeLock.renderer.enabled = false;
		}
	}	// O_TimeBar
	
	
	/// <summary>
	/// A count of zero shows "^" and triggers that task's one-time sparks. Third-type tasks
	/// otherwise show the raw count. Blocks and cells show the remaining percentage rounded up: 7
	/// of 20 gives 35 %, and 1 of 300 gives ceil(0.33) = 1 %.
	/// </summary>
	public static void O_TaskIcon() {		
		#region level3
		string tl3_1, tl3_2, tl3_3;
		if (O_Level.taskLevel3_1 == 0) {
			tl3_1 = "^";
			taskLevel3_1_Part = C_TaskIconParticle(taskLevel3_1_Part, taskIcon3_1_Text);
		}
		else tl3_1 = "" + O_Level.taskLevel3_1;

		if (O_Level.taskLevel3_2 == 0) {
			tl3_2 = "^";
			taskLevel3_2_Part = C_TaskIconParticle(taskLevel3_2_Part, taskIcon3_2_Text);
		}
		else tl3_2 = "" + O_Level.taskLevel3_2;
		
		if (O_Level.taskLevel3_3 == 0) {
			tl3_3 = "^";
			taskLevel3_3_Part = C_TaskIconParticle(taskLevel3_3_Part, taskIcon3_3_Text);
		}
		else tl3_3 = "" + O_Level.taskLevel3_3;
		
		#endregion level3
		
		string tl1, tl2;
		if (O_Level.amountBlock == 0) {
			tl1 = "^";
			taskLevel1_Part = C_TaskIconParticle(taskLevel1_Part, taskIcon1_Text);
		}
		else {
			string textTemp = "" + (int)Mathf.Ceil(100 * ((float)O_Level.amountBlock / O_Level.createdBlock));
			tl1 = textTemp + "%";
		}
		
		if (O_Level.amountCell == 0) {
			tl2 = "^";
			taskLevel2_Part = C_TaskIconParticle(taskLevel2_Part, taskIcon2_Text);
		}
		else {
			string textTemp = "" + (int)Mathf.Ceil(100 * ((float)O_Level.amountCell / O_Level.createdCell));
			tl2 = textTemp + "%";
		}
		
		Utilites.U_Text(taskIcon1_Text, tl1, mat.fontConsole);
		Utilites.U_Text(taskIcon2_Text, tl2, mat.fontConsole);
	
		Utilites.U_Text(taskIcon3_1_Text, tl3_1, mat.fontConsole);
		Utilites.U_Text(taskIcon3_2_Text, tl3_2, mat.fontConsole);
		Utilites.U_Text(taskIcon3_3_Text, tl3_3, mat.fontConsole);
	}
	
	/// <summary>
	/// permit is passed by value, so callers must store the result. Sparks and sound fire once, and
	/// only after more than 2 s since O_Level.timeCr.
	/// </summary>
	public static bool C_TaskIconParticle(bool permit, GameObject obj) {
		if ((Time.time - O_Level.timeCr > 2) && permit == false) {
			permit = true;
			Create.Sparks(obj, 10);
			O_Audio.soundSource.PlayOneShot(O_Audio.Dev05_EN);
		}
		return permit;
	}
	
	/// <summary>
	/// Prepares task icons for a level. Each task that is switched off is hidden and has its spark
	/// flag set to true, so it never sparks. Icon frames come from O_Level.SetTipPieces.
	/// </summary>
	public static void U_TaskIcon() {
		taskLevel1_Part = false;
		taskLevel2_Part = false;
		taskLevel3_1_Part = false;
		taskLevel3_2_Part = false;
		taskLevel3_3_Part = false;
		
		if (O_Level.taskLevel3_1_Tip > 0) {
				taskIcon3_1.renderer.enabled = true;
				taskIcon3_1_Text.renderer.enabled = true;
		} else {
				taskIcon3_1.renderer.enabled = false;
				taskIcon3_1_Text.renderer.enabled = false;
				taskLevel3_1_Part = true;
		}
		if (O_Level.taskLevel3_2_Tip > 0) {
				taskIcon3_2.renderer.enabled = true;
				taskIcon3_2_Text.renderer.enabled = true;
		} else {
				taskIcon3_2.renderer.enabled = false;
				taskIcon3_2_Text.renderer.enabled = false;
				taskLevel3_2_Part = true;
		}
		if (O_Level.taskLevel3_3_Tip > 0) {
				taskIcon3_3.renderer.enabled = true;
				taskIcon3_3_Text.renderer.enabled = true;
		} else {
				taskIcon3_3.renderer.enabled = false;
				taskIcon3_3_Text.renderer.enabled = false;
				taskLevel3_3_Part = true;
		}
		Utilites.SetTextureCadr(taskIcon3_1, O_Level.SetTipPieces((int)O_Level.taskLevel3_1_Tip));
		Utilites.SetTextureCadr(taskIcon3_2, O_Level.SetTipPieces((int)O_Level.taskLevel3_2_Tip));
		Utilites.SetTextureCadr(taskIcon3_3, O_Level.SetTipPieces((int)O_Level.taskLevel3_3_Tip));
		Utilites.U_Text(taskIcon3_1_Text, "" + O_Level.taskLevel3_1, mat.fontConsole);
		Utilites.U_Text(taskIcon3_2_Text, "" + O_Level.taskLevel3_2, mat.fontConsole);
		Utilites.U_Text(taskIcon3_3_Text, "" + O_Level.taskLevel3_3, mat.fontConsole);
		
		if (O_Level.taskLevel1 == 1) {
			taskIcon1.renderer.enabled = true;
			taskIcon1_Text.renderer.enabled = true;
		}
		else {
			taskIcon1.renderer.enabled = false;
			taskIcon1_Text.renderer.enabled = false;
			taskLevel1_Part = true;
		}
		if (O_Level.taskLevel2 == 1) {
			taskIcon2.renderer.enabled = true;
			taskIcon2_Text.renderer.enabled = true;
		}
		else {
			taskIcon2.renderer.enabled = false;
			taskIcon2_Text.renderer.enabled = false;
			taskLevel2_Part = true;
		}
	}
	
	/// <summary>
	/// Every device and coin case clears O_Cursor.globalClickedObject so the same click is not
	/// handled again next frame.
	/// </summary>
	void O_Clicked(string name) {
		switch (name) {
			case bMenuName: 
				#region click bMenu
				// The pause menu opens only when no menu clone is flagged and gameplay is active.
				// Any held device cursor is dropped on opening.
				if (!findMenuObClone && O_Gameplay.gameplayIsActive) { 
			
					O_M_GamePause.U_M_GamePause();
					UMenu.MenuOb(null, O_Menu.M_GamePause, "Down", 91);
					D_CursorMagicDevices();
				}
				O_Cursor.globalClickedObject = null;
				#endregion click bMenu
				break;
			
			// In coin mode (tip 5) a device click spends a coin on that device. Otherwise it
			// toggles the device cursor, but only when the device is at full charge.
			case bMagic1Name : switch (O_Gameplay.cursorMagicDeviceTip) {
					case 5: O_ClickCoin(1); break;
					default: if (O_Gameplay.amountClover == 10) EnableCursorMagicDevices(1); break;
				}
				O_Cursor.globalClickedObject = null;
				break;
			case bMagic2Name :  
				switch (O_Gameplay.cursorMagicDeviceTip) {
					case 5: O_ClickCoin(2); break;
					default: if (O_Gameplay.amountDagger == 10) EnableCursorMagicDevices(2); break;
				}
				O_Cursor.globalClickedObject = null;
				break;
			case bMagic3Name :  
				switch (O_Gameplay.cursorMagicDeviceTip) {
					case 5: O_ClickCoin(3); break;
					default: if (O_Gameplay.amountTorch == 10) EnableCursorMagicDevices(3); break;
				}
				O_Cursor.globalClickedObject = null;
				break;
			case bMagic4Name :  
				switch (O_Gameplay.cursorMagicDeviceTip) {
					case 5: O_ClickCoin(4); break;
					default: if (O_Gameplay.amountMagicStick == 10) EnableCursorMagicDevices(4); break;
				}
				O_Cursor.globalClickedObject = null;
				break;
				
			// The coin button enters coin mode (tip 5), or leaves it when pressed again.
			case bCoinName : 
				EnableCursorMagicDevices(5);
				O_Cursor.globalClickedObject = null;
				break;
		
			// The time button only acts in coin mode.
			case bCoinTimeName: 
				switch (O_Gameplay.cursorMagicDeviceTip) {
					case 5: O_ClickCoin(5); break;
				}
				break;
				
			default: break;
		}
	
	}
	
	/// <summary>
	/// objTemp being non-null marks a successful purchase. Only then are the sparks, sound and coin
	/// deduction applied, and D_CursorMagicDevices leaves coin mode.
	/// </summary>
	void O_ClickCoin(int tip) {
		GameObject objTemp = null;
		switch (tip) {
			// Buying time subtracts 10 s from the clock. It can go negative: at 5 s used it
			// becomes -5, and O_TimeBar clamps the bar to full.
			case 5: timeGameplay -= 10; objTemp = timeBarD; break;
			// A full device is refused with a sound and no coin is taken. Adding 2 to 9 gives 11,
			// which O_MD_Texture clamps back to 10 on the same frame.
			case 1: if (O_Gameplay.amountClover != 10)  {
					O_Gameplay.amountClover += 2;
					objTemp = bMagic1;
				}
				else { 
					O_Audio.soundSource.PlayOneShot(O_Audio.menu_No);  
				}
				break;
			
			case 2: if (O_Gameplay.amountDagger != 10)  { 
					O_Gameplay.amountDagger += 2;
					objTemp = bMagic2;
				}
				else { 
					O_Audio.soundSource.PlayOneShot(O_Audio.menu_No);
				}
				break;
			
			case 3: if (O_Gameplay.amountTorch != 10)  {
					O_Gameplay.amountTorch += 2;
					objTemp = bMagic3;
				}
				else { 
					O_Audio.soundSource.PlayOneShot(O_Audio.menu_No); 
				}
				break;
			
			case 4: if (O_Gameplay.amountMagicStick != 10)  {
					O_Gameplay.amountMagicStick += 2;
					objTemp = bMagic4;
				}
				else { 
					O_Audio.soundSource.PlayOneShot(O_Audio.menu_No);
				}
				break;
		}
		if (objTemp != null) {
			Create.Sparks(O_Menu.cursor, 100);
			D_CursorMagicDevices();
			O_Audio.soundSource.PlayOneShot(O_Audio.FX_Coin);
			O_Gameplay.amountCouns--;
		}
	}
	
	/// <summary>
	/// Works as a toggle. Picking the current tip clears it. Picking another tip first removes any
	/// existing cursor device, then records the new tip and creates that device.
	/// </summary>
	void EnableCursorMagicDevices(int tip) {
		if (O_Gameplay.cursorMagicDeviceTip == tip) {
			O_Gameplay.cursorMagicDeviceTip = 0;
			D_CursorMagicDevices();
		} else {
			D_CursorMagicDevices();
			O_Gameplay.cursorMagicDeviceTip = tip;
			Create.CursorMagicDevices(tip);
		}
	}
	
	/// <summary>
	/// Resets the tip to 0, then sends "ApplyDamage" to each object named "curMagicDevice" among
	/// the direct children of O_Level.levelTransform. Iterating a Transform visits only its direct
	/// children.
	/// </summary>
	public static void D_CursorMagicDevices() {
		O_Gameplay.cursorMagicDeviceTip = 0;
		
		GameObject curMagicDevice_GO;
		string curMagicDevice_Name;
		foreach (Transform curMagicDevice_TF in O_Level.levelTransform) {
			curMagicDevice_GO = curMagicDevice_TF.gameObject;
			curMagicDevice_Name = curMagicDevice_GO.name;
			if (curMagicDevice_Name == "curMagicDevice") curMagicDevice_GO.SendMessage("ApplyDamage");
		}
	}

	/// <summary>
	/// Coin frame is 186 plus a step: 1 coin gives 186, 2 give 187, 3 give 188, and 4 or more give
	/// 189. Zero hides the coin and clears the text. A negative count falls to the default and
	/// shows frame 189.
	/// </summary>
	public static void O_Coins() {
		int tip = 0;
		string text = string.Empty;
		switch (O_Gameplay.amountCouns) {
			case 1: tip = 0; break;
			case 2: tip = 1; break;
			case 3: tip = 2; break;
			default: tip = 3; break;
		}
		switch (O_Gameplay.amountCouns) {
			case 0: text = string.Empty; bCoin.renderer.enabled = false; break;
			default: bCoin.renderer.enabled = true; 
				text = "" + O_Gameplay.amountCouns; 
				Utilites.SetTextureCadr(bCoin, 186 + tip); 
				break;
		}
		Utilites.U_Text(textCoins, text, mat.fontConsole);
	}
	
	/// <summary>
	/// Resets the console for a level: task icons, coins, the level number rounded up, a forced
	/// score redraw, and cheat buttons activated or deactivated to match O_Menu.cheats.
	/// </summary>
	public static void U_M_Console() {
		U_TaskIcon();
		O_Coins();
		Utilites.U_Text(textLevelNumber, "" + Mathf.Ceil(O_Gameplay.currentLevel), mat.fontConsole);
		O_Gameplay.playerScoreOLD = -999;
		if (O_Menu.cheats == true) {
			bLevelNext.SetActiveRecursively(true);
			bLevelPrev.SetActiveRecursively(true);
			bTimePlus.SetActiveRecursively(true);
			bTimeMinus.SetActiveRecursively(true);
			bFinishLevel.SetActiveRecursively(true);
			bFullAmmo.SetActiveRecursively(true);
		}
		else {
			bLevelNext.SetActiveRecursively(false);
			bLevelPrev.SetActiveRecursively(false);
			bTimePlus.SetActiveRecursively(false);
			bTimeMinus.SetActiveRecursively(false);
			bFinishLevel.SetActiveRecursively(false);
			bFullAmmo.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Sets the static labels from the text table and caches the score prefix used by Update.
	/// </summary>
	void AllText() {
        Utilites.SetText(bMenuName, this.gameObject, "buttonMenu", mat.fontConsole); 
        Utilites.SetText("textPause", this.gameObject, "textPause", mat.fontConsole);
        Utilites.SetText("textScore", this.gameObject, "textScore", mat.fontConsole);
        Utilites.SetText("textTimeFreeze", this.gameObject, "textTimeFreeze", mat.fontConsole);
        Utilites.SetText("textTime", this.gameObject, "textTime", mat.fontConsole);
        Utilites.SetText("textLevel", this.gameObject, "textLevel", mat.fontConsole);
			stringScore = (string)text.tips["textScore"];
	}

	/// <summary>
	/// Default state: 120 s limit, clock at zero and the bar at half. Each Find that returns null
	/// makes the following .gameObject throw, so every listed child must exist.
	/// </summary>
	void Start () {
		transform.localPosition = new Vector3(0, 0, -5);
		
		AllText();
		
		globalAlphaD = 1;

		timeGameplay = 0;
		timeLevel = 120;
		scaleTimeBar = 0.5f;
		
		bMenu = UMenu.SetButton(transform.gameObject, string.Empty, bMenuName); 
		bMagic1 = UMenu.SetButton(transform.gameObject, menuChildName, bMagic1Name); 
		bMagic2 = UMenu.SetButton(transform.gameObject, menuChildName, bMagic2Name); 
		bMagic3 = UMenu.SetButton(transform.gameObject, menuChildName, bMagic3Name); 
		bMagic4 = UMenu.SetButton(transform.gameObject, menuChildName, bMagic4Name); 
		bCoin = UMenu.SetButton(transform.gameObject, menuChildName, bCoinName); bCoin.renderer.sharedMaterial = mat.blocks;
		
				bLevelNext = UMenu.SetCheatsButton(transform.gameObject, string.Empty, bLevelNextName); 
				bLevelPrev = UMenu.SetCheatsButton(transform.gameObject, string.Empty, bLevelPrevName); 
				bTimePlus = UMenu.SetCheatsButton(transform.gameObject, string.Empty, bTimePlusName); 
				bTimeMinus = UMenu.SetCheatsButton(transform.gameObject, string.Empty, bTimeMinusName); 
				bFinishLevel = UMenu.SetCheatsButton(transform.gameObject, string.Empty, bFinishLevelName); 
				bFullAmmo = UMenu.SetCheatsButton(transform.gameObject, string.Empty, bFullAmmoName); 
				
				timeBar = transform.gameObject.transform.Find(menuChildName + "TimeBar").gameObject;
				timeBarD = UMenu.SetButton(transform.gameObject, menuChildName, timeBarDName);
				scorePivot = transform.gameObject.transform.Find(menuChildName + "scorePivot").gameObject;
				scorePivot.renderer.enabled = false;
				timeLock = transform.gameObject.transform.Find(menuChildName + "TimeLock").gameObject; //часы стоя
				timeBarDiam = transform.gameObject.transform.Find(menuChildName + "TimeBarD/TimeBarDiam").gameObject;
				timeBarDiam.renderer.sharedMaterial = mat.animDiamRed;
				bCoinTime = UMenu.SetButton(transform.gameObject, menuChildName, bCoinTimeName);
				bCoinTime.renderer.enabled = false;
				
		bMagic1_Galo1 = transform.gameObject.transform.Find(menuChildName + "bMagic1_Galo1").gameObject;
		bMagic1_Galo2 = transform.gameObject.transform.Find(menuChildName + "bMagic1_Galo2").gameObject;
		bMagic2_Galo1 = transform.gameObject.transform.Find(menuChildName + "bMagic2_Galo1").gameObject;
		bMagic2_Galo2 = transform.gameObject.transform.Find(menuChildName + "bMagic2_Galo2").gameObject;
		bMagic3_Galo1 = transform.gameObject.transform.Find(menuChildName + "bMagic3_Galo1").gameObject;
		bMagic3_Galo2 = transform.gameObject.transform.Find(menuChildName + "bMagic3_Galo2").gameObject;
		bMagic4_Galo1 = transform.gameObject.transform.Find(menuChildName + "bMagic4_Galo1").gameObject;
		bMagic4_Galo2 = transform.gameObject.transform.Find(menuChildName + "bMagic4_Galo2").gameObject;
		bCoin_Galo1 = transform.gameObject.transform.Find(menuChildName + "bCoin_Galo1").gameObject;
		bCoin_Galo2 = transform.gameObject.transform.Find(menuChildName + "bCoin_Galo2").gameObject;

		textCoins = transform.gameObject.transform.Find("textCoins").gameObject;
		textTime = transform.gameObject.transform.Find("textTime").gameObject;
		textTimeFreeze = transform.gameObject.transform.Find("textTimeFreeze").gameObject;
		textScore = transform.gameObject.transform.Find("textScore").gameObject;
		textLevelNumber = transform.gameObject.transform.Find("textLevelNumber").gameObject;

		mirror = transform.gameObject.transform.Find(menuChildName + "Mirror").gameObject;
		mirror.renderer.sharedMaterial = mat.blocks;
		mirror.renderer.enabled = false;
		
		taskIcon1 = transform.gameObject.transform.Find(menuChildName + "TL1").gameObject;
		taskIcon2 = transform.gameObject.transform.Find(menuChildName + "TL2").gameObject;
		taskIcon1_Text = transform.gameObject.transform.Find("text_TL1").gameObject;
		taskIcon2_Text = transform.gameObject.transform.Find("text_TL2").gameObject;
		
		taskIcon3_1 = transform.gameObject.transform.Find(menuChildName + "TL3_1").gameObject;
		taskIcon3_2 = transform.gameObject.transform.Find(menuChildName + "TL3_2").gameObject;
		taskIcon3_3 = transform.gameObject.transform.Find(menuChildName + "TL3_3").gameObject;
		taskIcon3_1_Text = transform.gameObject.transform.Find("text_TL3_1").gameObject;
		taskIcon3_2_Text = transform.gameObject.transform.Find("text_TL3_2").gameObject;
		taskIcon3_3_Text = transform.gameObject.transform.Find("text_TL3_3").gameObject;
		taskIcon3_1_TextTM = taskIcon3_1_Text.GetComponent<SpriteTextMesh>();
		taskIcon3_2_TextTM = taskIcon3_2_Text.GetComponent<SpriteTextMesh>();
		taskIcon3_3_TextTM = taskIcon3_3_Text.GetComponent<SpriteTextMesh>();
		// Initial frames for the three third-type task icons, replaced by U_TaskIcon.
		Utilites.SetTextureCadr(taskIcon3_1, 1);
		Utilites.SetTextureCadr(taskIcon3_2, 202);
		Utilites.SetTextureCadr(taskIcon3_3, 203);
		Utilites.SetTextureCadr(taskIcon3_3, 203);
	}

}

/*
 * Drives the main menu: it finds the menu's buttons and decorations by child name, keeps its state
 * for the current platform, and routes each click to the matching submenu. Start looks up the
 * objects, stores most of them in static fields and destroys the ones the current platform does
 * not use. Each frame, Update highlights the buttons, refreshes the Arcade and TrophyWay lock
 * state from the player's trophy flags, eases the lock-tip popups in or out, and passes the
 * clicked object's name to O_Clicked. U_M_Menu and O_ButtonArcade are static and use the objects
 * that Start stores, so Start must run before either of them is called.
 */
using UnityEngine;
public class O_M_Menu : MonoBehaviour
{
	private GameObject bAdventure;
	private GameObject bScores;
	private GameObject bOptions;
	private GameObject bQuit;
	private GameObject bProfiles;
	private GameObject bExtras;
	private GameObject bHelp;
	private GameObject biSplash;
	private GameObject bMoreGames;
	private GameObject bElvinexGamesLight;
	private GameObject bElvinexGames;
	/// <summary>
	/// Each constant is the child object name that SetButton looks up in Start and that O_Clicked
	/// matches against the clicked object's name, so a rename in the scene has to be made here too.
	/// The name in a constant is not always its own name: bMoreGamesName is "bFreeGames" and
	/// bBuyNowName is "bUnlockNow".
	/// </summary>
	public const string bOptionsName = "bOptions";
	public const string bArcadeName = "bArcade";
	public const string bAdventureName = "bAdventure";
	public const string bTrophyWayName = "bTrophyWay";
	public const string bQuitName = "bQuit";
	public const string bScoresName = "bScores";
	public const string bProfilesName = "bProfiles";
	public const string bExtrasName = "bExtras";
	public const string bHelpName = "bHelp";
	public const string bArcadeUnlockName = "bArcadeUnlock";
	public const string bTrophyWayUnlockName = "bTrophyWayUnlock";
	public const string bElvinexGamesName = "bElvinexGames";
	public const string bMoreGamesName = "bFreeGames";
	public const string bRateItNowName = "bRateItNow";
	public const string bBuyNowName = "bUnlockNow";
	public const string biSplashName = "biSplash";	
	/// <summary>
	/// On MacAppStore, U_M_Menu sets this to the negation of AppAlreadyPurchased. O_BuyNowBFG reads
	/// it every frame to decide whether to light the buy button and show its sparks.
	/// </summary>
	public static bool permitAlreadyPurch = false;
	/// <summary>
	/// U_M_Menu sets this to the negation of AppAlreadyRated on MacAppStore, and the rate button is
	/// shown only while it is true.
	/// </summary>
	public static bool permitAlreadyRated = false;
	/// <summary>
	/// Each of these three values is the current scale of a tip object, and the matching "D" field
	/// below is its target. O_TableTips moves each current value toward its target every frame.
	/// O_Clicked and U_M_Menu only ever write the targets, plus a full reset of both sets in
	/// U_M_Menu.
	/// </summary>
	public static float textArcadeTipsScale = 0f;
	public static float textTrophyWayTipsScale = 0f;
	public static float tableTipsScale = 0f;
	public static float textArcadeTipsScaleD = 0f;
	public static float textTrophyWayTipsScaleD = 0f;
	public static float tableTipsScaleD = 0f;
	public static string stringWelcome;
	public string clickedName;
	/// <summary>
	/// Start fills these static references. They remain shared by the static methods after the
	/// instance is set up, so a second menu instance would overwrite them.
	/// </summary>
	public static GameObject playerNameM;
	public static GameObject bArcade;
	public static GameObject bBuyNow;
	public static GameObject borderBuyNow;
	public static GameObject buyNowSparks;
	public static GameObject diamR_BuyNow;
	public static GameObject bRateItNow;
	public static GameObject bTrophyWay;
	public static GameObject arcadeLock;
	public static GameObject bArcadeUnlock;
	public static GameObject trophyWayLock;
	public static GameObject bTrophyWayUnlock;
	public static GameObject textArcadeTips;
	public static GameObject textTrophyWay;
	public static GameObject tableTips;
	public static Transform textArcadeTipsTr;
	public static Transform textTrophyWayTr;
	public static Transform tableTipsTr;
	public string hisName;
	private float flashTime = 0f;
	private float flashInterval;
	private float flash2Time = 0f;
	private int flashCount = 0;
	private int flash2Count = 0;
	/// <summary>
	/// This child path is prepended for objects nested under the "M_Menu" child. Lookups without it
	/// search directly under this object.
	/// </summary>
	private string menuChildName = "M_Menu/";
	/// <summary>
	/// The order inside a frame matters. Lighting and lock refresh run first, then the
	/// platform-specific parts and the tip animation. The click is handled last, so a tip opened by
	/// this frame's click has not been through O_TableTips yet.
	/// </summary>
	private void Update()		
	{
		// The cheat unlock buttons only get lit or hidden while O_Menu.cheats is set. Otherwise
		// they keep the zero scale that Start and U_M_Menu give them.
		if (O_Menu.cheats) O_Cheats();

		// bTrophyWay is lit here with 1, and O_ButtonArcade lights it again right after with 1 or
		// -1 depending on the lock. The call made later in the frame is the one that holds.
		UMenu.ButtonLight(this.bAdventure, 1);
		UMenu.ButtonLight(bTrophyWay, 1);
		UMenu.ButtonLight(this.bOptions, 1);
		UMenu.ButtonLight(this.bHelp, 1);
		
		O_ButtonArcade();

		// Each branch only touches objects that Start keeps for that platform. For example, Win
		// lights bProfiles, bQuit and bScores, which Start destroys only on MacAppStore. Adding a
		// platform means keeping this switch and the one in Start in step.
		switch (O_Menu.ourPlatform)
		{
			case O_Menu.PLATFORM.MacAppStore:
				// While the app reports a subscription, the splash button is hidden on every
				// frame, not once.
				if (CallNativeCode.AppAlreadySubscription()) Utilites.HS_Diam(biSplash, false);
				O_BuyNowBFG();
				UMenu.ButtonLight(this.bExtras, 1);
				UMenu.ButtonLight(this.bMoreGames, 1);
				break;
			case O_Menu.PLATFORM.WebPlayer:
				UMenu.ButtonLight(this.bProfiles, 1);
				UMenu.ButtonLight(this.bQuit, 1);
				UMenu.ButtonLight(this.bScores, 1);
				break;
			case O_Menu.PLATFORM.Win:
				UMenu.ButtonLight(this.bProfiles, 1);
				UMenu.ButtonLight(this.bQuit, 1);
				UMenu.ButtonLight(this.bScores, 1);
				// bBuyNow is only lit when resolutionValue is false, because Start and U_M_Menu
				// destroy it on Win when resolutionValue is true.
				if (!O_Menu.resolutionValue) UMenu.ButtonLight(bBuyNow, 1);
				// The highlight object is shown only while the cursor's picked object is this
				// button, and it is hidden again on the first frame after the cursor leaves.
				if (O_Cursor.globalPicketObject == bElvinexGames) bElvinexGamesLight.renderer.enabled = true;
					else bElvinexGamesLight.renderer.enabled = false;
				break;
		}
			
		O_TableTips();
		
		if (O_Cursor.globalClickedObject) O_Clicked(O_Cursor.globalClickedObject.name);
			
	}
	/// <summary>
	/// This only has an effect on MacAppStore, where permitAlreadyPurch comes from U_M_Menu. The
	/// sparks object is toggled only when its state differs, so it is not reactivated every frame.
	/// </summary>
	private void O_BuyNowBFG()
	{
		if (permitAlreadyPurch)
		{
			UMenu.ButtonLight(bBuyNow, 1);
			if (!buyNowSparks.active) buyNowSparks.active = true;
		}
		else if (buyNowSparks.active) buyNowSparks.active = false;	
	}
	/// <summary>
	/// A click anywhere while the tip table is visible collapses all three tips by zeroing their
	/// targets. O_Cursor.wasClick is cleared every frame whether or not it was used, so one click
	/// is consumed once.
	/// </summary>
	private void O_TableTips()
	{
		// The 0.01 threshold keeps a click from collapsing tips that are still hidden or nearly
		// so. A target set by O_Clicked later in the same frame is therefore not undone until
		// another click arrives.
		if (O_Cursor.wasClick && tableTipsScale > 0.01f)
			{
				textArcadeTipsScaleD = 0f;
				textTrophyWayTipsScaleD = 0f;
				tableTipsScaleD = 0f;
			}
		O_Cursor.wasClick = false;

		// CurveValue3 is given the current value, the target and a factor of 3. Its result is
		// stored back, so each frame moves the scale further toward the target.
		textArcadeTipsScale = Utilites.CurveValue3(textArcadeTipsScale, textArcadeTipsScaleD, 3f);
		textTrophyWayTipsScale = Utilites.CurveValue3(textTrophyWayTipsScale, textTrophyWayTipsScaleD, 3f);
		tableTipsScale = Utilites.CurveValue3(tableTipsScale, tableTipsScaleD, 3f);
		
		// The text tips are squeezed horizontally. At a scale of 1 the text gets a localScale of
		// (0.6, 1, 1), while the table uses the same value on all axes.
		textArcadeTipsTr.localScale = new Vector3(textArcadeTipsScale * 0.6f, textArcadeTipsScale, textArcadeTipsScale);
		textTrophyWayTr.localScale = new Vector3(textTrophyWayTipsScale * 0.6f, textTrophyWayTipsScale, textTrophyWayTipsScale);
		tableTipsTr.localScale = new Vector3(tableTipsScale, tableTipsScale, tableTipsScale);
	}
	/// <summary>
	/// This is only called from Update while cheats are on. Each unlock button collapses to zero
	/// scale once its trophy flag is 1, and otherwise it is lit with mode 10.
	/// </summary>
	private void O_Cheats()
	{
		// trophyFounded[8] is the flag that gates TrophyWay in this file, and trophyFounded[0]
		// gates Arcade.
		if (Player.trophyFounded[8] == 1)
			bTrophyWayUnlock.transform.localScale = new Vector3(0f, 0f, 0f);
		else UMenu.ButtonLight(bTrophyWayUnlock, 10);
		
		if (Player.trophyFounded[0] == 1) bArcadeUnlock.transform.localScale = new Vector3(0f, 0f, 0f);
		else UMenu.ButtonLight(bArcadeUnlock, 10);
		
	}
	/// <summary>
	/// This sets the object's texture frame from mat.timeDiamCadr and spins it about Z.
	/// Transform.Rotate takes degrees, so roll is degrees per second after scaling by
	/// Time.deltaTime.
	/// </summary>
	private void RotateDiam(GameObject obj, float roll)
	{
		Utilites.SetTextureCadr(obj, mat.timeDiamCadr);
		obj.transform.Rotate(0, 0, roll * Time.deltaTime);
	}
	/// <summary>
	/// About every 0.6 to 0.8 seconds, with the interval drawn again after each flash, this spawns
	/// one type-0 flash at the next preset position. The counter is incremented before the switch,
	/// so the first flash uses case 1. Once the counter reaches 29 it wraps back to 0.
	/// </summary>
	private void Flash()
	{
		// flashInterval starts at 0, so the first call after load fires as soon as Time.time
		// passes flashTime.
		if (Time.time - flashTime > flashInterval)
		{
		flashTime = Time.time;
		flashInterval = Random.Range(0.6f, 0.8f);
		flashCount++;
			if (flashCount >= 29) flashCount = 0;
				switch (flashCount) 
				{
					// Cases 0 and 1 share a position.
					case 0:
					case 1:
					Create.Flash(4.52f, 2.15f, 1f, 0, this.gameObject);
					break;
					
					case 2:
					Create.Flash(0.15f, 0.65f, 1f, 0, this.gameObject);	
					break;
					
					case 3:
					Create.Flash(0.58f, 2.21f, 1f, 0, this.gameObject);		
					break;
					
					case 4:
					Create.Flash(4.08f, 2.21f, 1f, 0, this.gameObject);	
					break;
					
					case 5:
					Create.Flash(4.49f, 1.42f, 1f, 0, this.gameObject);	
					break;
					
					case 6:
					Create.Flash(0.61f, -1.51f, 1f, 0, this.gameObject);	
					break;
					
					case 7:
					Create.Flash(-2.31f, -2.28f, 1f, 0, this.gameObject);	
					break;
					
					case 8:
					Create.Flash(-4.92f, -1.56f, 1f, 0, this.gameObject);	
					break;
					
					case 9:
					Create.Flash(-2.36f, -1.54f, 1f, 0, this.gameObject);	
					break;
					
					case 10:
					Create.Flash(4.51f, -2.29f, 1f, 0, this.gameObject);	
					break;
					
					case 11:
					Create.Flash(4.02f, -2.26f, 1f, 0, this.gameObject);	
					break;
					
					case 12:
					Create.Flash(4.5f, -1.51f, 1f, 0, this.gameObject);	
					break;
					
					case 13:
					Create.Flash(0.58f, 1.47f, 1f, 0, this.gameObject);	
					break;
					
					case 14:
					Create.Flash(4.08f, 0.67f, 1f, 0, this.gameObject);	
					break;
					
					case 15:
					Create.Flash(0.58f, 2.22f, 1f, 0, this.gameObject);	
					break;
					
					case 16:
					Create.Flash(4.07f, 1.44f, 1f, 0, this.gameObject);	
					break;
					
					case 17:
					Create.Flash(0.8f, -1.71f, 1f, 0, this.gameObject);	
					break;
					
					case 18:
					Create.Flash(1.41f, -2.26f, 1f, 0, this.gameObject);	
					break;
					
					case 19:
					Create.Flash(-1.89f, -2.32f, 1f, 0, this.gameObject);		
					break;
					
					case 20:
					Create.Flash(-4.48f, -1.53f, 1f, 0, this.gameObject);	
					break;
					
					case 21:
					Create.Flash(0.43f, 1.36f, 1f, 0, this.gameObject);	
					break;
					
					case 22:
					Create.Flash(-2.31f, -1.52f, 1f, 0, this.gameObject);		
					break;
					
					case 23:
					Create.Flash(-4.54f, -2.56f, 1f, 0, this.gameObject);	
					break;
					
					case 24:
					Create.Flash(1.21f, -2.72f, 1f, 0, this.gameObject);				
					break;
					
					case 25:
					Create.Flash(3.92f, -2.68f, 1f, 0, this.gameObject);	
					break;
					
					case 26:
					Create.Flash(4.22f, 0.22f, 1f, 0, this.gameObject);	
					break;
					
					case 27:
					Create.Flash(0.16f, 1.44f, 1f, 0, this.gameObject);	
					break;
					
					case 28:
					Create.Flash(0.54f, 2.22f, 1f, 0, this.gameObject);	
					break;
					
					case 29:
					Create.Flash(4.08f, 1.44f, 1f, 0, this.gameObject);	
					break;
				}
		}
	}
	/// <summary>
	/// On a fixed 0.06-second step, this spawns a type-1 flash at the next point in a long preset
	/// list of positions. The counter wraps to 0 once it reaches 118, so the sequence repeats from
	/// the first case.
	/// </summary>
	private void Flash2()
	{
		if (Time.time - flash2Time > 0.06f)
		{
		flash2Time = Time.time;
		flash2Count++;
			// The reset happens before the switch, so the value 0 is reached right after the wrap.
			if (flash2Count >= 118) flash2Count = 0;
				switch (flash2Count) 
				{
					case 0:
					Create.Flash(-3.16f, 3.51f, 1f, 1, this.gameObject);
					break;
					
					case 1:
					Create.Flash(-3.13f, 3.68f, 1f, 1, this.gameObject);	
					break;
					
					case 2:
					Create.Flash(-3.26f, 3.72f, 1f, 1, this.gameObject);		
					break;
					
					case 3:
					Create.Flash(-3.4f, 3.73f, 1f, 1, this.gameObject);	
					break;
					
					case 4:
					Create.Flash(-3.51f, 3.6f, 1f, 1, this.gameObject);	
					break;
					
					case 5:
					Create.Flash(-3.52f, 3.45f, 1f, 1, this.gameObject);	
					break;
					
					case 6:
					Create.Flash(-3.43f, 3.38f, 1f, 1, this.gameObject);	
					break;
					
					case 7:
					Create.Flash(-3.32f, 3.27f, 1f, 1, this.gameObject);	
					break;
					
					case 8:
					Create.Flash(-3.25f, 3.2f, 1f, 1, this.gameObject);	
					break;
					
					case 9:
					Create.Flash(-3.38f, 3.21f, 1f, 1, this.gameObject);	
					break;
					
					case 10:
					Create.Flash(-3.56f, 3.28f, 1f, 1, this.gameObject);	
					break;
					
					case 11:
					Create.Flash(-3.51f, 3.13f, 1f, 1, this.gameObject);	
					break;
					
					case 12:
					Create.Flash(-3.35f, 3.13f, 1f, 1, this.gameObject);	
					break;
					
					case 13:
					Create.Flash(-3.2f, 3.1f, 1f, 1, this.gameObject);	
					break;
					
					case 14:
					Create.Flash(-3.08f, 3.1f, 1f, 1, this.gameObject);	
					break;
					
					case 15:
					Create.Flash(-2.98f, 3.1f, 1f, 1, this.gameObject);		
					break;
					
					case 16:
					Create.Flash(-3.1f, 3.17f, 1f, 1, this.gameObject);	
					break;
					
					case 17:
					Create.Flash(-3.2f, 3.23f, 1f, 1, this.gameObject);		
					break;
					
					case 18:
					Create.Flash(-3.28f, 3.33f, 1f, 1, this.gameObject);	
					break;
					
					case 19:
					Create.Flash(-3.35f, 3.4f, 1f, 1, this.gameObject);		
					break;
					
					case 20:
					Create.Flash(-3.4f, 3.51f, 1f, 1, this.gameObject);	
					break;
					
					case 21:
					Create.Flash(-3.39f, 3.64f, 1f, 1, this.gameObject);	
					break;
					
					case 22:
					Create.Flash(-3.29f, 3.65f, 1f, 1, this.gameObject);		
					break;
					
					case 23:
					Create.Flash(-3.22f, 3.62f, 1f, 1, this.gameObject);	
					break;
					
					case 24:
					Create.Flash(-3.17f, 3.52f, 1f, 1, this.gameObject);	
					break;
					
					case 25:
					Create.Flash(-3.36f, 2.77f, 1f, 1, this.gameObject);				
					break;
					
					case 26:
					Create.Flash(-3.26f, 2.79f, 1f, 1, this.gameObject);	
					break;
					
					case 27:
					Create.Flash(-3.31f, 2.88f, 1f, 1, this.gameObject);	
					break;
					
					case 28:
					Create.Flash(-3.47f, 2.91f, 1f, 1, this.gameObject);	
					break;
					
					case 29:
					Create.Flash(-3.52f, 2.85f, 1f, 1, this.gameObject);	
					break;
					
					case 30:
					Create.Flash(-3.48f, 2.75f, 1f, 1, this.gameObject);		
					break;
					
					case 31:
					Create.Flash(-3.41f, 2.84f, 1f, 1, this.gameObject);	
					break;
					
					case 32:
					Create.Flash(-3.41f, 2.75f, 1f, 1, this.gameObject);	
					break;
					
					case 33:
					Create.Flash(-3.39f, 2.66f, 1f, 1, this.gameObject);	
					break;
					
					case 34:
					Create.Flash(-3.4f, 2.55f, 1f, 1, this.gameObject);	
					break;
					
					case 35:
					Create.Flash(-3.43f, 2.69f, 1f, 1, this.gameObject);	
					break;
					
					case 36:
					Create.Flash(-3.5f, 2.61f, 1f, 1, this.gameObject);	
					break;
					
					case 37:
					Create.Flash(-3.59f, 2.56f, 1f, 1, this.gameObject);	
					break;
					
					case 38:
					Create.Flash(-3.65f, 2.74f, 1f, 1, this.gameObject);	
					break;
					
					case 39:
					Create.Flash(-3.6f, 2.75f, 1f, 1, this.gameObject);		
					break;
					
					case 40:
					Create.Flash(-3.6f, 2.64f, 1f, 1, this.gameObject);	
					break;
					
					case 41:
					Create.Flash(-3.65f, 2.66f, 1f, 1, this.gameObject);		
					break;
					
					case 42:
					Create.Flash(-3.59f, 2.87f, 1f, 1, this.gameObject);	
					break;
					
					case 43:
					Create.Flash(-3.69f, 2.88f, 1f, 1, this.gameObject);		
					break;
					
					case 44:
					Create.Flash(-3.77f, 2.88f, 1f, 1, this.gameObject);	
					break;
					
					case 45:
					Create.Flash(-3.86f, 2.88f, 1f, 1, this.gameObject);		
					break;
					
					case 46:
					Create.Flash(-3.71f, 2.93f, 1f, 1, this.gameObject);	
					break;
					
					case 47:
					Create.Flash(-3.73f, 2.81f, 1f, 1, this.gameObject);	
					break;
					
					case 48:
					Create.Flash(-3.71f, 2.69f, 1f, 1, this.gameObject);	
					break;
					
					case 49:
					Create.Flash(-3.71f, 2.59f, 1f, 1, this.gameObject);	
					break;
					
					case 50:
					Create.Flash(-3.77f, 2.69f, 1f, 1, this.gameObject);	
					break;
					
					case 51:
					Create.Flash(-3.82f, 2.74f, 1f, 1, this.gameObject);	
					break;
					
					case 52:
					Create.Flash(-3.77f, 2.79f, 1f, 1, this.gameObject);	
					break;
					
					case 53:
					Create.Flash(-3.76f, 2.69f, 1f, 1, this.gameObject);	
					break;
					
					case 54:
					Create.Flash(-3.79f, 2.64f, 1f, 1, this.gameObject);	
					break;
					
					case 55:
					Create.Flash(-3.85f, 2.69f, 1f, 1, this.gameObject);		
					break;
					
					case 56:
					Create.Flash(-3.94f, 2.81f, 1f, 1, this.gameObject);	
					break;
					
					case 57:
					Create.Flash(-3.94f, 2.75f, 1f, 1, this.gameObject);	
					break;
					
					case 58:
					Create.Flash(-3.95f, 2.66f, 1f, 1, this.gameObject);	
					break;
					
					case 59:
					Create.Flash(-3.98f, 2.64f, 1f, 1, this.gameObject);		
					break;
					
					case 60:
					Create.Flash(-3.86f, 2.86f, 1f, 1, this.gameObject);	
					break;
					
					case 61:
					Create.Flash(-3.92f, 2.88f, 1f, 1, this.gameObject);	
					break;
					
					case 62:
					Create.Flash(-4.01f, 2.88f, 1f, 1, this.gameObject);	
					break;
					
					case 63:
					Create.Flash(-4.08f, 2.87f, 1f, 1, this.gameObject);	
					break;
					
					case 64:
					Create.Flash(-4.19f, 2.88f, 1f, 1, this.gameObject);	
					break;
					
					case 65:
					Create.Flash(-4.26f, 2.9f, 1f, 1, this.gameObject);	
					break;
					
					case 66:
					Create.Flash(-4.02f, 2.93f, 1f, 1, this.gameObject);	
					break;
					
					case 67:
					Create.Flash(-4.02f, 2.82f, 1f, 1, this.gameObject);
					break;
					
					case 68:
					Create.Flash(-4.03f, 2.73f, 1f, 1, this.gameObject);	
					break;
					
					case 69:
					Create.Flash(-4.02f, 2.68f, 1f, 1, this.gameObject);	
					break;
					
					case 70:
					Create.Flash(-4.02f, 2.58f, 1f, 1, this.gameObject);	
					break;
					
					case 71:
					Create.Flash(-4.17f, 2.76f, 1f, 1, this.gameObject);		
					break;
					
					case 72:
					Create.Flash(-4.17f, 2.69f, 1f, 1, this.gameObject);		
					break;
					
					case 73:
					Create.Flash(-4.16f, 2.62f, 1f, 1, this.gameObject);	
					break;
					
					case 74:
					Create.Flash(-4.21f, 2.73f, 1f, 1, this.gameObject);		
					break;
					
					case 75:
					Create.Flash(-4.25f, 2.77f, 1f, 1, this.gameObject);	
					break;
					
					case 76:
					Create.Flash(-4.23f, 2.69f, 1f, 1, this.gameObject);	
					break;
					
					case 77:
					Create.Flash(-4.24f, 2.63f, 1f, 1, this.gameObject);	
					break;
					
					case 78:
					Create.Flash(-4.33f, 2.68f, 1f, 1, this.gameObject);		
					break;
					
					case 79:
					Create.Flash(-4.3f, 2.73f, 1f, 1, this.gameObject);		
					break;
					
					case 80:
					Create.Flash(-4.34f, 2.77f, 1f, 1, this.gameObject);	
					break;
					
					case 81:
					Create.Flash(-4.37f, 2.71f, 1f, 1, this.gameObject);	
					break;
					
					case 82:
					Create.Flash(-4.34f, 2.62f, 1f, 1, this.gameObject);	
					break;
					
					case 83:
					Create.Flash(-4.3f, 2.66f, 1f, 1, this.gameObject);		
					break;
					
					case 84:
					Create.Flash(-4.42f, 2.74f, 1f, 1, this.gameObject);	
					break;
					
					case 85:
					Create.Flash(-4.43f, 2.68f, 1f, 1, this.gameObject);	
					break;
					
					case 86:
					Create.Flash(-4.47f, 2.63f, 1f, 1, this.gameObject);	
					break;
					
					case 87:
					Create.Flash(-4.49f, 2.7f, 1f, 1, this.gameObject);		
					break;
					
					case 88:
					Create.Flash(-4.51f, 2.63f, 1f, 1, this.gameObject);	
					break;
					
					case 89:
					Create.Flash(-4.55f, 2.68f, 1f, 1, this.gameObject);		
					break;
					
					case 90:
					Create.Flash(-4.55f, 2.77f, 1f, 1, this.gameObject);	
					break;
					
					case 91:
					Create.Flash(-4.63f, 2.89f, 1f, 1, this.gameObject);	
					break;
					
					case 92:
					Create.Flash(-4.64f, 2.81f, 1f, 1, this.gameObject);	
					break;
					
					case 93:
					Create.Flash(-4.64f, 2.7f, 1f, 1, this.gameObject);	
					break;
					
					case 94:
					Create.Flash(-4.64f, 2.62f, 1f, 1, this.gameObject);	
					break;
					
					case 95:
					Create.Flash(-4.74f, 2.62f, 1f, 1, this.gameObject);	
					break;
					
					case 96:
					Create.Flash(-4.86f, 2.62f, 1f, 1, this.gameObject);	
					break;
					
					case 97:
					Create.Flash(-4.97f, 2.68f, 1f, 1, this.gameObject);		
					break;
					
					case 98:
					Create.Flash(-4.97f, 2.89f, 1f, 1, this.gameObject);	
					break;
					
					case 99:
					Create.Flash(-4.98f, 3.05f, 1f, 1, this.gameObject);		
					break;
					
					case 100:
					Create.Flash(-4.98f, 3.17f, 1f, 1, this.gameObject);	
					break;
					
					case 101:
					Create.Flash(-4.98f, 3.3f, 1f, 1, this.gameObject);		
					break;
					
					case 102:
					Create.Flash(-4.99f, 3.42f, 1f, 1, this.gameObject);		
					break;
					
					case 103:
					Create.Flash(-4.98f, 3.54f, 1f, 1, this.gameObject);		
					break;
					
					case 104:
					Create.Flash(-4.93f, 3.63f, 1f, 1, this.gameObject);		
					break;
					
					case 105:
					Create.Flash(-4.84f, 3.65f, 1f, 1, this.gameObject);		
					break;
					
					case 106:
					Create.Flash(-4.69f, 3.65f, 1f, 1, this.gameObject);				
					break;
					
					case 107:
					Create.Flash(-4.52f, 3.65f, 1f, 1, this.gameObject);			
					break;
					
					case 108:
					Create.Flash(-4.4f, 3.65f, 1f, 1, this.gameObject);			
					break;
					
					case 109:
					Create.Flash(-4.23f, 3.65f, 1f, 1, this.gameObject);				
					break;
					
					case 110:
					Create.Flash(-4.09f, 3.65f, 1f, 1, this.gameObject);			
					break;
					
					case 111:
					Create.Flash(-3.93f, 3.65f, 1f, 1, this.gameObject);		
					break;
					
					case 112:
					Create.Flash(-3.76f, 3.65f, 1f, 1, this.gameObject);		
					break;
					
					case 113:
					Create.Flash(-3.59f, 3.65f, 1f, 1, this.gameObject);			
					break;
					
					case 114:
					Create.Flash(-3.5f, 3.65f, 1f, 1, this.gameObject);			
					break;
					
					case 115:
					Create.Flash(-3.39f, 3.72f, 1f, 1, this.gameObject);			
					break;
					
					case 116:
					Create.Flash(-3.25f, 3.72f, 1f, 1, this.gameObject);			
					break;
					
					case 117:
					Create.Flash(-3.09f, 3.69f, 1f, 1, this.gameObject);			
					break;
					
					case 118:
					Create.Flash(-3.15f, 3.54f, 1f, 1, this.gameObject);		
					break;
				}
		}
	}
	/// <summary>
	/// The switch matches the clicked object's name against the button name constants. Each handled
	/// case clears O_Cursor.globalClickedObject so the click is not handled again on the next
	/// frame. A name that matches no case leaves it as it is.
	/// </summary>
	private void O_Clicked(string name)
	{	
		switch (name)
		{
			case bRateItNowName:
				// A "rate_btn_mainmenu_clicked" event is reported with empty extra values, and the
				// rate reminder counter is reset to 0 before switching to the rate menu.
				CallNativeCode.FA_ReportingEvent("rate_btn_mainmenu_clicked", string.Empty, string.Empty);
				O_M_RateItNow.reminder = 0;
				UMenu.MenuOb(O_Menu.M_Menu, O_Menu.M_RateItNow, "Left", 18);
				O_Cursor.globalClickedObject = null;
				break;
			case bBuyNowName:
				// U_M_BuyNow runs on every platform. Only MacAppStore and Win then move to a buy
				// menu, and Win first prepares its own buy screen. On other platforms the click
				// only clears the cursor.
				O_M_BuyNow.U_M_BuyNow();
				switch (O_Menu.ourPlatform)
				{
					case O_Menu.PLATFORM.MacAppStore:
						UMenu.MenuOb(O_Menu.M_Menu, O_Menu.M_BuyNow, "Left", 17);
						break;
					case O_Menu.PLATFORM.Win:
						O_M_BuyNowELVINEX.U_M_BuyNowELVINEX();
						UMenu.MenuOb(O_Menu.M_Menu, O_Menu.M_BuyNowELVINEX, "Left", 19);
						break;
				}
				O_Cursor.globalClickedObject = null;
				break;
			case bExtrasName:
				// The store name chooses between two extras screens, each prepared before the
				// transition to it. Any store name other than "GooglePlay" gets the default one.
				Create.TrophiesInGameCanter();
				if (CallNativeCode.getNameStore() == "GooglePlay")
				{
					O_M_ExtrasAM.U_M_ExtrasAM();
					UMenu.MenuOb(O_Menu.M_Menu, O_Menu.M_ExtrasAM, "Right", 22);
				}
				else
				{
					O_M_Extras.U_M_Extras();
					UMenu.MenuOb(O_Menu.M_Menu, O_Menu.M_Extras, "Right", 16);
				}
				O_Cursor.globalClickedObject = null;
				O_Cursor.globalClickedObject = null;
				break;
			case biSplashName:
				CallNativeCode.biSplash();
				O_Cursor.globalClickedObject = null;
				break;
			case bArcadeUnlockName:
				// These are the cheat buttons. Setting the trophy flag to 1 unlocks the mode. On
				// the next Update, O_ButtonArcade removes the lock, and while cheats are on,
				// O_Cheats collapses the unlock button.
				Player.trophyFounded[0] = 1;
				O_Cursor.globalClickedObject = null;
				break;
			case bTrophyWayUnlockName:
				Player.trophyFounded[8] = 1;
				O_Cursor.globalClickedObject = null;
				break;			
			case bMoreGamesName:
				CallNativeCode.bMoreGames();
				O_Cursor.globalClickedObject = null;
				break;				
			case bElvinexGamesName:
				// This opens the link in the platform's external handler, and the menu stays where
				// it is.
				Application.OpenURL("http://www.studio.example/");
				O_Cursor.globalClickedObject = null;
				break;
			case bProfilesName:
				// Each submenu's static setup method runs before MenuOb moves from M_Menu to that
				// submenu, in the direction given by the string argument.
				O_M_Profiles.U_M_Profiles();
				UMenu.MenuOb(O_Menu.M_Menu, O_Menu.M_Profiles, "Down", 2);
				O_Cursor.globalClickedObject = null;
				break;				
			case bOptionsName:
				O_M_Options.U_M_Options();
				UMenu.MenuOb(O_Menu.M_Menu, O_Menu.M_Options, "Up", 5);
				O_Cursor.globalClickedObject = null;
				break;				
			case bScoresName:
				O_M_Scores.U_M_Scores();
				UMenu.MenuOb(O_Menu.M_Menu, O_Menu.M_Scores, "Right", 6);
				O_Cursor.globalClickedObject = null;
				break;
			case bHelpName:
				// This flag is set before the help screen is prepared, so that it is in place when
				// U_M_Help and the transition run.
				O_Menu.findMenuObClonesVar = true;
				O_M_Help.U_M_Help();
				UMenu.MenuOb(O_Menu.M_Menu, O_Menu.M_Help, "Up", 7);
				O_Cursor.globalClickedObject = null;
				break;
			case bArcadeName:
				// Arcade opens only when trophyFounded[0] is above 0. Otherwise the tip table and
				// the Arcade tip grow to full size and the TrophyWay tip shrinks, so at most one
				// tip text is shown. This test uses "> 0", while O_ButtonArcade uses "== 1".
				if (Player.trophyFounded[0] > 0)
				{
				// Player state is moved into gameplay before the mode screen is prepared.
				Player.PlayerToGameplay();
				O_M_Arcade.U_M_Arcade();
				UMenu.MenuOb(O_Menu.M_Menu, O_Menu.M_Arcade, "Left", 14);
				}
				else 
				{
					// Only the targets change here, and O_TableTips then scales the objects up
					// over the following frames.
					tableTipsScaleD = 1f;
					textTrophyWayTipsScaleD = 0f;
					textArcadeTipsScaleD = 1f;
				}
				O_Cursor.globalClickedObject = null;
				break;	
			case bTrophyWayName:
				// This mirrors the Arcade case with trophyFounded[8], and it shows the TrophyWay
				// tip in place of the Arcade one.
				if (Player.trophyFounded[8] > 0)
				{
				Player.PlayerToGameplay();
				O_M_TrophyWay.U_M_TrophyWay();
				UMenu.MenuOb(O_Menu.M_Menu, O_Menu.M_TrophyWay, "Left", 15);
				}
				else
				{
				tableTipsScaleD = 1f;
				textTrophyWayTipsScaleD = 1f;
				textArcadeTipsScaleD = 0f;
				}
				O_Cursor.globalClickedObject = null;
				break;	
			case bAdventureName:
				// PlayerToGameplay runs on both paths. With an adventureScore of 0 the player goes
				// to difficulty selection, and any other score goes straight to the adventure
				// screen.
				Player.PlayerToGameplay();
				if (Player.adventureScore == 0)
				{
				O_M_Difficulty.U_M_Difficulty();
				UMenu.MenuOb(O_Menu.M_Menu, O_Menu.M_Difficulty, "Left", 9);
				}
				else
				{
				O_M_Adventure.U_M_Adventure();
				UMenu.MenuOb(O_Menu.M_Menu, O_Menu.M_Adventure, "Left", 12);
				}
				O_Cursor.globalClickedObject = null;
				break;									
			case bQuitName:
				// Quit only opens the confirmation menu, and no setup call comes first.
				UMenu.MenuOb(O_Menu.M_Menu, O_Menu.M_Quit, "Up", 10);
				O_Cursor.globalClickedObject = null;
				break;	
		}	
	}
	/// <summary>
	/// The lock display follows the trophy flags. When a flag is exactly 1, the button is lit with
	/// 1 and its lock hidden. For any other value, the button gets -1 and its lock is shown. This
	/// is called every frame from Update and once from U_M_Menu.
	/// </summary>
	public static void O_ButtonArcade()
	{	
		if (Player.trophyFounded[8] == 1)
		{
			UMenu.ButtonLight(bTrophyWay, 1);
			Utilites.HS_Diam(trophyWayLock, false);  
		}
		else
		{
			UMenu.ButtonLight(bTrophyWay, -1);
			Utilites.HS_Diam(trophyWayLock, true);  
		}
		if (Player.trophyFounded[0] == 1)
		{
			UMenu.ButtonLight(bArcade, 1);
			Utilites.HS_Diam(arcadeLock, false);  
		}
		else
		{
			UMenu.ButtonLight(bArcade, -1);
			Utilites.HS_Diam(arcadeLock, true);  
		}
	}
	/// <summary>
	/// This static reset is separate from Start. It reapplies store-dependent button visibility,
	/// collapses the cheat buttons and all three tips, zeroes both current and target tip scales so
	/// nothing animates in, and then refreshes the locks. It dereferences the static objects, so
	/// Start must have filled them first.
	/// </summary>
	public static void U_M_Menu()
	{
		switch (O_Menu.ourPlatform)
		{
			case O_Menu.PLATFORM.MacAppStore:
				// The flags store the negation of the native answers. A rated app hides the rate
				// button, and a purchased app hides the buy button, its border and its marker.
				permitAlreadyRated = !CallNativeCode.AppAlreadyRated();
				Utilites.HS_Diam(bRateItNow, permitAlreadyRated);	
				
				permitAlreadyPurch = !CallNativeCode.AppAlreadyPurchased();
				Utilites.HS_Button(bBuyNow, permitAlreadyPurch);
				Utilites.HS_Diam(borderBuyNow, permitAlreadyPurch);
				Utilites.HS_Diam(diamR_BuyNow, permitAlreadyPurch);
				break;
			case O_Menu.PLATFORM.WebPlayer:
				break;
			case O_Menu.PLATFORM.Win:
				// Destroyed Unity objects compare equal to null, so once the buy objects are gone
				// this guard skips the block. Objects created in a scene without a buy button are
				// skipped too.
				if (O_Menu.resolutionValue)
				{
					if (bBuyNow != null)
					{
						// The objects are hidden before they are destroyed. Unity runs Destroy at
						// the end of the frame, so hiding them first keeps them off screen for the
						// rest of the current frame.
						Utilites.HS_Diam(bBuyNow, false);
						Utilites.HS_Diam(borderBuyNow, false);
						Utilites.HS_Diam(diamR_BuyNow, false);
						Utilites.HS_Diam(buyNowSparks, false);
						Destroy(bBuyNow);
						Destroy(borderBuyNow);
						Destroy(diamR_BuyNow);
						Destroy(buyNowSparks);
					}
				}
				break;
		}
		// The collapse below runs on every platform. Any tip or cheat button that was left open
		// becomes invisible until its target is raised again.
		bArcadeUnlock.transform.localScale = new Vector3(0f, 0f, 0f);
		bTrophyWayUnlock.transform.localScale = new Vector3(0f, 0f, 0f);
		textArcadeTips.transform.localScale = new Vector3(0f, 0f, 0f);
		textTrophyWay.transform.localScale = new Vector3(0f, 0f, 0f);
		tableTips.transform.localScale = new Vector3(0f, 0f, 0f);
		tableTipsScaleD = 0f;
		textTrophyWayTipsScaleD = 0f;
		textArcadeTipsScaleD = 0f;
		tableTipsScale = 0f;
		textTrophyWayTipsScale = 0f;
		textArcadeTipsScale = 0f;

		O_ButtonArcade();
	}
	/// <summary>
	/// This fills each button's label from a text key, by child name. It also caches the welcome
	/// string from text.tips, and the cast assumes that entry is a string. The tip objects are
	/// labelled here by literal names that must match the Find calls in Start.
	/// </summary>
	private void AllText()
	{
		Utilites.SetText(bArcadeName, this.gameObject, "buttonArcade");
		Utilites.SetText(bAdventureName, this.gameObject, "buttonAdventure");
		Utilites.SetText(bTrophyWayName, this.gameObject, "buttonTrophyWay");
		Utilites.SetText(bExtrasName, this.gameObject, "buttonExtras");
		Utilites.SetText(bOptionsName, this.gameObject, "buttonOptions");
		Utilites.SetText(bHelpName, this.gameObject, "buttonHelp");
		Utilites.SetText(bQuitName, this.gameObject, "buttonQuit");
		Utilites.SetText(bScoresName, this.gameObject, "buttonScores");
		Utilites.SetText(bProfilesName, this.gameObject, "buttonProfiles");
		Utilites.SetText(bBuyNowName, this.gameObject, "buttonUnlock");
		Utilites.SetText(bMoreGamesName, this.gameObject, "buttonFreeGames");
		stringWelcome = (string)(text.tips) ["textWelcome"];
		Utilites.SetText("textArcadeTips", this.gameObject, "lockArcadeTips");
		Utilites.SetText("textTrophyWay", this.gameObject, "lockTrophyWayTips");
	}
	void Start()
	{
		// Find searches by path under this object, so each name or path used below must exist in
		// the menu prefab. A missing child makes the ".gameObject" access fail.
		print("Main manu SHOWN!!!!");
		// The menu is placed at its parent's origin before anything else is set up.
		this.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		Utilites.SetAnimDiam(this.gameObject);	
		// Labels are set before the button lookups, which use the same child names.
		AllText();

		// The empty path means these buttons are children of this object. The buttons given
		// menuChildName live under the "M_Menu" child.
		bArcade = UMenu.SetButton(this.gameObject, string.Empty, bArcadeName);
		bAdventure = UMenu.SetButton(this.gameObject, string.Empty, bAdventureName);
		bTrophyWay = UMenu.SetButton(this.gameObject, string.Empty, bTrophyWayName);
		bOptions =  UMenu.SetButton(this.gameObject, string.Empty, bOptionsName);
		bQuit =  UMenu.SetButton(this.gameObject, string.Empty, bQuitName);
		bScores = UMenu.SetButton(this.gameObject, string.Empty, bScoresName);
		bProfiles = UMenu.SetButton(this.gameObject, string.Empty, bProfilesName);
		bExtras = UMenu.SetButton(this.gameObject, string.Empty, bExtrasName);
		bHelp = UMenu.SetButton(this.gameObject, string.Empty, bHelpName);
		bElvinexGames =  UMenu.SetButton(this.gameObject, menuChildName, bElvinexGamesName);
		bRateItNow = UMenu.SetButton(this.gameObject, menuChildName, bRateItNowName);
		bBuyNow = UMenu.SetButton(this.gameObject, string.Empty, bBuyNowName);
		biSplash =  UMenu.SetButton(this.gameObject, menuChildName, biSplashName);
		bMoreGames = UMenu.SetButton(this.gameObject, string.Empty, bMoreGamesName);
		// The cheat unlock buttons are created through SetCheatsButton and start at zero scale.
		// Only O_Cheats lights them, and only while cheats are on.
		bTrophyWayUnlock = UMenu.SetCheatsButton(this.gameObject, string.Empty, bTrophyWayUnlockName);
		bTrophyWayUnlock.transform.localScale = new Vector3(0f, 0f, 0f);
		bArcadeUnlock = UMenu.SetCheatsButton(this.gameObject, string.Empty, bArcadeUnlockName);
		bArcadeUnlock.transform.localScale = new Vector3(0f, 0f, 0f);
		bElvinexGamesLight = this.gameObject.transform.Find(menuChildName + "bElvinexGamesLight").gameObject;
		// The highlight starts hidden, and Update's Win branch shows it only while the cursor is
		// on its button.
		bElvinexGamesLight.renderer.enabled = false; 
		
		borderBuyNow = this.gameObject.transform.Find(menuChildName + "borderBuyNow").gameObject;	
		diamR_BuyNow = this.gameObject.transform.Find(menuChildName + "diamR_BuyNow").gameObject;	
		// buyNowSparks, textArcadeTips, textTrophyWay and playerName are direct children, and the
		// other decorations are under "M_Menu/".
		buyNowSparks = this.gameObject.transform.Find("buyNowSparks").gameObject;	
		arcadeLock = this.gameObject.transform.Find(menuChildName + "arcadeLock").gameObject;
		trophyWayLock = this.gameObject.transform.Find(menuChildName + "trophyWayLock").gameObject;
		textArcadeTips = this.gameObject.transform.Find("textArcadeTips").gameObject;
		textTrophyWay = this.gameObject.transform.Find("textTrophyWay").gameObject;
		tableTips = this.gameObject.transform.Find(menuChildName + "tableTips").gameObject;
		
		// The transforms are cached because O_TableTips writes their localScale every frame.
		textArcadeTipsTr = textArcadeTips.transform;
		textTrophyWayTr = textTrophyWay.transform;
		tableTipsTr = tableTips.transform;
		
		playerNameM = this.gameObject.transform.Find("playerName").gameObject;	
		
		// Objects not used on a platform are destroyed here and not hidden. On those platforms the
		// matching fields then compare equal to null, and later code only touches them on the
		// platforms that keep them.
		switch (O_Menu.ourPlatform)
		{
			case O_Menu.PLATFORM.MacAppStore:
				Destroy(bProfiles);
				Destroy(playerNameM);
				Destroy(bScores);
				Destroy(bQuit);
				Destroy(bElvinexGames);
				Destroy(bElvinexGamesLight);
				break;
			case O_Menu.PLATFORM.WebPlayer:
				Destroy(biSplash);
				Destroy(bRateItNow);
				Destroy(bExtras);
				Destroy(bMoreGames);
				Destroy(bBuyNow);
				// The "borderBFG" object has no field and is only found to be destroyed, so it is
				// removed on WebPlayer and Win and kept on MacAppStore.
				Destroy(this.gameObject.transform.Find(menuChildName + "borderBFG").gameObject);
				Destroy(borderBuyNow);
				Destroy(diamR_BuyNow);
				Destroy(buyNowSparks);
				Destroy(bElvinexGames);
				Destroy(bElvinexGamesLight);
				break;
			case O_Menu.PLATFORM.Win:
				Destroy(biSplash);
				Destroy(bRateItNow);
				Destroy(bExtras);
				Destroy(bMoreGames);
				Destroy(this.gameObject.transform.Find(menuChildName + "borderBFG").gameObject);
				// Win keeps the buy button and its decorations only when resolutionValue is false.
				// U_M_Menu makes the same removal if the value is true later.
				if (O_Menu.resolutionValue)
				{
					Destroy(bBuyNow);
					Destroy(borderBuyNow);
					Destroy(diamR_BuyNow);
					Destroy(buyNowSparks);
				}
				break;
		}
		
			
	}
}

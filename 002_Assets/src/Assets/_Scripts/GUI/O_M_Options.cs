/*
 * Runs the options screen: Awake captures the screen resolutions, Start finds the buttons, sliders
 * and diamond indicators, removes the platform-specific ones and syncs the sliders through
 * U_M_Options. Each frame Update drags the volume sliders while the mouse is held, sends the
 * clicked object's name to O_Clicked, and refreshes the cheat label and toggle indicators. Volumes
 * and toggles live as statics on O_Menu, which this screen reads and writes. The Mac App Store
 * build has no full-screen or custom-cursor controls, so several methods branch on
 * O_Menu.ourPlatform.
 */
using UnityEngine;

public class O_M_Options : MonoBehaviour
{
	public const string bCloseName = "bClose";
	//Mesh
	public const string bSoundVolumeName = "bSoundVolume";
	public const string bMusicVolumeName = "bMusicVolume";
	public const string bFullScreenName = "bFullScreen";
	public const string bCustomCursorName = "bCustomCursor";
	public const string bShowTipsName = "bShowTips";
	public const string bResetName = "bReset";
	public const string bCreditsName = "bCredits";
	public const string bCh01Name = "bCh01";
	public const string bCh02Name = "bCh02";
	public const string bCh03Name = "bCh03";
	public const string bCh04Name = "bCh04";
	/// <summary>
	/// Half-width of the slider track in local units; a slider x of -limitXCrawler maps to volume 1
	/// and +limitXCrawler to volume 0.
	/// </summary>
	public static float limitXCrawler = 1.16f;
	//Crawler
	public float s;
	public float m;
	//Resolution
	public Resolution[] resolutions;
	/// <summary>
	/// Resolution to apply on close; copied from O_Menu.resolutionIndex in Awake and compared with
	/// it again in O_Clicked.
	/// </summary>
	public int resolutionIndexFalse;
	public int resolutionIndexMax;
	/// <summary>
	/// Progress through the four bCh buttons, from 0 to 4; static so the static U_M_Options can
	/// reset it.
	/// </summary>
	public static int cheatCodeStep;
	private float testSoundTime;
	private float bFullScreenTime;
	private float bCustomCursorTime;
	private float bShowTipsTime;
	private float scaleCheat;
	private float scaleCheatD;

	private string menuChildName = "M_Options/";

	public static GameObject bClose;

	public static GameObject bCredits;

	public static GameObject bsoundVolume;

	public static GameObject bmusicVolume;

	public static GameObject bFullScreen;

	public static GameObject bCustomCursor;

	public static GameObject bShowTips;

	public static GameObject bResolutionPrev;

	public static GameObject bResolutionNext;

	public static GameObject bReset;

	public static GameObject textCheatMode;
	//Text
	public GameObject textFullScreen;

	public GameObject textCustomCursor;

	public static GameObject msoundVolume;

	public static GameObject mmusicVolume;

	public static GameObject mFullScreen;

	public static GameObject mCustomCursor;

	public static GameObject mShowTips;

	public static GameObject bCh01;

	public static GameObject bCh02;

	public static GameObject bCh03;

	public static GameObject bCh04;

	private string clickedName;

	private void Update()
	{
		UMenu.ButtonLight(bClose, 1);
		UMenu.ButtonLight(bShowTips, 0);
		UMenu.ButtonLight(bCredits, 1);
		// On the Mac App Store build the full-screen and custom-cursor buttons were destroyed in
		// Start, so only the reset button is passed to ButtonLight there.
		switch (O_Menu.ourPlatform) {
		case O_Menu.PLATFORM.MacAppStore:
			UMenu.ButtonLight(bReset, 1);
			break;
		default:
			UMenu.ButtonLight(bFullScreen, 0);
			UMenu.ButtonLight(bCustomCursor, 0);
			break;
		}
		O_ClickedCrawler();

		if (O_Cursor.globalClickedObject) {
			O_Clicked(O_Cursor.globalClickedObject.name);
		}

		// While cheats are on, scaleCheat is eased toward 1 by CurveValue each frame and the x
		// axis gets 0.6 of it; otherwise a zero scale hides the label.
		if (O_Menu.cheats) {
			scaleCheatD = 1f;
			scaleCheat = Utilites.CurveValue(scaleCheat, scaleCheatD, 1f);
			textCheatMode.transform.localScale = new Vector3(0.6f * scaleCheat, scaleCheat, scaleCheat);
		} else {
			textCheatMode.transform.localScale = new Vector3(0f, 0f, 0f);
		}

		s = O_Menu.soundVolume;
		m = O_Menu.musicVolume;
		Utilites.RotateAnimDiam(base.gameObject, 1);

		O_Options();
	}

	public static void O_Options()
	{
		switch (O_Menu.ourPlatform) {
		case O_Menu.PLATFORM.MacAppStore:
			break;
		default:
			Utilites.HS_Diam(mFullScreen, O_Menu.fullScreen);
			Utilites.HS_Diam(mCustomCursor, O_Menu.customCursor);
			break;
		}

		Utilites.HS_Diam(mShowTips, O_Menu.showTips);
	}

	/// <summary>
	/// Reads O_Cursor.globalPicketObject only while the left mouse button is held, so releasing the
	/// button or leaving the track stops the drag.
	/// </summary>
	private void O_ClickedCrawler()
	{
		float currentX;
		float currentY;
		float currentZ;
		string pressedName = string.Empty;
		float limitX = limitXCrawler;
		GameObject overObject = null;
		//Mouse
		if (Input.GetMouseButton(0)) {
			overObject = O_Cursor.globalPicketObject;
		}

		if (overObject) {
			pressedName = overObject.name;
		}
		switch (pressedName) {
		case bSoundVolumeName:
			// The slider follows the cursor's local x, with -limitX and limitX as the bounds
			// passed to FixValue, while y and z stay put.
			currentX = O_Menu.cursor.transform.localPosition.x;
			currentY = msoundVolume.transform.localPosition.y;
			currentZ = msoundVolume.transform.localPosition.z;
			currentX = Utilites.FixValue(currentX, -limitX, limitX);
			msoundVolume.transform.localPosition = new Vector3(currentX, currentY, currentZ);
			// Turns the track position into 0..1: with limitX 1.16, x -1.16 gives 1 - (0 * 0.5) =
			// 1, x 0 gives 0.5, and x 1.16 gives 0.
			O_Menu.soundVolume = Utilites.FixValue(1f - ((currentX / limitX + 1) * 0.5f), 0f, 1f);

			// Only the sound slider plays a sample, and TestSound throttles it to one every 0.2 s
			// while dragging.
			TestSound();
			break;
		case bMusicVolumeName:
			currentX = O_Menu.cursor.transform.localPosition.x;
			currentY = mmusicVolume.transform.localPosition.y;
			currentZ = mmusicVolume.transform.localPosition.z;
			currentX = Utilites.FixValue(currentX, -limitX, limitX);
			mmusicVolume.transform.localPosition = new Vector3(currentX, currentY, currentZ);
			O_Menu.musicVolume = Utilites.FixValue(1f - ((currentX / limitX + 1) * 0.5f), 0f, 1f);
			break;
		}
	}

	private void TestSound()
	{
		if ((Time.time - testSoundTime) > 0.2) {
			testSoundTime = Time.time;
			O_Audio.soundSource.PlayOneShot(O_Audio.menu_MC);
		}
	}

	/// <summary>
	/// Places both sliders from the stored volumes with the inverse of the drag formula: volume 1
	/// gives (0 / 0.5 - 1) * 1.16 = -1.16, and volume 0.25 gives (1.5 - 1) * 1.16 = 0.58. It also
	/// refreshes the toggle indicators, restarts the bCh sequence and hides the cheat label.
	/// </summary>
	public static void U_M_Options()
	{
		float currentX;
		float currentY;
		float currentZ;
		float limitX = limitXCrawler;
		//sound
		currentX = ((1f - O_Menu.soundVolume) / 0.5f - 1f) * limitX;
		currentY = msoundVolume.transform.localPosition.y;
		currentZ = msoundVolume.transform.localPosition.z;

		currentX = Utilites.FixValue(currentX, -limitX, limitX);
		msoundVolume.transform.localPosition = new Vector3(currentX, currentY, currentZ);
		//music
		currentX = ((1f - O_Menu.musicVolume) / 0.5f - 1f) * limitX;
		currentY = mmusicVolume.transform.localPosition.y;
		currentZ = mmusicVolume.transform.localPosition.z;

		currentX = Utilites.FixValue(currentX, -limitX, limitX);
		mmusicVolume.transform.localPosition = new Vector3(currentX, currentY, currentZ);
		//rest
		O_Options();
		cheatCodeStep = 0;

		textCheatMode.transform.localScale = new Vector3(0f, 0f, 0f);
	}

	private void O_Clicked(string name)
	{
		switch (name) {
		case bCloseName:
			// Applies the kept resolution only if it differs from O_Menu's index, then records it
			// so the check does not fire again.
			if (resolutionIndexFalse != O_Menu.resolutionIndex) {
				Screen.SetResolution(resolutions[resolutionIndexFalse].width, resolutions[resolutionIndexFalse].height,
					O_Menu.fullScreen);
				O_Menu.resolutionIndex = resolutionIndexFalse;
			}
			O_M_Menu.U_M_Menu();
			UMenu.MenuOb(O_Menu.M_Options, O_Menu.M_Menu, "Down", 1);
			// Menu-changing clicks clear the global click so the next frame does not act on it
			// again.
			O_Cursor.globalClickedObject = null;
			break;
		case bResetName:
			UMenu.MenuOb(O_Menu.M_Options, O_Menu.M_ResetGame, "Up", 20);
			O_Cursor.globalClickedObject = null;
			break;
		case bCreditsName:
			UMenu.MenuOb(O_Menu.M_Options, O_Menu.M_Credits, "Up", 21);
			O_Cursor.globalClickedObject = null;
			break;
		case bFullScreenName:
			// The toggle cases leave O_Cursor.globalClickedObject set, so O_Clicked sees the same
			// click on later frames; the 0.25 s gate stops the value flipping every frame.
			if ((Time.time - bFullScreenTime) > 0.25f) {
				bFullScreenTime = Time.time;
				O_Menu.fullScreen = !O_Menu.fullScreen;
				Screen.fullScreen = !Screen.fullScreen;
			}
			break;
		case bCustomCursorName:
			if ((Time.time - bCustomCursorTime) > 0.25f) {
				bCustomCursorTime = Time.time;
				O_Menu.customCursor = !O_Menu.customCursor;
			}
			break;
		case bShowTipsName:
			if ((Time.time - bShowTipsTime) > 0.25f) {
				bShowTipsTime = Time.time;
				O_Menu.showTips = !O_Menu.showTips;
			}
			break;
		case bCh01Name:
		{
			// The sequence starts only with both volumes under 0.1 and tips off. bCh02, bCh03 and
			// bCh04 must then follow in that order, and any click out of order drops cheatCodeStep
			// back to 0, so reaching 4 needs all four in one run.
			if (O_Menu.soundVolume < 0.1f && O_Menu.musicVolume < 0.1f && !O_Menu.showTips) {
				cheatCodeStep = 1;
			} else {
				cheatCodeStep = 0;
			}
			O_Cursor.globalClickedObject = null;
			break;
		}
		case bCh02Name:
		{
			if (cheatCodeStep == 1) {
				cheatCodeStep = 2;
			} else {
				cheatCodeStep = 0;
			}
			O_Cursor.globalClickedObject = null;
			break;
		}
		case bCh03Name:
		{
			if (cheatCodeStep == 2) {
				cheatCodeStep = 3;
			} else {
				cheatCodeStep = 0;
			}
			O_Cursor.globalClickedObject = null;
			break;
		}
		case bCh04Name:
		{
			if (cheatCodeStep == 3) {
				cheatCodeStep = 4;
			} else {
				cheatCodeStep = 0;
			}
			O_Cursor.globalClickedObject = null;
			break;
		}
		}
	}

	private void AllText()
	{
		Utilites.SetText(bCloseName, gameObject, "buttonOk");
		Utilites.SetText("textOptions", gameObject, "textOptions");
		Utilites.SetText("textSoundVolume", gameObject, "textSoundVolume");
		Utilites.SetText("textMusicVolume", gameObject, "textMusicVolume");
		Utilites.SetText("textCustomCursor", gameObject, "textCustomCursor");
		Utilites.SetText("textShowTips", gameObject, "textShowTips");
		Utilites.SetText("textFullScreen", gameObject, "textFullScreen");

		Utilites.SetText(bCreditsName, gameObject, "buttonCredits");
		Utilites.SetText(bResetName, gameObject, "buttonResetGame");

		GameObject mesh = gameObject.transform.Find("textVersion").gameObject;
		string version;
		// Uses the native build version when it is non-empty, otherwise falls back to
		// O_Menu.version.
		if (CallNativeCode.GetBuildVersion() != string.Empty) {
			version = CallNativeCode.GetBuildVersion();
		} else {
			version = O_Menu.version;
		}
		Utilites.U_Text(mesh, (string)text.tips["textVersion"] + version);
	}

	private void Start()
	{
		transform.localPosition = new Vector3(0f, 0f, 0f);

		AllText();

		// bClose, bReset and bCredits get an empty prefix while the others get menuChildName,
		// matching the Find paths below.
		bClose = UMenu.SetButton(gameObject, "", bCloseName);
		bsoundVolume = UMenu.SetButton(gameObject, menuChildName, bSoundVolumeName);
		bmusicVolume = UMenu.SetButton(gameObject, menuChildName, bMusicVolumeName);
		bFullScreen = UMenu.SetButton(gameObject, menuChildName, bFullScreenName);
		bCustomCursor = UMenu.SetButton(gameObject, menuChildName, bCustomCursorName);
		bShowTips = UMenu.SetButton(gameObject, menuChildName, bShowTipsName);
		bReset = UMenu.SetButton(gameObject, "", bResetName);
		bCredits = UMenu.SetButton(gameObject, "", bCreditsName);
		bCh01 = UMenu.SetButton(gameObject, menuChildName, bCh01Name);
		bCh02 = UMenu.SetButton(gameObject, menuChildName, bCh02Name);
		bCh03 = UMenu.SetButton(gameObject, menuChildName, bCh03Name);
		bCh04 = UMenu.SetButton(gameObject, menuChildName, bCh04Name);
		msoundVolume = gameObject.transform.Find(menuChildName + "mSoundVolume").gameObject;
		mmusicVolume = gameObject.transform.Find(menuChildName + "mMusicVolume").gameObject;
		mFullScreen = gameObject.transform.Find(menuChildName + "diamFullScreen").gameObject;
		mCustomCursor = gameObject.transform.Find(menuChildName + "diamCustomCursor").gameObject;
		mShowTips = gameObject.transform.Find(menuChildName + "diamShowTips").gameObject;
		textFullScreen = gameObject.transform.Find("textFullScreen").gameObject;
		textCustomCursor = gameObject.transform.Find("textCustomCursor").gameObject;
		textCheatMode = gameObject.transform.Find("textCheatMode").gameObject;
		// The cheat label starts at zero scale and only grows in Update once O_Menu.cheats is set.
		textCheatMode.transform.localScale = new Vector3(0f, 0f, 0f);
		switch (O_Menu.ourPlatform) {
		case O_Menu.PLATFORM.MacAppStore:
			// Removes the controls the Mac App Store build lacks; Update and O_Options skip these
			// objects on that platform.
			Destroy(bCustomCursor);
			Destroy(bFullScreen);
			Destroy(mCustomCursor);
			Destroy(mFullScreen);
			Destroy(textCustomCursor);
			Destroy(textFullScreen);
			break;
		default:
			Destroy(gameObject.transform.Find(menuChildName + "borderBet").gameObject);
			break;
		}

		// Runs last, after the slider objects have been found, because it reads their positions.
		U_M_Options();
	}

	/// <summary>
	/// Awake runs before Start, so the resolution list and starting index are ready before any
	/// click reaches O_Clicked; resolutionIndexMax holds the count, not the last valid index.
	/// </summary>
	private void Awake()
	{
		resolutionIndexFalse = O_Menu.resolutionIndex;
		resolutions = Screen.resolutions;
		resolutionIndexMax = resolutions.Length;
	}
}

/*
 * Drives the new-player name screen: each frame it reads typed input into the static newName,
 * blinks a text cursor, and sends Enter/Return or the clicked object's name to O_Clicked. The OK
 * action is accepted only when the name is non-empty; it then creates and selects the player and
 * moves to the main menu. U_M_NewPlayer clears the name from outside, and Start must have found
 * playerNameM before either method writes text.
 */
using UnityEngine;

public class O_M_NewPlayer : MonoBehaviour
{
	public const string bOkName = "bOk";
	//Mesh
	public GameObject bOk;
	private string clickedName;
    public static GameObject playerNameM;
	public static string newName = string.Empty;
	private float timeName;
	public string textCursor;
	public bool cursNameC;
	public bool namePermit = true;

	private void Update()
	{
		newName = Utilites.InputPlayerName(newName);

		// Flips the cursor glyph once more than 0.15 s has passed, so at 60 fps it changes about
		// every tenth frame.
		if ((Time.time - timeName) > 0.15) {
			timeName = Time.time;
			cursNameC = !cursNameC;
			if (cursNameC) {
				textCursor = "|";
			} else {
				textCursor = " ";
			}
		}

		if (Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Return)) {
			clickedName = bOkName;
		} else if (O_Cursor.globalClickedObject) {
			clickedName = O_Cursor.globalClickedObject.name;
		} else {
			clickedName = string.Empty;
		}
		O_Clicked(clickedName);

		namePermit = false;
		if (newName.Length > 0) {
			namePermit = true;
		}
		if (namePermit) {
			UMenu.ButtonLight(bOk, 1);
		} else {
			UMenu.ButtonLight(bOk, -1);
		}

		Utilites.U_Text(playerNameM, newName + textCursor);
	}

	public static void U_M_NewPlayer()
	{
		newName = string.Empty;
		Utilites.U_Text(playerNameM, newName);
	}

	private void O_Clicked(string clickedName)
	{
		switch (clickedName) {
		case bOkName:
			if (namePermit) {
				Player.CreateNew(1, newName);
				Player.SetCurrent();
				O_M_Menu.U_M_Menu();
				UMenu.MenuOb(O_Menu.M_NewPlayer, O_Menu.M_Menu, "Up", 1);
			} else {
				O_Audio.soundSource.PlayOneShot(O_Audio.menu_No);
			}

			// Cleared in both branches so one click is handled once rather than again on every
			// following frame.
			O_Cursor.globalClickedObject = null;
			break;
		}
	}

	private void AllText()
	{
		Utilites.SetText(bOkName, gameObject, "buttonOk");
		Utilites.SetText("textEnterName", gameObject, "textEnterName");
		Utilites.SetText("textUpTo9Characters", gameObject, "textUpTo9Characters");
	}

	private void Start()
	{
		transform.localPosition = new Vector3(0, 0, 0);

		AllText();

		bOk = UMenu.SetButton(gameObject, "", bOkName);
		playerNameM = gameObject.transform.Find("playerName").gameObject;

		Utilites.U_Text(playerNameM, string.Empty);

		Destroy(GameObject.Find("/_Menu/M_NewPlayer/M_NewPlayer/Back"));
	}
}

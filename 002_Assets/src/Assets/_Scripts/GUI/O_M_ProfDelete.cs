/*
 * Asks the player to confirm deleting the current profile. Confirming deletes that player's config
 * folder and everything in it and clears the name. The first filled slot from 1 to 4 becomes
 * current, and the profiles menu is shown. If no slot is filled, the new-player menu opens
 * instead. U_M_ProfDelete writes the current name into a label that Start looks up.
 */
using UnityEngine;

public class O_M_ProfDelete : MonoBehaviour
{
	public const string bCloseName = "bClose";
	public const string bOkName = "bOk";
	//Mesh
	public GameObject bClose;
	public GameObject bOk;
	private string clickedName;
	private static GameObject playerNameM;

	private void Update()
	{
		UMenu.ButtonLight(bClose, 1);
		UMenu.ButtonLight(bOk, 1);

		if (O_Cursor.globalClickedObject) {
			O_Clicked(O_Cursor.globalClickedObject.name);
		}
	}

	public static void U_M_ProfDelete()
	{
		Utilites.U_Text(playerNameM, O_Menu.playerName[O_Menu.currentPlayer]);
	}

	private void O_Clicked(string name)
	{
		switch (name) {
		case bCloseName:
			UMenu.MenuOb(O_Menu.M_ProfDelete, O_Menu.M_Profiles, "Left", 2);
			O_Cursor.globalClickedObject = null;
			break;
		case bOkName:
			D_Player();
			O_Cursor.globalClickedObject = null;
			break;
		}
	}

	private void D_Player()
	{
		bool isAvailable = false;

		// The folder path is built from the name, so it must be deleted before the name is cleared
		// on the next line.
		System.IO.Directory.Delete(O_Menu.pathConfig + "/Player_" + O_Menu.currentPlayer + "_" +
		                           O_Menu.playerName[O_Menu.currentPlayer], true);
		O_Menu.playerName[O_Menu.currentPlayer] = string.Empty;
		// Slots are checked from 1, so deleting slot 3 while slots 1 and 2 are filled makes slot 1
		// current.
		for (int i = 1; i <= 4; i++) {
			if (O_Menu.playerName[i] != string.Empty) {
				isAvailable = true;
				O_Menu.currentPlayer = i;
				break;
			}
		}

		if (isAvailable) {
			O_M_Profiles.U_M_Profiles();
			UMenu.MenuOb(O_Menu.M_ProfDelete, O_Menu.M_Profiles, "Left", 2);
		} else {
			O_M_NewPlayer.U_M_NewPlayer();
			UMenu.MenuOb(O_Menu.M_ProfDelete, O_Menu.M_NewPlayer, "Left", 8);
		}
	}

	private void AllText()
	{
		Utilites.SetText(bOkName, gameObject, "buttonDelete");
		Utilites.SetText(bCloseName, gameObject, "buttonNo");
		Utilites.SetText("textDeletePlayer", gameObject, "textDeletePlayer");
	}

	private void Start()
	{
		transform.localPosition = new Vector3(0, 0, 0);

		AllText();

		bClose = UMenu.SetButton(gameObject, "", bCloseName);
		bOk = UMenu.SetButton(gameObject, "", bOkName);
		playerNameM = gameObject.transform.Find("playerName").gameObject;

		Destroy(GameObject.Find("/_Menu/M_Options/M_Options/Back"));
	}
}

/*
 * Confirms a game reset. No refreshes the main menu and slides back down to the options screen.
 * Yes calls Player.Reset, refreshes the main menu and slides down to it.
 */
using UnityEngine;

public class O_M_ResetGame : MonoBehaviour
{
    public const string bCloseName = "bClose";
    public const string bOkName = "bOk";

    public GameObject bClose, bOk;

    void Update()
    {
        UMenu.ButtonLight(bClose, 1);
        UMenu.ButtonLight(bOk, 1);

        if (O_Cursor.globalClickedObject)
        {
            O_Clicked(O_Cursor.globalClickedObject.name);
        }
    }

    void O_Clicked(string name)
    {
        switch (name)
        {
            case bCloseName:
                O_M_Menu.U_M_Menu();
                UMenu.MenuOb(O_Menu.M_ResetGame, O_Menu.M_Options, "Down", 5);
                // Clearing the shared click keeps the next Update from acting on it again.
                O_Cursor.globalClickedObject = null;
                break;
            case bOkName:
                // The reset runs before the main menu refresh, so the refresh reads player data
                // after the reset.
                Player.Reset();
                O_M_Menu.U_M_Menu();
                UMenu.MenuOb(O_Menu.M_ResetGame, O_Menu.M_Menu, "Down", 1);
                O_Cursor.globalClickedObject = null;
                break;
        }
    }

    void AllText()
    {
        Utilites.SetText(bCloseName, this.gameObject, "buttonNo");
        Utilites.SetText(bOkName, this.gameObject, "buttonYes");
        Utilites.SetText("textResetGame", this.gameObject, "textResetGame");
    }

    void Start()
    {
        this.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f); ;

        AllText();

        bClose = UMenu.SetButton(this.gameObject, string.Empty, bCloseName);
        bOk = UMenu.SetButton(this.gameObject, string.Empty, bOkName);
    }
}

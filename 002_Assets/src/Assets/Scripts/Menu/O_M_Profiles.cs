/*
 * Shows the four profile slots, marks the current one, and lets the player switch, create or
 * delete profiles. Update rewrites every slot label and the current-profile marker each frame from
 * O_Menu.playerName and O_Menu.currentPlayer, so changes made on other screens appear without
 * extra calls. Clicking an occupied slot saves the current player and loads the chosen one.
 * Clicking an empty slot records it in newCurrentPlayer and opens the new-profile screen, which
 * reads that value when it creates the player.
 */
using UnityEngine;

public class O_M_Profiles : MonoBehaviour
{
    public const string bCloseName = "bClose";
    public const string bDeleteName = "bDelete";

    public GameObject bClose, bDelete;
    /// <summary>
    /// Five elements so slots are indexed 1 to 4 directly; element 0 stays unused.
    /// </summary>
    public GameObject[] bPlayer = new GameObject[5];

    public static GameObject[] mPlayer = new GameObject[5];
    public static GameObject[] playerNameM = new GameObject[5];
    public static int newCurrentPlayer;
    public static string stringCreateNew;

    public string clickedName;

    string menuChildName = "M_Profiles/";

    void Update()
    {
        U_M_Profiles();

        UMenu.ButtonLight(bClose, 1);
        UMenu.ButtonLight(bDelete, 1);

        for (int i = 1; i <= 4; i++)
        {
            UMenu.ButtonLight(bPlayer[i], 0);
        }

        if (O_Cursor.globalClickedObject)
        {
            O_Clicked(O_Cursor.globalClickedObject.name);
        }
        
        Utilites.RotateAnimDiam(this.gameObject, 1);
    }

    void O_Clicked(string name)
    {
        for(int i = 1; i <= 4; i++)
        {
            // Matching is by object name, so each slot button must keep the "bPlayerN" name it is
            // found by in Start.
            if(bPlayer[i].name == name) {
                if (O_Menu.playerName[i] != string.Empty) 
                {
					// Saving before changing currentPlayer keeps the old profile's progress in its
					// own slot.
					Player.Save(O_Menu.currentPlayer);
                    O_Menu.currentPlayer = i;
					Player.Load(O_Menu.currentPlayer);
                }
                else {
                    // Recorded for O_M_ProfNew, which creates the player in this slot once its OK
                    // is accepted.
                    newCurrentPlayer = i;
                    O_M_ProfNew.U_M_ProfNew();
                    UMenu.MenuOb(O_Menu.M_Profiles, O_Menu.M_ProfNew, "Left", 4);
                }
                O_Cursor.globalClickedObject = null;
            }
        }

        switch(name) 
        {
            case bCloseName:
                // Closing re-applies the current player and refreshes the main menu before sliding
                // up to it.
                Player.SetCurrent();
                O_M_Menu.U_M_Menu();
                UMenu.MenuOb(O_Menu.M_Profiles, O_Menu.M_Menu, "Up", 1);
                O_Cursor.globalClickedObject = null;
                break;
            case bDeleteName:
                O_M_ProfDelete.U_M_ProfDelete();
                UMenu.MenuOb(O_Menu.M_Profiles, O_Menu.M_ProfDelete, "Right", 3);
                O_Cursor.globalClickedObject = null;
                break;
        }
    }

    static public void U_M_Profiles() 
    {
        for (int i = 1; i <= 4; i++) 
        {
            // Empty slots show the "create new" text read in AllText, so AllText must run before
            // this is first called.
            if (O_Menu.playerName[i] != string.Empty) {
                Utilites.U_Text(playerNameM[i], O_Menu.playerName[i]);
            }
            else Utilites.U_Text(playerNameM[i], stringCreateNew);

            // Only the current slot's marker is visible at scale 1; the other three are shrunk to
            // zero.
            if (i == O_Menu.currentPlayer) {
                mPlayer[i].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            }
            else {
                mPlayer[i].transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
            }
        }
    }

    void AllText()
    {
        Utilites.SetText(bDeleteName, this.gameObject, "buttonDelete");
        Utilites.SetText(bCloseName, this.gameObject, "buttonDone");
        Utilites.SetText("textProfiles", this.gameObject, "textProfiles");
        // Static because the static U_M_Profiles reads it.
        stringCreateNew = (string)text.tips["buttonCreateNew"];
    }

    void Start()
    {
        this.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

        AllText();

        bClose = UMenu.SetButton(this.gameObject, string.Empty, bCloseName);
        bDelete = UMenu.SetButton(this.gameObject, string.Empty, bDeleteName);
        for (int i = 1; i <= 4; i++) {
            string n = "bPlayer" + i;
            bPlayer[i] = UMenu.SetButton(this.gameObject, menuChildName, n);
            mPlayer[i] = this.gameObject.transform.Find(menuChildName + "diamL_Player" + i).gameObject;
        }
        // These labels are set once here and then replaced by U_M_Profiles on every Update.
        for (int i = 1; i <= 4; i++) {
            playerNameM[i] = this.gameObject.transform.Find("playerName_" + i).gameObject;
            if (O_Menu.playerName[i] != string.Empty) {
                Utilites.U_Text(playerNameM[i], O_Menu.playerName[i]);
            }
            else Utilites.U_Text(playerNameM[i], "...Create New...");
        }

        Destroy(GameObject.Find("/_Menu/M_Profiles/M_Profiles/Back"));
    }
}

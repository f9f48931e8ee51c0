/*
 * Runs the new-profile name entry screen: each frame it reads typed characters into the shared
 * newName, blinks a text cursor, and checks the name against the four stored profile names to
 * decide whether OK is allowed. The profiles screen sets O_M_Profiles.newCurrentPlayer and calls
 * U_M_ProfNew before sliding this menu in. That reset relies on Start having already filled the
 * static object references. Confirming creates the player in the chosen slot and moves to the main
 * menu, while cancelling slides back to the profiles list.
 */
using UnityEngine;

public class O_M_ProfNew : MonoBehaviour
{
    public const string bCloseName = "bClose";
    public const string bOkName = "bOk";

    /// <summary>
    /// Static so the static U_M_ProfNew can hide these buttons; they are assigned in Start.
    /// </summary>
    static public GameObject bClose, bOk;
    static public GameObject textAlreadyExist;
    public string menuChildName = "M_ProfNew/";

    public bool namePermit = true;

    static public GameObject borderButton;
    static public string newName = string.Empty;
    static public string inputURL = string.Empty;
    static GameObject playerNameM;

    string clickedName;

    float timeName;
    public string textCursor;
    public bool cursNameC;
    public static bool iPhoneKeyboardWasStart;

    void OnGUI()
    {
    }

    void Update()
    {
        // On the Mac App Store platform the name is not read here, and U_M_ProfNew also hides the
        // buttons there.
        if(O_Menu.ourPlatform != O_Menu.PLATFORM.MacAppStore)
        newName = Utilites.InputPlayerName(newName);

        // Toggles the cursor about every 0.15 seconds, so a full blink of "|" then blank lasts
        // about 0.3 seconds.
        if (Time.time - timeName > 0.15) {
            timeName = Time.time;
            cursNameC = !cursNameC;
            if (cursNameC) { textCursor = "|"; }
            else { textCursor = " "; }
        }

        UMenu.ButtonLight(bClose, 1);

        if(Input.GetKeyDown(KeyCode.Escape))
        {
            clickedName = bCloseName;
        }
        else if (Input.GetKeyDown(KeyCode.KeypadEnter) ||
            Input.GetKeyDown(KeyCode.Return))
        {
            clickedName = bOkName;
        }
        else if (O_Cursor.globalClickedObject)
        {
            clickedName = O_Cursor.globalClickedObject.name;
        }
        else clickedName = string.Empty;

        if (O_Cursor.globalClickedObject)
        {
            O_Clicked(O_Cursor.globalClickedObject.name);
        }

        // Recomputed every frame. An empty name is never permitted, and in that case the warning's
        // scale is left as it was.
        namePermit = false; 

        if (newName.Length > 0) {
            // Slots 1 to 4 hold the profile names and slot 0 is not compared. Example: with "Ann"
            // in slot 2, typing "Ann" shows the warning at scale (0.6, 1, 1) and dims OK, while
            // "Anna" hides it and enables OK.
            if ((O_Menu.playerName[1] != newName) && (O_Menu.playerName[2] != newName)
                && (O_Menu.playerName[3] != newName) && (O_Menu.playerName[4] != newName)) {
                namePermit = true;
                textAlreadyExist.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
            }
            else {
                textAlreadyExist.transform.localScale = new Vector3(0.6f, 1.0f, 1.0f);
            }
        }

        // Enter goes through the same O_Clicked path as clicking OK, so it still obeys namePermit.
        if (Input.GetKeyDown(KeyCode.KeypadEnter) ||
            Input.GetKeyDown(KeyCode.Return))
        {
            clickedName = bOkName;
            O_Clicked(clickedName);
        }

        if (namePermit) { UMenu.ButtonLight(bOk, 1); }
        else { UMenu.ButtonLight(bOk, -1); }

        // The cursor character is appended only for display; newName itself never contains it.
        Utilites.U_Text(playerNameM, newName + textCursor);
    }

    static public void U_M_ProfNew()
    {
        // Clears the previous entry so each visit starts with an empty name and a hidden warning.
        newName = string.Empty;
        Utilites.U_Text(playerNameM, newName);
        iPhoneKeyboardWasStart = false;

        textAlreadyExist.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
        // Scaling to zero hides these objects while leaving them in the scene.
        if (O_Menu.ourPlatform == O_Menu.PLATFORM.MacAppStore) {
            bClose.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
            bOk.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
            borderButton.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
        }
    }

    void O_Clicked(string name)
    {
        switch(name) 
        {
            case bCloseName:
                UMenu.MenuOb(O_Menu.M_ProfNew, O_Menu.M_Profiles, "Right", 2);
                // Clearing the shared click stops the same click from being handled again on the
                // next frame.
                O_Cursor.globalClickedObject = null;
                break;

            case bOkName:
                // A refused name plays the menu "no" sound and stays on this screen.
                if (namePermit) {
                    // Writes the new profile into the slot picked on the profiles screen, makes it
                    // current, and refreshes the main menu before sliding to it.
                    Player.CreateNew(O_M_Profiles.newCurrentPlayer, newName);
                    O_Menu.currentPlayer = O_M_Profiles.newCurrentPlayer;
                    Player.SetCurrent(); ;
                    O_M_Menu.U_M_Menu();
                    UMenu.MenuOb(O_Menu.M_ProfNew, O_Menu.M_Menu, "Up", 1);
                }
                else O_Audio.soundSource.PlayOneShot(O_Audio.menu_No);

                O_Cursor.globalClickedObject = null;
                break;
        }
    }

    void AllText()
    {
        Utilites.SetText(bOkName, this.gameObject, "buttonOk");
        Utilites.SetText(bCloseName, this.gameObject, "buttonCancel");
        Utilites.SetText("textEnterName", this.gameObject, "textEnterName");
        Utilites.SetText("textUpTo9Characters", this.gameObject, "textUpTo9Characters");
        Utilites.SetText("textAlreadyExist", this.gameObject, "textAlreadyExist");
    }

    void Start()
    {
        this.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

        AllText();

        iPhoneKeyboardWasStart = false;
        bClose = UMenu.SetButton(this.gameObject, string.Empty, bCloseName);
        bOk = UMenu.SetButton(this.gameObject, string.Empty, bOkName);
        playerNameM = this.gameObject.transform.Find("playerName").gameObject;
        Utilites.U_Text(playerNameM, string.Empty);
        // The border is found under the "M_ProfNew/" child, unlike the buttons and texts, which
        // sit directly on this object.
        borderButton = this.gameObject.transform.Find(menuChildName + "borderButton").gameObject;
        textAlreadyExist = this.gameObject.transform.Find("textAlreadyExist").gameObject;
        textAlreadyExist.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
        Destroy(GameObject.Find("/_Menu/M_Options/M_Options/Back"));
    }
}

/*
 * A Unity menu that unlocks the game with a key. Each frame, Update lights the buttons, handles
 * the globally clicked object by name and resets five shared material colors to white, while OnGUI
 * binds a text field to the static key. Buy opens O_Menu.monoUok; apply compares key with
 * O_Menu.monoKok and, on a match, sets O_Menu.resolutionValue and returns to the main menu.
 */
using UnityEngine;

public class O_M_BuyNowELVINEX : MonoBehaviour
{
    public const string bCloseName = "bClose", bBuyName = "bBuy", bOkName = "bOk", bKeyName = "bKey";
    public GameObject bClose, bBuy, bOk, bKey;
    private string menuChildName = "M_BuyNowELVINEX/";
    private float flashTime;
    private int flashCount;
    public GUIStyle style;

    /// <summary>
    /// Static so U_M_BuyNowELVINEX can set the prompt text before the menu shows; OnGUI writes the
    /// typed text back here each frame.
    /// </summary>
    public static string key = string.Empty;

    /// <summary>
    /// flashX and flashY are read in pairs at one index, so both need the same count of entries
    /// (31).
    /// </summary>
    private static readonly float[] flashX =
    {
        4.49f, 0.56f, 0.13f, 0.31f, 0.68f, 4.18f, 4.50f, 4.09f, 1.32f, 0.59f, 1.00f,
        4.53f, 3.82f, 1.61f, 1.21f, -1.26f, -1.76f, -3.40f, -3.39f, -5.03f, -4.90f,
        -4.36f, -4.10f, -2.18f, -2.59f, -1.29f, -1.44f, 1.49f, 4.49f, 4.44f, -1.37f
    };

    private static readonly float[] flashY =
    {
        -0.68f, -0.65f, -0.69f, -1.15f, -1.17f, -1.21f, -1.48f, -1.98f, -1.36f, -1.48f, -1.72f,
        -2.27f, -2.78f, -2.24f, -2.27f, -2.09f, -0.88f, -1.01f, -0.75f, -0.84f, -2.30f,
        -2.01f, -3.44f, -3.12f, -1.81f, -2.11f, 0.09f, -0.29f, 0.12f, 1.67f, 1.63f
    };

    private void Update()
    {
        UMenu.ButtonLight(bClose, 1);
        UMenu.ButtonLight(bBuy, 1);
        UMenu.ButtonLight(bOk, 1);
        if (O_Cursor.globalClickedObject) O_Clicked(O_Cursor.globalClickedObject.name);

        mat.Princ1.color = new Color(1, 1, 1, 1);
        mat.Princ2.color = new Color(1, 1, 1, 1);
        mat.Princ3.color = new Color(1, 1, 1, 1);
        mat.Princ4.color = new Color(1, 1, 1, 1);
        mat.Princ5.color = new Color(1, 1, 1, 1);
    }

    private void Flash()
    {
        // Advances once per 0.6 s; flashCount runs 1..31, then 32 wraps to 0 and spawns nothing,
        // so a 32-step cycle includes one pause. For example, count 31 uses index 30, the last
        // entry.
        if (Time.time - flashTime > 0.6f)
        {
            flashTime = Time.time;
            flashCount++;
            if (flashCount >= 32) flashCount = 0;
            if (flashCount > 0) Create.Flash(flashX[flashCount - 1], flashY[flashCount - 1], 1, 0, gameObject);
        }
    }

    private void O_Clicked(string name)
    {
        switch (name)
        {
            case bCloseName:
                GoToMainMenu();
                // Clearing the shared click stops it from being handled again next frame; names
                // not matched here stay set.
                O_Cursor.globalClickedObject = null;
                break;

            case bKeyName:
                // Clicking the field clears the prompt or error text so the player can type.
                key = string.Empty;
                O_Cursor.globalClickedObject = null;
                break;

            case bBuyName:
                print("O_Menu.monoUok " + O_Menu.monoUok);
                Application.OpenURL(O_Menu.monoUok);
                O_Cursor.globalClickedObject = null;
                break;

            case bOkName:
                if (key == O_Menu.monoKok)
                {
                    O_Menu.resolutionValue = true;
                    GoToMainMenu();
                }
                else
                {
                    // The message is shown in the field itself, and clicking bKey clears it.
                    key = "The key is wrong...";
                }
                O_Cursor.globalClickedObject = null;
                break;
        }
    }

    private void GoToMainMenu()
    {
        O_M_Menu.U_M_Menu();
        UMenu.MenuOb(O_Menu.M_BuyNowELVINEX, O_Menu.M_Menu, "Right", 1);
    }

    private void OnGUI()
    {
        GUI.skin.textField = style;
        style.fontSize = 20;
        style.normal.textColor = new Color(1, 1, 1, 1);
        style.alignment = TextAnchor.MiddleCenter;
        // Input is capped at 30 characters; joining with an empty string turns a null key into
        // empty text.
        key = GUI.TextField(new Rect(200, 389, 336, 30), string.Empty + key, 30);
    }

    public static void U_M_BuyNowELVINEX()
    {
        key = "Enter your key here";
    }

    private void AllText()
    {
        Utilites.SetText("text", gameObject, "textUnlockGame");
        Utilites.SetText(bBuyName, gameObject, "buttonGetKey");
        Utilites.SetText(bCloseName, gameObject, "buttonNotYet");
        Utilites.SetText(bOkName, gameObject, "buttonApply");
    }

    private void Start()
    {
        transform.localPosition = new Vector3(0, 0, 0);

        Utilites.SetAnimDiam(gameObject);
        AllText();

        bClose = UMenu.SetButton(gameObject, string.Empty, bCloseName);
        bBuy = UMenu.SetButton(gameObject, string.Empty, bBuyName);
        bOk = UMenu.SetButton(gameObject, string.Empty, bOkName);
        // Only the key button is found under the menuChildName path.
        bKey = UMenu.SetButton(gameObject, menuChildName, bKeyName);
    }
}

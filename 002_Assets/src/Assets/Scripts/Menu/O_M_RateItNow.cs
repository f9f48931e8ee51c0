/*
 * Shows a rate-the-game prompt with Rate and Close buttons, and keeps five princess materials
 * fully opaque white while it updates. Closing logs the cancellation through native code. It then
 * starts gameplay straight away when reminder is 1; otherwise it refreshes the adventure screen
 * and returns to the main menu. Rating calls the native rating routine and sets the menu level to
 * 1.
 */
using UnityEngine;

public class O_M_RateItNow : MonoBehaviour
{
    public const string bCloseName = "bClose";
    public const string bRateName = "bRate";

    public GameObject bClose, bRate;

    public string menuChildName = "M_RateItNow/";
    /// <summary>
    /// Static and assigned outside this class; only the value 1 changes the close path.
    /// </summary>
    public static int reminder;

    string clickedName;

    void Update()
    {
        UMenu.ButtonLight(bRate, 1);

        if (O_Cursor.globalClickedObject)
        {
            O_Clicked(O_Cursor.globalClickedObject.name);
        }
        
        // Reapplied every frame, so any other colour change on these materials is overwritten
        // while this menu updates.
        mat.Princ1.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        mat.Princ2.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        mat.Princ3.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        mat.Princ4.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        mat.Princ5.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    }

    void O_Clicked(string name)
    {
        switch (name)
        {
            case bCloseName:
                CallNativeCode.FA_logRateMainMenuCanceled();
                Debug.Log("FLURRY CallNativeCode.FA_logRateMainMenuCanceled();");
                switch (reminder)
                {
                    case 1:
                        O_M_Adventure.StartGameplay();
                       break;
                    default:
                        O_M_Adventure.U_M_Adventure();
                        UMenu.MenuOb(O_Menu.M_RateItNow, O_Menu.M_Menu, "Right", 1);
                        break;
                }
                O_Cursor.globalClickedObject = null;
                break;
            case bRateName:
                CallNativeCode.bRateItNow();
                O_Menu.menuLevel = 1;
                O_Cursor.globalClickedObject = null;
                break;
        }
    }

    void AllText()
    {
        Utilites.SetText(bRateName, this.gameObject, "buttonRate");
        Utilites.SetText("text", this.gameObject, "textRateItNow");
    }

    void Start()
    {
        this.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f); ;
        Utilites.SetAnimDiam(this.gameObject);

        AllText();

        // The close button is found under the "M_RateItNow/" child, the rate button directly on
        // this object.
        bClose = UMenu.SetButton(this.gameObject, menuChildName, bCloseName);
        bRate = UMenu.SetButton(this.gameObject, string.Empty, bRateName);
    }
}

/*
 * Shows the time-over table with a spinning coin, rotating diamonds, the current episode's
 * princess and a Try Again button. U_M_TimeIsUpTable picks which princess to show, and FX animates
 * every frame. The button tears down the level, sends menu level 100 to the menu object, and
 * counts one more try for the current game mode.
 */
using UnityEngine;

public class O_M_TimeIsUpTable : MonoBehaviour
{
    public const string bCloseName = "bClose";

    public GameObject bClose;
    public GameObject text, coin;
    /// <summary>
    /// Four elements so princesses are indexed 1 to 3; element 0 is unused.
    /// </summary>
    public static GameObject[] princess = new GameObject[4];

    string clickedName;
    string menuChildName = "M_TimeIsUpTable/";

    Transform diam01T, diam02T, diam03T, diamLT, diamRT;

    float cadrTime; int cadr;

    void Update()
    {
        UMenu.ButtonLight(bClose, 1);

        if (O_Cursor.globalClickedObject)
        {
            O_Clicked(O_Cursor.globalClickedObject.name);
        }
        
        FX();
    }

    void FX()
    {
        // The coin frame advances about every 0.04 seconds through 32 frames.
        if (Time.time - cadrTime > 0.04f) {
            cadrTime = Time.time;
            cadr++;
            if (cadr > 31) {
                cadr = 0;
            }
            // Frames 33 to 64 are used: cadr 0 shows frame 33 and cadr 31 shows frame 64, after
            // which cadr wraps back to 0.
            Utilites.SetTextureCadr(coin, (cadr + 1) + 32);
        }

        // The right diamond turns the opposite way to the other four.
        Utilites.RotateDiam(diamRT, -20.0f);
        Utilites.RotateDiam(diamLT, 20.0f);
        Utilites.RotateDiam(diam01T, 20.0f);
        Utilites.RotateDiam(diam02T, 20.0f);
        Utilites.RotateDiam(diam03T, 20.0f);
    }

    void O_Clicked(string name)
    {
        switch(name)
        {
            case bCloseName:
                O_Level.timeCr = Time.time;
                Create.ScreenChange();
                Delete.Level();
                O_Menu.menuLevel2 = 0;
                O_Menu.menu.SendMessage("MenuLevel", 100);
                // A mode string other than these three increments no counter.
                switch(O_Gameplay.gameMode) {
                    case "Adventure":
                        Player.adventureAmountCouns ++;
                        break;
                    case "Arcade":
                        Player.arcadeAmountCouns ++;
                        break;
                    case "TrophyWay":
                        Player.trophywayAmountCouns ++;
                        break;
                }
                O_Cursor.globalClickedObject = null;
                break;
        }
    }

    static public void U_M_TimeIsUpTable()
    {
        int id = 1;

        // Episodes 1 to 3 map to the princess of the same number; any other episode falls back to
        // princess 1.
        switch (O_M_BG.episode)
        {
            case 1:
                id = 1; break;
            case 2:
                id = 2; break;
            case 3:
                id = 3; break;
            default:
                id = 1; break;
        }
        
        for(int i = 1; i<=3; i++)
        {
            if (i == id)
            {
                Utilites.HS_Diam(princess[i], true);
                // The chosen princess is fully opaque, while the others get alpha 0 and false
                // passed to HS_Diam.
                princess[i].renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            }
            else
            {
                Utilites.HS_Diam(princess[i], false);
                princess[i].renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
            }
        }
    }
    
    void AllText()
    {
        Utilites.SetText(bCloseName, this.gameObject, "buttonTryAgain");
        Utilites.SetText("textTimeIsOver",        this.gameObject, "textTimeIsOver");
    }
    
    void Start()
    {
        this.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        
        AllText();

        bClose = UMenu.SetButton(this.gameObject, string.Empty, bCloseName);
        
        for(int i=1; i<=3; i++)
        {
            princess[i] = this.gameObject.transform.Find(menuChildName + "Princ0" + i).gameObject;    
        }

        diam01T = Utilites.SetDiamTransform(this.gameObject, menuChildName + "diam01");
        diam02T = Utilites.SetDiamTransform(this.gameObject, menuChildName + "diam02");
        diam03T = Utilites.SetDiamTransform(this.gameObject, menuChildName + "diam03");
        
        diamLT = Utilites.SetDiamTransform(this.gameObject, menuChildName + "diamL");
        diamRT = Utilites.SetDiamTransform(this.gameObject, menuChildName + "diamR");

        // The coin comes from O_Level.C_FieldObject and is reparented to this menu, then placed
        // above centre at 0.8 scale.
        coin = O_Level.C_FieldObject(0, 0, 3, 101);
        coin.transform.parent = this.gameObject.transform;
        coin.transform.localPosition = new Vector3(0.0f, 1.05f, 0.0f);
        coin.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            // cadr is 0 here, so the coin starts on frame 33.
            Utilites.SetTextureCadr(coin, (cadr + 1) + 32 );
    }
}

/*
 * Runs a purchase screen with close, buy and already-paid buttons, plus three preview items that
 * grow to the front when clicked. Each frame, Update lights the two purchase buttons, animates the
 * previews, passes the clicked object's name to O_Clicked, and asks native code once a second
 * whether the app is already bought, closing the screen if so. Each preview keeps its state in
 * static fields: a rest position read in Start, a target, and a current value eased toward the
 * target every frame. Start must run before U_M_BuyNow or the first Update, since it assigns the
 * button objects and rest positions they read.
 */
using UnityEngine;

public class O_M_BuyNow : MonoBehaviour
{
    /// <summary>
    /// Child object names; Start looks the buttons up by them and O_Clicked compares them with the
    /// clicked object's name.
    /// </summary>
    public const string bCloseName = "bClose", bBuyName = "bBuy", bAlreadyPaidName = "bAlreadyPaid", bSS01Name = "bSS01", bSS02Name = "bSS02", bSS03Name = "bSS03";
    /// <summary>
    /// Static so the static U_M_BuyNow and ZeroSS methods can reach them; all are assigned in
    /// Start.
    /// </summary>
    public static GameObject bClose, bAlreadyPaid, bBuy, bSS01, bSS02, bSS03;
    /// <summary>
    /// menuChildName is the path prefix for buttons nested under the M_BuyNow child; the buy and
    /// already-paid buttons are looked up with an empty prefix instead.
    /// </summary>
    private string menuChildName = "M_BuyNow/", clickedName;
    /// <summary>
    /// timeCheckBuy holds the Time.time of the last purchase query in CheckBuy.
    /// </summary>
    private float timeCheckBuy, flashTime;
    private int flashCount;

    /// <summary>
    /// For each preview: Scale is the current uniform scale and ScaleD its target; X, Y, Z are the
    /// current local position; XS, YS, ZS the rest position read in Start; XD, YD, ZD the target
    /// position. O_SS eases each current value toward its target.
    /// </summary>
    public static float bSS01_Scale, bSS01_ScaleD, bSS01_X, bSS01_Y, bSS01_Z, bSS01_XS, bSS01_YS, bSS01_ZS, bSS01_XD, bSS01_YD, bSS01_ZD,
                                   bSS02_Scale, bSS02_ScaleD, bSS02_X, bSS02_Y, bSS02_Z, bSS02_XS, bSS02_YS, bSS02_ZS, bSS02_XD, bSS02_YD, bSS02_ZD,
                                   bSS03_Scale, bSS03_ScaleD, bSS03_X, bSS03_Y, bSS03_Z, bSS03_XS, bSS03_YS, bSS03_ZS, bSS03_XD, bSS03_YD, bSS03_ZD;


    private void Update()
    {
        UMenu.ButtonLight(bBuy, 1);
        UMenu.ButtonLight(bAlreadyPaid, 1);
        O_SS();
        // A click is handled before CheckBuy runs; each matched case in O_Clicked clears
        // globalClickedObject so the same click is not handled again next frame.
        if (O_Cursor.globalClickedObject) O_Clicked(O_Cursor.globalClickedObject.name);
        CheckBuy();

        // Sets the five Princ materials to opaque white on every frame while this screen updates.
        mat.Princ1.color = new Color(1, 1, 1, 1);
        mat.Princ2.color = new Color(1, 1, 1, 1);
        mat.Princ3.color = new Color(1, 1, 1, 1);
        mat.Princ4.color = new Color(1, 1, 1, 1);
        mat.Princ5.color = new Color(1, 1, 1, 1);
    }

    private void CheckBuy()
    {
        // Sends at most one native query per second: with timeCheckBuy at 10.0, a frame at 10.5
        // skips it and a frame at 11.01 queries and stores 11.01.
        if (Time.time - timeCheckBuy > 1)
        {
            timeCheckBuy = Time.time;
            if (CallNativeCode.AppAlreadyPurchased())
            {
                // Uses the close path once the purchase is seen, so the main menu comes back and
                // the previews are reset as if the player had pressed close.
                O_Clicked(bCloseName);
            }
        }
    }

    private void Flash()
    {
        if (Time.time - flashTime > 0.6f)
        {
            flashTime = Time.time;
            flashCount++;
            if (flashCount >= 32) flashCount = 0;
            switch (flashCount)
            {
                case 1: Create.Flash(4.49f, -0.68f, 1, 0, gameObject); break;
                case 2: Create.Flash(0.56f, -0.65f, 1, 0, gameObject); break;
                case 3: Create.Flash(0.13f, -0.69f, 1, 0, gameObject); break;
                case 4: Create.Flash(0.31f, -1.15f, 1, 0, gameObject); break;
                case 5: Create.Flash(0.68f, -1.17f, 1, 0, gameObject); break;
                case 6: Create.Flash(4.18f, -1.21f, 1, 0, gameObject); break;
                case 7: Create.Flash(4.50f, -1.48f, 1, 0, gameObject); break;
                case 8: Create.Flash(4.09f, -1.98f, 1, 0, gameObject); break;
                case 9: Create.Flash(1.32f, -1.36f, 1, 0, gameObject); break;
                case 10: Create.Flash(0.59f, -1.48f, 1, 0, gameObject); break;
                case 11: Create.Flash(1.00f, -1.72f, 1, 0, gameObject); break;
                case 12: Create.Flash(4.53f, -2.27f, 1, 0, gameObject); break;
                case 13: Create.Flash(3.82f, -2.78f, 1, 0, gameObject); break;
                case 14: Create.Flash(1.61f, -2.24f, 1, 0, gameObject); break;
                case 15: Create.Flash(1.21f, -2.27f, 1, 0, gameObject); break;
                case 16: Create.Flash(-1.26f, -2.09f, 1, 0, gameObject); break;
                case 17: Create.Flash(-1.76f, -0.88f, 1, 0, gameObject); break;
                case 18: Create.Flash(-3.40f, -1.01f, 1, 0, gameObject); break;
                case 19: Create.Flash(-3.39f, -0.75f, 1, 0, gameObject); break;
                case 20: Create.Flash(-5.03f, -0.84f, 1, 0, gameObject); break;
                case 21: Create.Flash(-4.90f, -2.30f, 1, 0, gameObject); break;
                case 22: Create.Flash(-4.36f, -2.01f, 1, 0, gameObject); break;
                case 23: Create.Flash(-4.10f, -3.44f, 1, 0, gameObject); break;
                case 24: Create.Flash(-2.18f, -3.12f, 1, 0, gameObject); break;
                case 25: Create.Flash(-2.59f, -1.81f, 1, 0, gameObject); break;
                case 26: Create.Flash(-1.29f, -2.11f, 1, 0, gameObject); break;
                case 27: Create.Flash(-1.44f, 0.09f, 1, 0, gameObject); break;
                case 28: Create.Flash(1.49f, -0.29f, 1, 0, gameObject); break;
                case 29: Create.Flash(4.49f, 0.12f, 1, 0, gameObject); break;
                case 30: Create.Flash(4.44f, 1.67f, 1, 0, gameObject); break;
                case 31: Create.Flash(-1.37f, 1.63f, 1, 0, gameObject); break;
            }
        }
    }

    private void RotateDiam(GameObject obj, float roll)
    {
        Utilites.SetTextureCadr(obj, mat.timeDiamCadr);
        obj.transform.Rotate(0, 0, roll * Time.deltaTime);
    }

    /// <summary>
    /// Every matched case ends by clearing globalClickedObject; the three purchase cases also send
    /// all previews back to rest.
    /// </summary>
    private void O_Clicked(string name)
    {
        switch (name)
        {
            case bCloseName:
                // Prepares the main menu before MenuOb switches from M_BuyNow to M_Menu.
                O_M_Menu.U_M_Menu();

                UMenu.MenuOb(O_Menu.M_BuyNow, O_Menu.M_Menu, "Right", 1);

                ZeroSS01();
                ZeroSS02();
                ZeroSS03();

                O_Cursor.globalClickedObject = null;
                break;

            case bBuyName:
                // The screen stays open after this call; CheckBuy closes it once native code
                // reports the app as purchased.
                CallNativeCode.bBuyNow();

                ZeroSS01();
                ZeroSS02();
                ZeroSS03();

                O_Cursor.globalClickedObject = null;
                break;

            case bAlreadyPaidName:
                CallNativeCode.bAlreadyPaid();
                
                ZeroSS01();
                ZeroSS02();
                ZeroSS03();

                O_Cursor.globalClickedObject = null;
                break;

            // Collapses the other two previews, then toggles this one. With Scale at or below 2 it
            // heads for scale 3 at (0, 0, 2); above 2 it heads back to scale 1 at its rest
            // position. Because Scale eases over several frames, a second click while it has only
            // grown to 2.5 already sends it back.
            case bSS01Name:
                ZeroSS02();
                ZeroSS03();
                if (bSS01_Scale <= 2)
                {
                    bSS01_ScaleD = 3;
                    bSS01_XD = 0;
                    bSS01_YD = 0;
                    bSS01_ZD = 2;
                }
                else
                {
                    bSS01_ScaleD = 1;
                    bSS01_XD = bSS01_XS;
                    bSS01_YD = bSS01_YS;
                    bSS01_ZD = bSS01_ZS;
                }
                O_Cursor.globalClickedObject = null;
                break;
            case bSS02Name:
                ZeroSS01();
                ZeroSS03();
                if (bSS02_Scale <= 2)
                {
                    bSS02_ScaleD = 3;
                    bSS02_XD = 0;
                    bSS02_YD = 0;
                    bSS02_ZD = 2;
                }
                else
                {
                    bSS02_ScaleD = 1;
                    bSS02_XD = bSS02_XS;
                    bSS02_YD = bSS02_YS;
                    bSS02_ZD = bSS02_ZS;
                }
                O_Cursor.globalClickedObject = null;
                break;
            case bSS03Name:
                ZeroSS01();
                ZeroSS02();
                if (bSS03_Scale <= 2)
                {
                    bSS03_ScaleD = 3;
                    bSS03_XD = 0;
                    bSS03_YD = 0;
                    bSS03_ZD = 2;
                }
                else
                {
                    bSS03_ScaleD = 1;
                    bSS03_XD = bSS03_XS;
                    bSS03_YD = bSS03_YS;
                    bSS03_ZD = bSS03_ZS;
                }
                O_Cursor.globalClickedObject = null;
                break;
        }
    }

    private void O_SS()
    {
        // A press that hit no object sends every preview back to rest.
        if (Input.GetMouseButtonDown(0) && O_Cursor.globalClickedObject == null)
        {
            ZeroSS01();
            ZeroSS02();
            ZeroSS03();
        }
        // Bob offsets of up to 0.04 units. Each is shifted by one second of time, or 2.2 radians
        // of phase, so the three previews bob out of step.
        float roll01 = 0.04f * Mathf.Sin(Time.time * 2.2f),
              roll02 = 0.04f * Mathf.Sin((Time.time + 1) * 2.2f),
              roll03 = 0.04f * Mathf.Sin((Time.time + 2) * 2.2f);

        bSS01_Scale = Utilites.CurveValue(bSS01_Scale, bSS01_ScaleD, 1f);
        bSS01_X = Utilites.CurveValue(bSS01_X, bSS01_XD, 1f);
        // The bob is added to the Y target rather than to the current value, so it is smoothed by
        // the same easing as the rest of the motion.
        bSS01_Y = Utilites.CurveValue(bSS01_Y, bSS01_YD + roll01, 1f);
        bSS01_Z = Utilites.CurveValue(bSS01_Z, bSS01_ZD, 1f);

        // The eased values are written to the transform on every frame, so changing only a target
        // is enough to start an animation.
        bSS01.transform.localScale = new Vector3(bSS01_Scale, bSS01_Scale, bSS01_Scale);
        bSS01.transform.localPosition = new Vector3(bSS01_X, bSS01_Y, bSS01_Z);

        bSS02_Scale = Utilites.CurveValue(bSS02_Scale, bSS02_ScaleD, 1f);
        bSS02_X = Utilites.CurveValue(bSS02_X, bSS02_XD, 1f);
        bSS02_Y = Utilites.CurveValue(bSS02_Y, bSS02_YD + roll02, 1f);
        bSS02_Z = Utilites.CurveValue(bSS02_Z, bSS02_ZD, 1f);

        bSS02.transform.localScale = new Vector3(bSS02_Scale, bSS02_Scale, bSS02_Scale);
        bSS02.transform.localPosition = new Vector3(bSS02_X, bSS02_Y, bSS02_Z);

        bSS03_Scale = Utilites.CurveValue(bSS03_Scale, bSS03_ScaleD, 1f);
        bSS03_X = Utilites.CurveValue(bSS03_X, bSS03_XD, 1f);
        bSS03_Y = Utilites.CurveValue(bSS03_Y, bSS03_YD + roll03, 1f);
        bSS03_Z = Utilites.CurveValue(bSS03_Z, bSS03_ZD, 1f);

        bSS03.transform.localScale = new Vector3(bSS03_Scale, bSS03_Scale, bSS03_Scale);
        bSS03.transform.localPosition = new Vector3(bSS03_X, bSS03_Y, bSS03_Z);
    }

    /// <summary>
    /// Resets only the targets, so the current values keep easing and the item shrinks back over
    /// several frames instead of jumping.
    /// </summary>
    public static void ZeroSS01()
    {
        bSS01_ScaleD = 1;
        bSS01_XD = bSS01_XS;
        bSS01_YD = bSS01_YS;
        bSS01_ZD = bSS01_ZS;

    }
    public static void ZeroSS02()
    {
        bSS02_ScaleD = 1;
        bSS02_XD = bSS02_XS;
        bSS02_YD = bSS02_YS;
        bSS02_ZD = bSS02_ZS;

    }
    public static void ZeroSS03()
    {
        bSS03_ScaleD = 1;
        bSS03_XD = bSS03_XS;
        bSS03_YD = bSS03_YS;
        bSS03_ZD = bSS03_ZS;
    }

    /// <summary>
    /// Sets both the current values and the targets to rest and writes them to the transforms
    /// straight away, so the screen opens with no leftover animation. It reads bSS01 to bSS03 and
    /// the rest positions, so Start must have run first.
    /// </summary>
    public static void U_M_BuyNow()
    {
        bSS01_Scale = 1;
        bSS01_ScaleD = 1;
        bSS01_X = bSS01_XS;
        bSS01_Y = bSS01_YS;
        bSS01_Z = bSS01_ZS;
        bSS01_XD = bSS01_XS;
        bSS01_YD = bSS01_YS;
        bSS01_ZD = bSS01_ZS;

        bSS02_Scale = 1;
        bSS02_ScaleD = 1;
        bSS02_X = bSS02_XS;
        bSS02_Y = bSS02_YS;
        bSS02_Z = bSS02_ZS;
        bSS02_XD = bSS02_XS;
        bSS02_YD = bSS02_YS;
        bSS02_ZD = bSS02_ZS;

        bSS03_Scale = 1;
        bSS03_ScaleD = 1;
        bSS03_X = bSS03_XS;
        bSS03_Y = bSS03_YS;
        bSS03_Z = bSS03_ZS;
        bSS03_XD = bSS03_XS;
        bSS03_YD = bSS03_YS;
        bSS03_ZD = bSS03_ZS;

        bSS01.transform.localScale = new Vector3(bSS01_Scale, bSS01_Scale, bSS01_Scale);
        bSS01.transform.localPosition = new Vector3(bSS01_X, bSS01_Y, bSS01_Z);

        bSS02.transform.localScale = new Vector3(bSS02_Scale, bSS02_Scale, bSS02_Scale);
        bSS02.transform.localPosition = new Vector3(bSS02_X, bSS02_Y, bSS02_Z);

        bSS03.transform.localScale = new Vector3(bSS03_Scale, bSS03_Scale, bSS03_Scale);
        bSS03.transform.localPosition = new Vector3(bSS03_X, bSS03_Y, bSS03_Z);
    }

    /// <summary>
    /// Fills the two text labels and the two purchase button labels, passing each child name and a
    /// text key to Utilites.SetText; it is called once from Start.
    /// </summary>
    private void AllText()
    {
        Utilites.SetText("text", gameObject, "textUnlockGame");
        Utilites.SetText(bBuyName, gameObject, "buttonUnlockGame");
        Utilites.SetText(bAlreadyPaidName, gameObject, "buttonAlreadyPaid");
        Utilites.SetText("text2", gameObject, "textUnlockGame2");
    }

    private void Start()
    {
        // The screen is placed at z = -2.
        transform.localPosition = new Vector3(0, 0, -2);
        
        Utilites.SetAnimDiam(gameObject);
        AllText();
        
        // Button lookups must come before the rest-position reads below, which go through these
        // objects.
        bClose = UMenu.SetButton(gameObject, menuChildName, bCloseName);
        bBuy = UMenu.SetButton(gameObject, string.Empty, bBuyName);
        bAlreadyPaid = UMenu.SetButton(gameObject, string.Empty, bAlreadyPaidName);
        bSS01 = UMenu.SetButton(gameObject, menuChildName, bSS01Name);
        bSS02 = UMenu.SetButton(gameObject, menuChildName, bSS02Name);
        bSS03 = UMenu.SetButton(gameObject, menuChildName, bSS03Name);

        // The rest positions are read once here from where the previews sit in the scene; ZeroSS01
        // to ZeroSS03 and U_M_BuyNow return the previews to these values.
        bSS01_XS = bSS01.transform.localPosition.x; bSS01_YS = bSS01.transform.localPosition.y; bSS01_ZS = bSS01.transform.localPosition.z;
        bSS02_XS = bSS02.transform.localPosition.x; bSS02_YS = bSS02.transform.localPosition.y; bSS02_ZS = bSS02.transform.localPosition.z;
        bSS03_XS = bSS03.transform.localPosition.x; bSS03_YS = bSS03.transform.localPosition.y; bSS03_ZS = bSS03.transform.localPosition.z;
    }
}

/*
 * Shows the final table with a close button and a key that swings and pulses every frame. Closing
 * it copies the gameplay state to the player, saves, removes the level and sends the menu to level
 * 1.
 */
using UnityEngine;

public class O_M_CongratulationsTable : MonoBehaviour
{
    public const string bCloseName = "bClose";
    public static GameObject bClose, text, key;
    private string menuChildName = "M_CongratulationsTable/", clickedName;
    private float keyRoll, keyRollD, keyScale, keyScaleD;

	private void Update ()
	{
        UMenu.ButtonLight(bClose, 1);
        if (O_Cursor.globalClickedObject) O_Clicked(O_Cursor.globalClickedObject.name);

        // The target swings between -6 and 6 degrees; easing keyRoll toward it with rate 2 makes
        // the rotation trail the sine.
        keyRollD = 6 * Mathf.Sin(Time.time * 2.2f);
        keyRoll = Utilites.CurveValue(keyRoll, keyRollD, 2);
        key.transform.localEulerAngles = new Vector3(0, 0, keyRoll);

        // The scale runs between 1.1 - 1/12 ≈ 1.017 and 1.1 + 1/12 ≈ 1.183 over a period of about
        // 3.5 seconds.
        keyScale = 1.1f - Mathf.Cos(Time.time * 1.8f) / 12;
        key.transform.localScale = new Vector3(keyScale, keyScale, keyScale);

        Utilites.RotateAnimDiam(gameObject, 1);
    }

    private void O_Clicked(string name)
    {
        switch (name)
        {
            case bCloseName:
                // Gameplay data is copied to the player before Save writes the current player, so
                // the save includes the finished adventure.
                Player.GameplayToPlayer();
                Player.Save(O_Menu.currentPlayer);
                Create.ScreenChange();
                Delete.Level();
                O_Menu.menu.SendMessage("MenuLevel", 1);
                O_Cursor.globalClickedObject = null;
                break;
        }
    }

    public static void U_M_CongratulationsTable()
    {
        key.renderer.sharedMaterial = mat.mirrors;
        Utilites.SetTextureCadr(key, 12);
        key.renderer.sharedMaterial = mat.mirrors;
    }

    private void AllText()
    {
        Utilites.SetText("text", gameObject, "AdventureEnd", mat.fontTransparent);
        Utilites.SetText(bCloseName, gameObject, "buttonDone", mat.fontTransparent);
    }

    private void Start() 
    {
        transform.localPosition = new Vector3(0, 0, 0);

        AllText();

        bClose = UMenu.SetButton(gameObject, string.Empty, bCloseName);

        text = gameObject.transform.Find("text").gameObject;
        key = gameObject.transform.Find(menuChildName + "key").gameObject;
    }
}

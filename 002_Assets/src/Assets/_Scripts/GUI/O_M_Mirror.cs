/*
 * Runs the mirror panel. Each frame it takes Escape or the cursor's clicked object as a click,
 * pulses the glass transparency, and sends pieces toward the glass while O_Level.enabledMirror is
 * above zero, taking one off the count per piece. Closing the panel clears both mirror counters
 * and moves to the level-result menu. U_M_Mirror resets the piece timer, so the first piece waits
 * 0.8 seconds after the call.
 */
using UnityEngine;

public class O_M_Mirror : MonoBehaviour
{
	public const string bCloseName = "bClose";
	//Mesh
	public GameObject bClose;
	public GameObject bOk;
	public GameObject mirrorGlass;
	private string clickedName;
	private float alpha;
	private float alphaD;
	private float alphaTime;
	public static float timeChips;

	private void Update()
	{
		UMenu.ButtonLight(bClose, 1);

		if (Input.GetKeyDown(KeyCode.Escape)) {
			clickedName = bCloseName;
		} else if (O_Cursor.globalClickedObject) {
			clickedName = O_Cursor.globalClickedObject.name;
		} else {
			clickedName = string.Empty;
		}
		O_Clicked(clickedName);
		O_MirrorBeauty();
		O_MirrorChips();
	}

	private void O_MirrorBeauty()
	{
		// Every 0.7 seconds the target flips between 0.2 and 0.8, and alpha eases toward it, so
		// the glass keeps pulsing.
		if (Time.time - alphaTime > 0.7f) {
			alphaTime = Time.time;
			if (alphaD > 0.5f) {
				alphaD = 0.2f;
			} else {
				alphaD = 0.8f;
			}
		}

		alpha = Utilites.CurveValue3(alpha, alphaD, 1f);
		Utilites.EntityAlpha(mirrorGlass, alpha);
	}

	private void O_MirrorChips()
	{
		// A count of 3 gives three pieces, one every 0.8 seconds, about 2.4 seconds in all.
		if (O_Level.enabledMirror > 0 && Time.time - timeChips > 0.8f) {
			timeChips = Time.time;
			GameObject pieceRef = O_Menu.M_Console.transform.Find("M_Console/piece").gameObject;
			GameObject piece = Instantiate(pieceRef) as GameObject;
            piece.renderer.sharedMaterial = mat.mirrorsV;
			Utilites.SetTextureCadr(piece, (int)O_Level.enabledMirror);
            piece.renderer.sharedMaterial = mat.mirrorsV;
			Utilites.EntityAlpha(piece, 1f);

			Create.FlyOb2(O_M_Console.mirror, piece, mirrorGlass, 5000);
			O_Level.enabledMirror -= 1;
			// The piece made above is destroyed in the same frame, after FlyOb2 has been given it.
			Destroy(piece);
		}
	}

	private void O_Clicked(string name)
	{
		switch (name) {
		case bCloseName:
			O_M_LevelResult.U_M_LevelResult();
			UMenu.MenuOb(O_Menu.M_Mirror, O_Menu.M_LevelResult, "Down", 92);
			O_Cursor.globalClickedObject = null;
			// Both counters are cleared so that no more pieces fly once the panel is closed.
			O_Level.enabledMirrorOLD = 0;
			O_Level.enabledMirror = 0;
			break;
		}
	}

	public static void U_M_Mirror()
	{
		timeChips = Time.time;
	}

	private void AllText()
	{
		Utilites.SetText(bCloseName, gameObject, "buttonDone");
	}

	private void Start()
	{
		transform.localPosition = new Vector3(0, 0, 0);

		AllText();

		bClose = UMenu.SetButton(gameObject, "", bCloseName);
		mirrorGlass = gameObject.transform.Find("M_Mirror/mirrorGlass").gameObject;
	}
}

/*
 * Drives the in-game level editor. Each frame it keeps a half-scale preview object under the
 * cursor and lets the mouse wheel step through the tip values the current mode allows. It
 * publishes the chosen value in currentGTip, which the field planes read when painting cells. An
 * IMGUI window edits level settings held in O_Level and switches modes. Every mode button sets the
 * mode, a block offset, gtip 1 and a sentinel in gtipOLD, so the next FieldEditor pass rebuilds
 * the preview. S or Save writes the level through O_Level.S_Level, and R or Reload tears the level
 * down and recreates it.
 */
using UnityEngine;
 
public class O_Editor : MonoBehaviour 
 { 
	public GameObject editorHelper;
	/// <summary>
	/// Offset added to gtip in blocks mode: 100, 200, 300 or 500 from the mode buttons, and 0 in
	/// every other mode.
	/// </summary>
	int blocksTip;
	int gtip; 
	/// <summary>
	/// The gtip value the current preview was built for. Mode buttons set it to -9999, which no
	/// in-range gtip equals, so the next pass always rebuilds the preview.
	/// </summary>
	int gtipOLD; 
	int gtipOb;
	
	/// <summary>
	/// Tip value placed by a left click in the editor; in blocks mode it already includes
	/// blocksTip.
	/// </summary>
	public static int currentGTip; 
	public static int editorMode; 
	/*
 0 - Field
 1 - Bonuses  
 3 - Blocks and Cell
 4 - Pieces
	*/ 
 
	public Rect windowRect = new   	Rect (0, 50, 180, 540); 
 
    void Update()    
    {
		// FieldEditor moves editorHelper every frame, so a preview must exist before it runs.
		if(editorHelper == null)
		C_EditorHelper(1, gtip);
		
		FieldEditor();
		
		if( Input.GetKeyDown(KeyCode.S) )  
		O_Level.S_Level(); 
		
		if(Input.GetKeyDown(KeyCode.R))
		ReloadLevel();
	}
 
	void FieldEditor()		
	{ 
		M_EditorHelper();
		
		switch (editorMode)
        {
        case 1://Bonuses  
			// Bonus tips cycle through 101..112, the same range SetRandomPieceTip produces when it
			// adds 100 to a bonus index.
			gtip = GetGTip(gtip, 101, 112);
			if(gtip != gtipOLD)
			{
				gtipOLD = gtip;
				// The preview is destroyed and rebuilt only when the wheel has changed gtip;
				// comparing with gtipOLD limits this to one rebuild per change.
				Destroy(editorHelper);
				C_EditorHelper(3, gtip);
			}
			currentGTip = gtip;
			break;
			
		case 3://Blocks
			// Example: after Blocks x2, blocksTip is 200, so gtip 7 gives a preview and
			// currentGTip of 207.
			gtip = GetGTip(gtip, 1, 400);
			if(gtip != gtipOLD)
			{
				gtipOLD = gtip;
				Destroy(editorHelper);
				C_EditorHelper(4, blocksTip + gtip);
			}
			currentGTip = blocksTip + gtip;
			break;
			
		case 4://Pieces 
			gtip = GetGTip(gtip, 1, 9);
			if(gtip != gtipOLD)
			{
				gtipOLD = gtip;
				Destroy(editorHelper);
				C_EditorHelper(2, gtip);
			}
			currentGTip = gtip;
			break;
			
		default://Field
			gtip = GetGTip(gtip, 0, 31);
			if(gtip != gtipOLD)
			{
				gtipOLD = gtip;
				Destroy(editorHelper);
				
				C_EditorHelper(1, gtip);
			}
				
			currentGTip = gtip;
			break;
		}
	} 

	/// <summary>
	/// Builds the preview through O_Level.C_FieldObject at 0,0, names it and parents it to this
	/// object; both parameters shadow the fields of the same names. The first argument is the
	/// object kind each mode passes in FieldEditor.
	/// </summary>
	void C_EditorHelper(int gtipOb, int gtip)
	{
	editorHelper = O_Level.C_FieldObject(0, 0, gtipOb, gtip);
	editorHelper.name = "editorHelper";
	editorHelper.transform.parent = gameObject.transform;
	editorHelper.transform.localScale = new Vector3(.5f, .5f, .5f);	
	M_EditorHelper();
	// Any BoxCollider on the preview is removed, so only the cells beneath it keep colliders.
	if(editorHelper.GetComponent("BoxCollider") != null)
	Destroy(editorHelper.GetComponent("BoxCollider"));
	}


	void M_EditorHelper()
	{
	editorHelper.transform.position = new Vector3(O_Cursor.cursor.transform.position.x, O_Cursor.cursor.transform.position.y, O_Cursor.cursor.transform.position.z-2f);//2f - ekran kamerasi moda gore degisebilir
	// In bonus mode, tip 103 is turned 180 degrees around Y and tip 104 is reset to zero; other
	// bonus tips keep their previous rotation. Every other mode resets the rotation.
	switch (editorMode)
        {
		case 1://Bonuses
			switch (gtip)
			{
			case 103:
			editorHelper.transform.localEulerAngles = new Vector3(0, 180, 0);
			break;
			
			case 104:
			editorHelper.transform.localEulerAngles = new Vector3(0, 0, 0);
			break;
			}			
		break;	
				
		default:
		editorHelper.transform.localEulerAngles = new Vector3(0, 0, 0);
		break;	
		}
	}
	

	
 
	/// <summary>
	/// Adds the scroll wheel axis times ten, truncated to int, then wraps around the closed range
	/// low..high. Example: in field mode (0..31), gtip 31 plus a step of 1 gives 32, which is above
	/// high, so it becomes 0; a step below low jumps to high.
	/// </summary>
	int GetGTip(int gtip, int low, int high) 
	{
	gtip += (int)(Input.GetAxis("Mouse ScrollWheel") * 10)*1;
	
	if(gtip < low) 
	gtip = high; 
	
	if(gtip > high) 
	gtip = low; 
	
	return gtip;
	}

	void OnGUI () 
	{ 
 
		// GUI.Window returns the rectangle after any drag, so it is stored back for DragWindow to
		// take effect.
		windowRect = GUI.Window (0, windowRect, DoMyWindow, "Level Options"); 

	} 
 
	void DoMyWindow (int windowID) 
	{ 
		GUI.Box (new Rect (0,0,180,700), string.Empty);//fon

		GUI.Label (new Rect (10,300, 40, 20), "TimeL"); 
		// Each field is reparsed on every GUI pass; Convert.ToInt32 throws on an empty or
		// non-numeric entry.
		O_Level.timeLevel   	= System.Convert.ToInt32(GUI.TextField (new Rect (50, 300, 34, 20), "" + O_Level.timeLevel, 25));
		
		GUI.Label (new Rect (90,300, 40, 20), "Tips"); 
		O_Level.tipTipsOnThisLevel   	= System.Convert.ToInt32(GUI.TextField (new Rect (120, 300, 34, 20), "" + O_Level.tipTipsOnThisLevel, 25));
		
		var posY = 320;
		GUI.Label (new Rect (10,posY, 100, 20), "taskLevel1 Block"); 
		O_Level.taskLevel1   	= System.Convert.ToInt32(GUI.TextField (new Rect (120, posY, 20, 20), "" + O_Level.taskLevel1, 25));
		
		posY = 340;
		GUI.Label (new Rect (10,posY, 100, 20), "taskLevel2 Cell"); 
		O_Level.taskLevel2   	= System.Convert.ToInt32(GUI.TextField (new Rect (120, posY, 20, 20), "" + O_Level.taskLevel2, 25));
		
		posY = 360;
		GUI.Label (new Rect (10, posY, 100, 20), "taskLevel3_1_Tip"); 
		O_Level.taskLevel3_1_Tip   	= System.Convert.ToInt32(GUI.TextField (new Rect (110, posY, 20, 20), "" + O_Level.taskLevel3_1_Tip, 25));
		O_Level.taskLevel3_1   	= System.Convert.ToInt32(GUI.TextField (new Rect (130, posY, 40, 20), "" + O_Level.taskLevel3_1, 25));

		posY = 380;
		GUI.Label (new Rect (10, posY, 100, 20), "taskLevel3_2_Tip"); 
		O_Level.taskLevel3_2_Tip   	= System.Convert.ToInt32(GUI.TextField (new Rect (110, posY, 20, 20), "" + O_Level.taskLevel3_2_Tip, 25));
		O_Level.taskLevel3_2   	= System.Convert.ToInt32(GUI.TextField (new Rect (130, posY, 40, 20), "" + O_Level.taskLevel3_2, 25));

		posY = 400;
		GUI.Label (new Rect (10, posY, 100, 20), "taskLevel3_3_Tip"); 
		O_Level.taskLevel3_3_Tip   	= System.Convert.ToInt32(GUI.TextField (new Rect (110, posY, 20, 20), "" + O_Level.taskLevel3_3_Tip, 25));
		O_Level.taskLevel3_3   	= System.Convert.ToInt32(GUI.TextField (new Rect (130, posY, 40, 20), "" + O_Level.taskLevel3_3, 25));
		
		//permitPiece
		posY = 400;
		// Piece toggles 1..9 and the bonus toggles 1..12 below match the ranges SetRandomPieceTip
		// draws from. Both columns start at posY 418, side by side at x 10 and x 90.
		for(int i = 1; i <= 9; i++)		
		{
		posY += 18;
		O_Level.permitPiece[i] = GUI.Toggle (new Rect (10, posY, 100, 30), O_Level.permitPiece[i], "Piece"+i);
		}
		
		//permitBonus
		string snamePermitBonus = string.Empty;
		posY = 400;
		for(int i = 1; i <= 12; i++)		
		{
		posY += 18;
		
		switch(i)
		{
		case 1:snamePermitBonus = "Coin";   		break;
		case 2:snamePermitBonus = "Bomb";   		break;
		case 3:snamePermitBonus = "Petard Left";    break;
		case 4:snamePermitBonus = "Petard Right";   break;
		
		case 5:snamePermitBonus = "Weight"; 		break;
		case 6:snamePermitBonus = "Rainbow";    break;
		case 7:snamePermitBonus = "Lighting";  		break;
		case 8:snamePermitBonus = "StopTime";   break;		
		
		case 9:snamePermitBonus = "Pat Clover"; 	break;
		case 10:snamePermitBonus = "Pat Torch";     break;
		case 11:snamePermitBonus = "Pat Dagger";    break;
		case 12:snamePermitBonus = "Pat MStick";  	break;
		}		
		O_Level.permitBonus[i] = GUI.Toggle (new Rect (90, posY, 100, 30), O_Level.permitBonus[i], snamePermitBonus);
		}
		
		if(GUI.Button (new Rect (10,35,70,30), "Save" ))
		{
		O_Audio.soundSource.PlayOneShot(O_Audio.menu_MC);
		O_Level.S_Level();  		
		ReloadLevel();
		}
		
		if(GUI.Button (new Rect (90,35,70,30), "Reload" ))
		ReloadLevel();

		if(GUI.Button (new Rect (10, 130, 100, 20), "Field")) {
		editorMode = 0;
		gtipOLD = -9999;
		blocksTip = 0;
		gtip = 1;
		}		
		
		if(GUI.Button (new Rect (10, 154, 100, 20), "Pieces")) {
		editorMode = 4;
		gtipOLD = -9999;
		blocksTip = 0;
		gtip = 1;
		}
		
		if(GUI.Button (new Rect (10, 178, 100, 20), "Bonuses")) {
		editorMode = 1;
		gtipOLD = -9999;
		blocksTip = 0;
		gtip = 1;
		}
		
		if(GUI.Button (new Rect (10, 202, 100, 20), "Blocks x1")) {
		editorMode = 3;
		gtipOLD = -9999;
		blocksTip = 100;
		gtip = 1;
		}
		
		if(GUI.Button (new Rect (10, 222, 100, 20), "Blocks x2")) {
		editorMode = 3;
		gtipOLD = -9999;
		blocksTip = 200;
		gtip = 1;
		}
		
		if(GUI.Button (new Rect (10, 242, 100, 20), "Blocks x3")) {
		editorMode = 3;
		gtipOLD = -9999;
		blocksTip = 300;
		gtip = 1;
		}
		
		if(GUI.Button (new Rect (10, 262, 100, 20), "Cell")) {
		// Cell reuses blocks mode 3 and differs only by the offset 500, so it gives tips from 501
		// upward.
		editorMode = 3;
		gtipOLD = -9999;
		blocksTip = 500;
		gtip = 1;
		}
		
			
		GUI.DragWindow();	
	}	
	
	/// <summary>
	/// Plays the menu sound, then runs Delete.Level before Create.Level, so the old level objects
	/// are removed before the new ones are made.
	/// </summary>
	public static void ReloadLevel()
	{
	O_Audio.soundSource.PlayOneShot(O_Audio.menu_MC);
	Delete.Level();		
	Create.Level();
	}

	void Start ()
	{
	// Anchors the window 200 px from the right edge with height 700, replacing the position and
	// size from the field initializer.
	windowRect = new Rect(Screen.width - 200, 10, 180, 700);
	
	}
	

}

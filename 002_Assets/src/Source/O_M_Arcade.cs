/*
 * Runs the Arcade episode and level-select menu. Each frame Update lights the buttons, passes any
 * object the cursor reported as clicked to O_Clicked, and calls O_Arcade to redraw from the Player
 * fields. O_Arcade redraws the level buttons, the episode label and page, and the difficulty
 * diamonds and texts. All state sits in static fields so other menus can call U_M_Arcade to
 * refresh this screen before showing it. Those references are assigned in Start, so the static
 * methods rely on Start having run.
 */
using UnityEngine;

public class O_M_Arcade:MonoBehaviour{
	
	public const string bCloseName      ="bClose";
	public const string bPrevName      ="bPrev";
	public const string bNextName      ="bNext";	public const string bRelaxName      ="bRelax";	public const string bActionName    ="bAction";
	public const string bUnlockAllName  ="bUnlockAll";
public static GameObject bUnlockAll;
	public static GameObject bClose;
public static GameObject bPrev;public static GameObject bNext;	public static GameObject bRelax;	public static GameObject bAction;
	public static GameObject[] bLevel=new GameObject[20];

	public static GameObject[] levelsEpisode = new GameObject[5];
	
	public static GameObject textLevels;
	public static GameObject textRelax;	
	public static GameObject textAction;	
	
	public static GameObject    diamRelax;	
	public static GameObject    diamAction;
	
	public static string clickedName;
	
	public static float textRelaxAlpha;
	public static float textRelaxAlphaD;
	public static float textActionAlpha;
	public static float textActionAlphaD;

	private string menuChildName="M_Arcade/";
	
	void  Update (){
		
		if(O_Menu.cheats) O_Cheats();
		
		O_Gameplay.gameMode="Arcade";
		
		UMenu.ButtonLight (bClose  ,1);
		UMenu.ButtonLight (bPrev  ,1);
		UMenu.ButtonLight (bNext  ,1);		UMenu.ButtonLight (bRelax  ,1);		UMenu.ButtonLight (bAction  ,1);		
		
		//===============================
		// левелы

		for(int i=0;i<20;i++)
		{
			// Global level number for slot i on the current page of 20. For example, episode 3 and
			// i=4 give 5+40=45, and the slot is lit only once arcadeProgressLevels reaches 45.
			int levelN = i + 1 +(Player.arcadeCurrentEpisode-1)*20;
		
			if (Player.arcadeProgressLevels>= levelN) UMenu.ButtonLight (bLevel[i]  ,0);
		}
		
		
		// Checked every frame; the switch branches in O_Clicked set globalClickedObject back to
		// null so the same click is not handled again on the next frame.
		if (O_Cursor.globalClickedObject) O_Clicked(O_Cursor.globalClickedObject.name);
		//------------------------
		O_Arcade();
		
		Utilites.RotateAnimDiam (gameObject   ,1);
	}

	void  O_Cheats (){
		UMenu.ButtonLight (bUnlockAll  ,10);
		//---------------
	}

	public static void O_Arcade (){
		
		for(int i=0;i<20;i++)
		{
			int levelN = i + 1 +(Player.arcadeCurrentEpisode-1)*20;

			// Reached levels get frame 21 and the rest frame 22, using the same numbering as
			// Update.
			if (Player.arcadeProgressLevels >= levelN) Utilites.SetTextureCadr(bLevel[i],21);
			else Utilites.SetTextureCadr(bLevel[i],22);
		}
		//--------------------------
		string levelRange=string.Empty;
		// An episode outside 1 to 5 leaves the label as an empty string.
		switch (Player.arcadeCurrentEpisode) {
		case 1:levelRange="1-20";  break;
		case 2:levelRange="21-40";  break;
		case 3:levelRange="41-60";  break;
		case 4:levelRange="61-80";  break;
		case 5:levelRange="81-100";  break;
		}
		Utilites.U_Text(textLevels   ,levelRange);
		
		for(int i = 0;i<5;i++)
		{
			if(i == Player.arcadeCurrentEpisode-1)
			{
				// Only the current episode's page keeps full scale; the others stay active but are
				// shrunk to 0.0001.
				levelsEpisode[i].transform.localScale = new Vector3(1f,1f,1f);
			}
			else
			{
				levelsEpisode[i].transform.localScale = new Vector3(0.0001f,0.0001f,0.0001f);
			}
	    }

		//----------------
		textActionAlphaD = 0f;		textRelaxAlphaD  = 0f;// по умолчанию оба текста - выключены
		
		// включить нужный Diamond
		switch (Player.arcadeDifficulty) {
		// Difficulty 1 shows the Relax diamond and text, and 2 the Action ones. Any other value
		// leaves both text targets at 0, so both texts fade and the diamonds keep their last
		// state.
		case 1:
			Utilites.HS_Diam (diamRelax  ,true);
			Utilites.HS_Diam (diamAction  ,false);
			
			textRelaxAlphaD=1f;
			
			break;
		case 2:
			Utilites.HS_Diam (diamRelax  ,false);
			Utilites.HS_Diam (diamAction  ,true);
			
			textActionAlphaD=1f;
			
			break;
		}
		
		// Each frame the stored alpha and its 0 or 1 target go through Utilites.CurveValue3, and
		// the result is stored back, so the value carries over from frame to frame.
		textRelaxAlpha  =Utilites.CurveValue3 (textRelaxAlpha  ,textRelaxAlphaD  ,4);
		textActionAlpha =Utilites.CurveValue3 (textActionAlpha ,textActionAlphaD ,4);
		
		// применить Альфа к текстам
		Utilites.EntityAlpha(textRelax  ,textRelaxAlpha  );
		Utilites.EntityAlpha(textAction ,textActionAlpha );

	}
	
	void  O_Clicked (string name){
		for(int i=0;i<20;i++)
		{
			int levelN = i + 1 +(Player.arcadeCurrentEpisode-1)*20;
			// Only reached slots can match the clicked name, so clicking a locked level does
			// nothing. The chosen level is also copied to O_Gameplay.levelNumber before MenuLevel
			// 100 is sent.
			if (Player.arcadeProgressLevels >= levelN&& bLevel[i].name == name) {
				Create.ScreenChange();
				Player.arcadeCurrentLevel=i+1+(Player.arcadeCurrentEpisode-1)*20;
				O_Gameplay.levelNumber=Player.arcadeCurrentLevel;
				O_Menu.menu.SendMessage("MenuLevel",100);
			}
		}
		
		
		switch (name) {
		case bUnlockAllName:
			// Cheat that marks all 100 levels as reached.
			Player.arcadeProgressLevels=100;
			O_Cursor.globalClickedObject=null;
			break;
		
		case bCloseName:
			O_M_Menu.U_M_Menu();
			UMenu.MenuOb (O_Menu.M_Arcade  ,O_Menu.M_Menu ,"Right"  ,1);
			O_Cursor.globalClickedObject=null;
			break;
		
		case bPrevName:
			// Keeps the episode within 1 to 5; pressing past either end plays the refusal sound
			// instead.
			if(Player.arcadeCurrentEpisode>1)	Player.arcadeCurrentEpisode--;	
			else O_Audio.soundSource.PlayOneShot(O_Audio.menu_No);
			O_Cursor.globalClickedObject=null;
			break;
		
		case bNextName:
			if(Player.arcadeCurrentEpisode<5)	Player.arcadeCurrentEpisode++;	
			else O_Audio.soundSource.PlayOneShot(O_Audio.menu_No);
			O_Cursor.globalClickedObject=null;
			break;
		
		case bActionName:
			Player.arcadeDifficulty=2;
			O_Cursor.globalClickedObject=null;
			break;
		
		case bRelaxName:
			Player.arcadeDifficulty=1;
			O_Cursor.globalClickedObject=null;
			break;
		}
		
		
	}
	
	
	public static void U_M_Arcade (){
		
		O_Arcade();
		
		
		if(O_Menu.cheats)
		{
			// With cheats on, the unlock button is shown at scale (0.6,1,1); otherwise it is
			// deactivated and collapsed to zero scale.
			bUnlockAll.SetActiveRecursively(true);
			bUnlockAll.transform.localScale = new Vector3(0.6f,1f,1f);
		}
		
		else
		{
			bUnlockAll.SetActiveRecursively(false);
			bUnlockAll.transform.localScale = new Vector3(0f,0f,0f);
		}
	}

	void  AllText (){

		Utilites.SetText(bActionName ,gameObject ,"buttonAction" ,null);
		Utilites.SetText(bRelaxName  ,gameObject ,"buttonRelax"  ,null);
		Utilites.SetText("textAction" ,gameObject ,"describeAction" ,null);
		Utilites.SetText("textRelax"  ,gameObject ,"describeRelax"  ,null);
		Utilites.SetText(bCloseName  ,gameObject ,"buttonBack"  ,null);
		Utilites.SetText(bPrevName  ,gameObject ,"buttonPrev"  ,null);
		Utilites.SetText(bNextName  ,gameObject ,"buttonNext"  ,null);
	}
	
	void  Start (){
		
		// The top buttons are looked up with an empty path, while the level buttons, diamonds and
		// episode pages are found under M_Arcade/.
		transform.localPosition =new Vector3(0,0,0);
		
		AllText();
		
		
		// buttons
		bClose 	     = UMenu.SetButton (gameObject  ,string.Empty ,bCloseName);
		bPrev        = UMenu.SetButton (gameObject  ,string.Empty ,bPrevName);
		bNext        = UMenu.SetButton (gameObject  ,string.Empty ,bNextName);		bRelax       = UMenu.SetButton (gameObject  ,string.Empty ,bRelaxName);		bAction      = UMenu.SetButton (gameObject  ,string.Empty ,bActionName);
	
		bUnlockAll       = UMenu.SetCheatsButton (gameObject  ,string.Empty ,bUnlockAllName);
		
		//==========
		// levels
		for(int i = 0;i<20;i++)
		{
			// Level buttons are named bLevel1 to bLevel20 and start on frame 21 until O_Arcade
			// gives locked ones frame 22.
			bLevel[i]    = UMenu.SetButton (gameObject  ,menuChildName ,"bLevel"+(i+1));
			Utilites.SetTextureCadr(bLevel[i],21);
		}
		
		//------------------
		textLevels = gameObject.transform.Find("textLevels").gameObject;
		textRelax = gameObject.transform.Find("textRelax").gameObject;
		textAction = gameObject.transform.Find("textAction").gameObject;
		
		
		diamRelax = gameObject.transform.Find(menuChildName +"diamL1").gameObject;
		diamAction = gameObject.transform.Find(menuChildName +"diamL2").gameObject;
		
		//==============
		for(int i = 0;i<5;i++)
		{
			// Pages levelsEpisode1 to levelsEpisode5 are stored at index 0 to 4, matching
			// arcadeCurrentEpisode-1 in O_Arcade.
			levelsEpisode[i] = gameObject.transform.Find(menuChildName +"levelsEpisode"+(i+1)).gameObject;
		}
	}

}

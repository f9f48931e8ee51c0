/*
 * Runs the menu background. Every frame O_BG fades the five backgrounds so that only the current
 * episode's one is fully shown. At most every 0.05 seconds, SetCurrentBG works out that episode
 * from O_Menu.menuLevel and makes the CallNativeCode logging calls when the menu level changes,
 * and O_Particles spawns sky particles for the episode. The arrays use slots 1 to 5 and leave slot
 * 0 empty. The static episode field is written by SetCurrentBG and read by O_BG and O_Particles.
 */
using UnityEngine;

public class O_M_BG:MonoBehaviour{
	
	public GameObject[] bg = new GameObject[6]; 
	public Material[] bgDiffuse = new Material[6]; 
	public Material[] bgTransparent = new Material[6]; 
	public Texture[] tex = new Texture[6]; 

	/// <summary>
	/// Time.time of the last throttled step in Update.
	/// </summary>
	private float localTime;
	
	public float[] alphaBgOLD;
	public float[] alphaBg;
	public float[] alphaBgD;
	public static int episode;

	private string menuChildName="M_Ramka/";

	/// <summary>
	/// Time of the last particle burst, shared by all four spawn methods.
	/// </summary>
	private float timePart;

	public float[] url1;

	private float loadTextureI_OLD;

	/// <summary>
	/// Menu level seen on the previous step. It starts at 0, so the first step with a non-zero
	/// level counts as a change.
	/// </summary>
	private int lastMenuLevel;
	
	void  Update (){
		
		// Episode choice and particles run at most about 20 times a second, while the fade below
		// still runs every frame.
		if (Time.time - localTime >0.05f){
		localTime=Time.time;
		
		SetCurrentBG();
		
		O_Particles();
		}
		//----------
		
		O_BG();
	}
	
	// выключение/включение ненужных бг

	void  O_BG (){
		// Every target is reset to 0 each frame, so only the current episode ends up with a target
		// of 1.
		for(int i=1;i<=5;i++)
		{
			alphaBgD[i] = 0f;
		}
		
		alphaBgD[episode]=1;
		
		for(int i=1;i<=5;i++)
		{
			// The last argument, 1.2, is passed to CurveValue3 with each alpha and its target.
			alphaBg[i]=Utilites.CurveValue3 (alphaBg[i]  ,alphaBgD[i]  ,1.2f);
			
			// alphaBgOLD starts at -999, so the first pass always applies. After that, materials
			// and activation are touched only when an alpha changed.
			if(alphaBg[i]  !=alphaBgOLD[i])
			{	
				
				alphaBgOLD[i] =alphaBg[i];       
							 
				bgTransparent[i].color = new Color(1,1,1, alphaBg[i]);	// Альфа т.тексту
				
				// A background is deactivated only at exactly 0 and uses the diffuse material only
				// at exactly 1. Between those values it draws with the transparent material whose
				// alpha was just set.
				if (alphaBg[i]==0) bg[i].SetActiveRecursively (false);	// Выкл \ Вкл
				else bg[i].SetActiveRecursively (true);					// Выкл \ Вкл
				
				if (alphaBg[i]==1) bg[i].renderer.sharedMaterial = bgDiffuse[i];  //активировать диффузный?
				else bg[i].renderer.sharedMaterial = bgTransparent[i]; //активировать прозрачный?
				
			   
			}
	    }
		
	}
	
	void  O_Particles (){
		// No particles spawn while the menu level is 100. Episodes 4 and 5 share the same spawner.
		if(O_Menu.menuLevel != 100)
		switch (episode) {
		case 1:
			O_Particles1();
			break;
		case 2:
			O_Particles2();
			break;
		case 3:
			O_Particles3();
			break;
		case 4:
			O_Particles4();
			break;
		case 5:
			O_Particles4();
			break;
		}
	}

	void  O_Particles1 (){
		float x1; float y1=4f; float z1=-1010;
		x1=Random.Range(-5.3f,5.3f);
		if( (Time.time-timePart) > 0.16){    
			timePart=Time.time;
			// Integer Random.Range excludes its upper bound, so this spawns 3 to 5 particles. The
			// other episodes spawn 6 to 8, 9 to 12, and 1 to 2. Each burst starts at a random x
			// between -5.3 and 5.3 and is at least 0.16 s after the last.
			int pCount=Random.Range(3,6);
			Create.ParticleSky (x1,y1,z1,pCount);}
	}

	void  O_Particles2 (){
		float x1; float y1=4f; float z1=-1010;
		x1=Random.Range(-5.3f,5.3f);
		if( (Time.time-timePart) > 0.16){    
			timePart=Time.time;
			int pCount=Random.Range(6,9);
			Create.ParticleSky (x1,y1,z1,pCount);}
	}

	void  O_Particles3 (){
		float x1; float y1=4f; float z1=-1010;
		x1=Random.Range(-5.3f,5.3f);
		if( (Time.time-timePart) > 0.16){    
			timePart=Time.time;
			int pCount=Random.Range(9,13);
			Create.ParticleSky (x1,y1,z1,pCount);}
	}
	void  O_Particles4 (){
		float x1; float y1=4f; float z1=-1010;
		x1=Random.Range(-5.3f,5.3f);
		if( (Time.time-timePart) > 0.16){    
			timePart=Time.time;
			int pCount=Random.Range(1,3);
			Create.ParticleSky (x1,y1,z1,pCount);}
	}

	private void  SetCurrentBG (){

		// Logging calls fire once per change of menu level, not on every step.
		if(lastMenuLevel!=O_Menu.menuLevel)
		{
			Debug.Log("Menu level "+O_Menu.menuLevel);
			if(O_Menu.menuLevel==1){ //main menu
				CallNativeCode.FA_logMainMenuShown();
				Debug.Log("FLURRY CallNativeCode.FA_logMainMenuShown();");
			}
			
			if(O_Menu.menuLevel==5){//settings
				CallNativeCode.FA_logOptionsShown();
				Debug.Log("FLURRY CallNativeCode.FA_logOptionsShown();");
			}

			if(O_Menu.menuLevel==99){//You Win
				CallNativeCode.FA_logGameCompleted();
				Debug.Log("FLURRY CallNativeCode.FA_logGameCompleted();");
			}

			if(O_Menu.menuLevel==17){//paywall was shown
				// Which purchase event is sent depends on whether the previous menu level was 1.
				if(lastMenuLevel==1)//MainMenu
				{
					CallNativeCode.FA_logPurchaseMainMenuShown();
					Debug.Log("FLURRY CallNativeCode.FA_logPurchaseMainMenuShown();");
				}
				else
				{
					CallNativeCode.FA_logPurchasePayWallShown();
					Debug.Log("FLURRY CallNativeCode.FA_logPurchasePayWallShown();");
				}
			}

			lastMenuLevel=O_Menu.menuLevel;
		}
		
		// определить тип эпизода - чтобы установить соотв. ему задний фон
		switch (O_Menu.menuLevel) {
		case 12://select adventure episode
			episode=Player.adventureCurrentEpisode;break;
		
		case 14://select Arcade episode
			episode=Player.arcadeCurrentEpisode;break;
		
		case 11://select trophyway episode
			episode=Player.trophywayCurrentEpisode;break;
		
		case 16://trophy way or Arcade
			episode=2;break;
		
		case 17://donate window
			episode=3;break;
		
		case 18://your reward window
			episode=3;break;
		
		default://игровые уровни
			// Levels above 80 other than 100 leave episode as it was; for example, 99 keeps the
			// last background. Level 100 follows O_Gameplay.currentEpisode, and any unlisted level
			// of 80 or below uses background 4.
			if(O_Menu.menuLevel>80)
				{
				if(O_Menu.menuLevel == 100)
					{
						episode=O_Gameplay.currentEpisode;
					}

				}
			else episode=4;
			break;
		}
	}
	
	void  Awake (){
		// растянуть сетку бг по ширине экрана!
		
		GameObject ramka = GameObject.Find("M_BG/M_Ramka");
		// Only the x scale changes, taken from Ratio.getCurrentRatio, while y and z stay 1.
		ramka.transform.localScale = new Vector3 (Ratio.getCurrentRatio() ,1 ,1);
	}

	void  Start (){
		
		// Places the background at z -1000 relative to its parent.
		transform.localPosition =new Vector3(0,0.001f,-1000);
		
		alphaBg       = new float[6];
		alphaBgOLD    = new float[6];
		alphaBgD      = new float[6];
		url1   = new float[6];

		for(int i=1;i<=5;i++){
			alphaBgOLD[i]=-999f;
		}
		
		//---
		episode=1;// включили эп1 в качестве заднего фона
		// Background 4 starts fully shown, and O_BG then fades toward whichever episode
		// SetCurrentBG selects.
		alphaBg[4]=1f;alphaBgD[4]=1f;
		
		for(int i=1;i<=5;i++)
		{
			// Each slot takes its object bg0i under M_Ramka and the two materials named after it
			// from Resources.
			bg[i]=gameObject.transform.Find(menuChildName +"bg0"+i).gameObject;
			
			bgDiffuse[i]     = Resources.Load ("Menu/Texture/_BG/bg0"+i+"_Diffuse"     ,(typeof(Material))) as Material ;
			bgTransparent[i] = Resources.Load ("Menu/Texture/_BG/bg0"+i+"_Transparent" ,(typeof(Material))) as Material ;
		}
	}

}

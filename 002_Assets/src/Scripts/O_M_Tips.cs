/*
 * Shows a pop-up tip that grows in, waits for a click, then shrinks and destroys itself, clearing
 * the tipsHave flags on O_Level and O_M_TrophyWay. Start picks the text by tip number, shows the
 * princess background for the current episode, and either sets a frame on the plane or spawns an
 * animated bonus as a child. Update steps a state machine in levelBeh (0 grow, 1 wait, 99 shrink,
 * 100 destroy) and calls FX every frame to rock the plane and animate the bonus.
 */
using UnityEngine;

public class O_M_Tips : MonoBehaviour {
	
	public int              tip;
	public float    					       maxScale;

	private float    							scale;
	private float  							    scaleD;
	private int   								levelBeh;
	private GameObject 				      textOb;
	private GameObject					      plane;
	private GameObject 				      chain;
	private GameObject 				      bonus;
	public GameObject[] princess = new GameObject[6]; // Фоны принцесс

	private float 							cadrTime;
	private int								cadr;
	private int               cadrDirection;
	private int               cadrOffset;
	
	
	void Update () {
		// Leaving menu level 100 forces an opening or waiting tip straight into closing; states 99
		// and 100 are left as they are so the close finishes.
		if ( O_Menu.menuLevel != 100 && levelBeh < 99 ) levelBeh = 99;

		FX();
		
		switch ( levelBeh ) {
			
			case 0: // Начало - генерация
				scale = Utilites.CurveValue3(scale, scaleD, 1.60f*maxScale);
				transform.localScale = new Vector3(scale,scale,scale);
				if ( scale == maxScale ) levelBeh = 1;
			break;
						
			case 1:
				if ( O_Cursor.wasClick ) levelBeh = 99;
			break;
			
			case 99: // Закрытие - деструкция (2)
				scale = Utilites.CurveValue3(scale, 0.01f, 3.9f);
				transform.localScale = new Vector3(scale,scale,scale);

				if ( scale == 0.01f ) levelBeh = 100;
			break;
						
			case 100: // Конец - деструкция
				// The flags are cleared before Destroy so other code sees the tip as gone.
				O_Level.tipsHave				   = false;
				O_M_TrophyWay.tipsHave = false;
				Object.Destroy(gameObject); 
			break;
		}
	}

	private void FX() {	
		// The cosine stays in -1..1, so the plane rocks within ±4 degrees around Z.
		float timeFX = Mathf.Cos(Time.time*2.5f);
	  plane.transform.localEulerAngles = new Vector3(0f, 0f, timeFX*4);
		
		switch ( tip ) {
			case 4: case 6: case 8: case 9:
			case 10: case 12: case 13:
				// Looped bonuses step about every 0.04 s through frames 0..31, shown as
				// cadr+1+cadrOffset; tip 6 with offset 96 shows frames 97..128.
				if ( Time.time - cadrTime > 0.04f ) { // Уменьшая/Увеличивая время - замедляем/ускоряем FX, 0.04f
					cadrTime = Time.time;
					cadr++; 
					if ( cadr > 31) cadr = 0;
					
					Utilites.SetTextureCadr(bonus,cadr+1+cadrOffset, true);
				}
			break;
			
			case 2:
				if ( Time.time - cadrTime > 0.04f ) { // Уменьшая/Увеличивая время - замедляем/ускоряем FX, 0.04f
					cadrTime = Time.time;
					// Tip 2 ping-pongs: cadr climbs from 1 to 7, reverses at 7 and at 0, so with
					// offset 0 the frames shown are 1..8.
					cadr += cadrDirection;
					
					switch ( cadrDirection ) {
						case 1: 
							if ( cadr == 7 ) cadrDirection = -1;
						break;
						case -1:
							if ( cadr == 0 ) cadrDirection =  1;
						break;	
					}					
					
					Utilites.SetTextureCadr(bonus,cadr+1+cadrOffset, true);
				}
			break;
		}
	}
	
	private void Start() {
		
		O_Audio.SoundBonusSc();
		
		int i;
		
		textOb						= gameObject.transform.Find("textOb").gameObject;
		
		chain		      = null;
		bonus 			  = null;
		
		cadrDirection   = 1;
		
		scale						= 0;
		scaleD					= maxScale;
		
		// The text key joins "Tips" with the number, so tip 5 reads "Tips5".
		Utilites.U_Text(textOb, (string)text.tips["Tips"+tip]);
		
		// Only slots 1..4 are filled; the one matching O_M_BG.episode is made opaque and the rest
		// are hidden. Changing sharedMaterial changes that material for every renderer using it.
		for ( i=1 ; i<=4 ; i++ ) {
			princess[i]  =  gameObject.transform.Find("M_Tips/Princ"+i).gameObject;
		    if ( O_M_BG.episode == i ) { 
			    princess[i].renderer.sharedMaterial.color = new Color(1,1,1, 1);
			} else { princess[i].renderer.enabled 		  = false; }
		}

		plane = gameObject.transform.Find("M_Tips/plane").gameObject;
		
		// Tips 1, 3, 5, 7, 11, 14 and 15 show a fixed frame on the plane; tips 2, 4, 6, 8, 9, 10,
		// 12 and 13 hide it and spawn a bonus, whose offset picks its 32-frame block.
		switch ( tip ) {
			case 1:
				Utilites.SetTextureCadr(plane, 7);
			break;
			case 2:
				plane.renderer.enabled = false;
				bonus = O_Level.C_FieldObject(0,0,3, 109);
				bonus.name = "bonus";
				bonus.transform.parent = gameObject.transform;
				bonus.transform.localPosition = new Vector3(2.39f,-0.05f,0);
				bonus.transform.localScale = new Vector3(0.6f,0.6f,0.6f);
				cadrOffset	  = 0;
			break;
			case 3:
				Utilites.SetTextureCadr(plane, 1);
			break;
			case 4:
				plane.renderer.enabled = false;
				bonus = C_Bonus(106, 0.6f);
				cadrOffset	  = 5*32;
			break;
			case 5:
				Utilites.SetTextureCadr(plane, 9);
			break;
			case 6:
				plane.renderer.enabled = false;
				bonus = C_Bonus(104, 0.6f);
				cadrOffset	  = 3*32;
			break;
			case 7:
				Utilites.SetTextureCadr(plane, 10);
			break;
			case 8:
				plane.renderer.enabled = false;
				bonus = C_Bonus(101, 0.8f);
				cadrOffset	  = 1*32;
			break;
			case 9:
				plane.renderer.enabled = false;
				bonus = C_Bonus(108, 0.6f);
				cadrOffset	  = 7*32;
			break;
			case 10:
				plane.renderer.enabled = false;
				bonus = C_Bonus(105, 0.6f);
				cadrOffset	  = 4*32;
			break;
			case 11:
				Utilites.SetTextureCadr(plane, 8);
			break;
			case 12:
				plane.renderer.enabled = false;
				bonus = C_Bonus(102, 0.6f);
				cadrOffset	  = 2*32;
			break;
			case 13:
				plane.renderer.enabled = false;
				bonus = C_Bonus(107, 0.6f);
				cadrOffset	  = 6*32;
			break;
			
			case 14: // Episode
				Utilites.SetTextureCadr(plane, 19);
			break;
			case 15: // Episode
				Utilites.SetTextureCadr(plane, 20);
			break;
			
			case 16: // Episode princess
			case 17:
			case 18:
			case 19:
			case 20: // Episode princess
			case 21:
			case 22:
			case 23: // Episode princess
				// Princess tips show background 1 whatever the episode is.
				Utilites.SetTextureCadr(plane, 24);

			    princess[1].renderer.enabled = true; princess[1].renderer.material.color = new Color(1,1,1, 1);
			    princess[2].renderer.enabled = false;
			    princess[3].renderer.enabled = false;
			    princess[4].renderer.enabled = false;
			break;
		}
	}
	
	/// <summary>
	/// Creates the field object and places it as a child at the same local spot and scale pattern
	/// used for tip 2.
	/// </summary>
	private GameObject C_Bonus(int tip, float scale) {
		GameObject go = O_Level.C_FieldObject(0,0,3, tip);
		go.transform.parent = gameObject.transform;
		go.transform.localPosition = new Vector3(2.39f,-0.05f,0);
		go.transform.localScale = new Vector3(scale,scale,scale);
		return go;
	}
}

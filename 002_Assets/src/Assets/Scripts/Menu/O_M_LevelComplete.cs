/*
 * After the level-complete animation finishes at menu level 94, it may award one trophy and then
 * opens the mirror menu if a mirror is enabled, or the level result menu if not.
 * U_M_LevelCompleted starts the animation and resets the flags, so it must run before each
 * completion. CheckTrophy blocks the move to the next menu while a newly awarded trophy is
 * pending.
 */
using UnityEngine;

public class O_M_LevelComplete : MonoBehaviour {
	public static GameObject body;
	public static bool otherMenuInvite;
	public static float timeCr;
	public static bool tr1, trophyHave;
	
	void Update() {
		if(O_Level.enabledMirror>0f){
			O_M_Console.mirror.renderer.sharedMaterial = mat.blocksV;
			Utilites.EntityAlpha(O_M_Console.mirror, 1f);
		}
		if(!body.animation.isPlaying && !otherMenuInvite && O_Menu.menuLevel == 94) {	
			print("O_M_LevelComplete | Enter");
			if(CheckTrophy()){
				print("O_M_LevelComplete | Enter2");
				// Set before changing menu so the transition is started only once per completion.
				otherMenuInvite = true;
				if(O_Level.enabledMirror>0f){
					print("O_M_LevelComplete | Enter3");
					UMenu.MenuOb(null, O_Menu.M_Mirror, "Up", 81);
				} else {
					O_M_LevelResult.U_M_LevelResult();
					UMenu.MenuOb(null, O_Menu.M_LevelResult, "Down", 92);
				}
			}
		}
	}
	/// <summary>
	/// Awards at most one trophy per completion, because tr1 guards every check. It returns false
	/// while a new trophy is pending and true when none was awarded or trophyHave has been cleared.
	/// </summary>
	bool CheckTrophy(){
		bool r = false;
		if(!tr1 && O_Gameplay.gameMode == "Adventure" && O_Gameplay.currentLevel == 16) {tr1 = true; Create.Trophy(9); trophyHave = true;}
		if(!tr1 && O_Gameplay.gameMode == "Adventure" && O_Gameplay.currentLevel == 31) {tr1 = true; Create.Trophy(1); trophyHave = true;}
		if(!tr1 && O_Gameplay.gameMode == "Arcade" && O_Gameplay.currentLevel == 1) {tr1 = true; Create.Trophy(3); trophyHave = true;}
		if(!tr1 && O_Gameplay.accuracyAmateurTrophy7 == 0) {tr1 = true; Create.Trophy(7); trophyHave = true;}
		if(!tr1 && O_M_Console.scaleTimeBar > 0.6f) {tr1 = true; Create.Trophy(8); trophyHave = true;}
		if(!tr1) r = true;
		if(tr1 && !trophyHave) r = true;
		return r;
	}
	void ApplyTrophy(){
		trophyHave = false;
	}
	
	public static void U_M_LevelCompleted(){
		O_Audio.soundSource.PlayOneShot(O_Audio.MENU_OV);
		timeCr = Time.time;
		body.animation.Play();
		otherMenuInvite = false;
		trophyHave = false;
		tr1 = false;
	}
	
	void Start () {
		tr1 = false;
		body = gameObject.transform.Find("M_LevelComplete").gameObject;
		body.animation["idle"].speed = 0.5f;
	}
}

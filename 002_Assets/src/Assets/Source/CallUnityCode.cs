using UnityEngine;

public class CallUnityCode : MonoBehaviour {
	public void _LoadWallPaperComplete(string with_error){
		// An empty string means the save succeeded; any other text is logged as an error. The
		// indicator is hidden either way.
		if(with_error == string.Empty){
			Debug.Log("// Unity Callback // _LoadWallPaperComplete() // Complete save!");
		}else{
			Debug.Log("// Unity // Error Save!");
		}
		CallNativeCode.HideIndicatorView();
	}
	public void _DashBoardReturnToMainMenu(string with_error){
		Debug.Log("// Unity Callback // _DashBoardReturnToMainMenu() // Error Save!");
		// Above 80 a level is on, so the player is saved and the level deleted before going back
		// to menu level 1.
		if(O_Menu.menuLevel > 80){
			Player.GameplayToPlayer();
			Player.Save(O_Menu.currentPlayer);
			Delete.Level();
			O_Menu.menu.SendMessage("MenuLevel",1);
		}else{
			O_Menu.menu.SendMessage("MenuLevel",1);
		}
	}
	public void _RateItTapped(string with_error){
		Debug.Log("// Unity Callback // _RateItTapped() // Error Save!");
	}
	public void _ReturnToGameplay(string with_error){
		UnityEngine.Debug.Log("// Unity // O_M_Adventure.StartGameplay()");
		O_M_Adventure.StartGameplay();
	}
	public void _BackButtonPressed(string with_error){
		if(O_Menu.menuLevel == 1){
			UnityEngine.Debug.Log("// Unity // O_Menu.Quit() menuLevel="+O_Menu.menuLevel);
			O_Menu.Quit();
		}
	}
}

/*
 * Loads the strings for the language set in O_Menu.language from a plist resource into a static
 * hashtable and takes its Tips table. On a Windows player, it then sets the window title from that
 * table. The load flag turns later Load calls into no-ops, so a language chosen afterwards is
 * never loaded.
 */
using UnityEngine;
using System.Collections;

public class text : MonoBehaviour
{
	public static System.Collections.Hashtable textHash = null;
	public static System.Collections.Hashtable tips;
	public static bool load = false;
	
	public static void Load()
	{
		string pathToTextFile = "Language/"+O_Menu.language+"/Text";
		
		Debug.Log("pathToTextFile = "+pathToTextFile);
        if(!load)
		{
			load = true;	
			textHash = new Hashtable();
			PListSerializer.LoadPlistFromRes(pathToTextFile, textHash);
			
			tips = new Hashtable();
			tips = (Hashtable)textHash["Tips"];
			
			SetWindowTitle();
		}
	}
	
	public static void SetWindowTitle()
	{
		switch(Application.platform)
		{
		    case RuntimePlatform.OSXEditor:
		    case RuntimePlatform.WindowsEditor:
		    case RuntimePlatform.IPhonePlayer:
				break;
		    case RuntimePlatform.OSXPlayer:
				break;
		    // Only this case acts; the editors, iPhone and OS X players leave the title unchanged.
		    case RuntimePlatform.WindowsPlayer:
				WinAPI.InitVar("          ");
				WinAPI.SetTitle((string)tips["Title"]);
		        break;
		}
	}
}

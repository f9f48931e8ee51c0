/*
 * Resolves platform-dependent folder locations: the application's own directory, the streaming
 * assets location as a URL, and a per-user settings folder. Each public getter switches on the
 * platform captured when the class is first used. It writes its answer into the shared static
 * path_dir and also returns it, so path_dir holds whatever the most recent call produced.
 * Platforms without a case get an empty string. Only the macOS branches of the settings getter
 * create the folder on disk.
 */
using UnityEngine;

public class PathUtils
{

	/// <summary>
	/// Shared result slot that every getter overwrites; read it only straight after the call whose
	/// result is wanted.
	/// </summary>
	public static string path_dir;
	/// <summary>
	/// Read once during static initialisation, so every getter branches on the same value for the
	/// life of the process.
	/// </summary>
	static RuntimePlatform platform = Application.platform;

	static string GetNameCompanyGame()
	{
		return "/GalbeTo/Season Match/";
	}

	public static string GetAppPath()
	{
		switch(platform)
		{
			case RuntimePlatform.OSXEditor:
				path_dir = Application.dataPath; //Local APP Path for MAC editor
				break;
			case RuntimePlatform.OSXPlayer:
				path_dir = Application.dataPath; //Local APP Path for MAC
				// Cuts dataPath at its last slash, giving the folder that contains the data folder
				// rather than the data folder itself.
				path_dir = path_dir.Substring(0, path_dir.LastIndexOf('/'));
				break;

            case RuntimePlatform.IPhonePlayer:
                path_dir = Application.dataPath; //Local APP Path for iOS
                break;

			case RuntimePlatform.WindowsEditor:
				path_dir = Application.dataPath; //Local APP Path for Windows editor
				break;

			case RuntimePlatform.WindowsPlayer:
				// Appends a parent-directory step instead of trimming the string, so the returned
				// path keeps the literal ".." for the file system to resolve.
				path_dir = Application.dataPath + "/..";
				break;

			default:
				path_dir = string.Empty;
				break;
		}
		return path_dir;
	}


	public static string GetStreamPath()
	{
		switch(platform)
		{
		case RuntimePlatform.OSXEditor:
			// Local APP Path for MAC editor
			path_dir = "file:///" + Application.streamingAssetsPath;
			break;

		case RuntimePlatform.OSXPlayer:

			// Local APP Path for MAC
			path_dir = "file:///" + Application.streamingAssetsPath;		
			break;

        case RuntimePlatform.IPhonePlayer:
                // Local APP Path for iOS
                path_dir = "file:///" + Application.streamingAssetsPath;
			break;

		case RuntimePlatform.WindowsEditor:
			// Local APP Path for Windows editor
			path_dir = "file:///" + Application.streamingAssetsPath;
			break;					

		case RuntimePlatform.WindowsPlayer:
			// Local APP Path for Windows
			path_dir = "file:///" + Application.streamingAssetsPath;
			break;

			case RuntimePlatform.Android:
			// Android gets a jar:file URL addressing the assets folder inside the archive at
			// dataPath; the log line prints streamingAssetsPath, which is a different value from
			// the one returned.
			path_dir = "jar:file://" + Application.dataPath + "!/assets";
			Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!  " + Application.streamingAssetsPath);

			break;

			default:
			path_dir = string.Empty;
			break;
		}

		return path_dir;
	}

	public static string GetPathConfig()
	{	
		switch(platform)
		{
			case RuntimePlatform.OSXEditor:
				// The folder is created before its path is returned, so callers can write into it
				// directly; CreateDirectory does nothing when it already exists.
				System.IO.Directory.CreateDirectory(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "/../Library/Preferences" + GetNameCompanyGame());
				path_dir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "/../Library/Preferences" + GetNameCompanyGame();
				break;

			case RuntimePlatform.OSXPlayer:
				System.IO.Directory.CreateDirectory(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "/../Library/Preferences" + GetNameCompanyGame());
				path_dir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "/../Library/Preferences" + GetNameCompanyGame();				
				break;

            case RuntimePlatform.IPhonePlayer:
                // Drops the last five characters of dataPath, then everything after the last
                // remaining slash, and appends "/Documents/".
                path_dir = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
                path_dir = path_dir.Substring(0, path_dir.LastIndexOf('/')) + "/Documents/";
                break;

			case RuntimePlatform.WindowsPlayer:
			case RuntimePlatform.WindowsEditor:
                path_dir = Application.dataPath;
				// Windows uses the roaming application data folder plus the fixed game folder
				// name, and unlike macOS does not create it.
				path_dir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + GetNameCompanyGame();
				break;

			case RuntimePlatform.Android:
				// Android points at a shared_prefs folder beside persistentDataPath, reached
				// through "..".
				path_dir = Application.persistentDataPath + "/../shared_prefs";
				break;

			default:
				path_dir = string.Empty;
				break;
		}

		return path_dir;
	}
}

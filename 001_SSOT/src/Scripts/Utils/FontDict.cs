using System.Collections;

// The sprite font's table, Load/Fonts/FontDict.plist: for each character, keyed by the four-digit hex
// of its code, its cell in the font texture (hex) and its width.
public class FontDict
{
	private static FontDict instance;
	private Hashtable chars = new Hashtable();

	public static FontDict I()
	{
		// Loads the plist only on first access; Reload replaces the instance.
		if (instance == null) Reload();
		return instance;
	}

	public static void Reload()
	{
		instance = new FontDict();
		PListSerializer.LoadPlistFromFile(PathUtils.GetAppPath() + "/Load/Fonts/FontDict.plist", instance.chars);
	}

	public object Get(string key)
	{
		ArrayList entry = chars[key] as ArrayList;
		// Unknown keys still yield a two-element array, both entries empty, so callers can index
		// [0] and [1] without a null check.
		if (entry == null) return new string[] { string.Empty, string.Empty };
		return new string[] { (string)entry[0], (string)entry[1] };
	}
}

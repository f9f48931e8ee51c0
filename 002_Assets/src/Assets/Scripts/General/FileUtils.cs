using UnityEngine;
using System.IO;

public class TextureLoadParam {
	public string path;
	public int width;
	public int height;
	public Texture2D tex;

	/// <summary>
	/// Only records path and size. tex stays null until FileUtils.LoadTexture fills it.
	/// </summary>
	public static TextureLoadParam Create(string path, int width, int height) {
		TextureLoadParam param = new TextureLoadParam();
		param.path = path;
		param.width = width;
		param.height = height;
		return param;
	}
}

public class FileUtils {
	public static string GetAppPath() {
		return PathUtils.GetAppPath();
	}

	// Loads the image file into a texture of the given size; a missing file leaves it blank.
	public static void LoadTexture(TextureLoadParam param) {
		param.tex = new Texture2D(param.width, param.height, TextureFormat.ARGB32, false);
		if (File.Exists(param.path)) {
			// LoadImage resizes the texture to the image, so width and height matter only when the
			// file is missing.
			param.tex.LoadImage(File.ReadAllBytes(param.path));
		}
	}
}

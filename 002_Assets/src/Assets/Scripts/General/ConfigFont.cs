using UnityEngine;
using System.Collections;

//Script config font for each scene (sample: Test_Font)

public class ConfigFont : MonoBehaviour {

	//используемые файлы ресурсов
	// - font-file: load/Fonts/FontDict.plist
	// - texture: Load/Fonts/FontTexture21212.png; 
	// - texts: Load/Texts/Texts.plist;
	
	public System.Collections.Hashtable textsHash;
	SpriteTextMesh stm;
	
	public Vector2 textBounds = new Vector2(14, 10.5F);
  
	// Use this for initialization
	void Start () {
		stm = gameObject.GetComponent<SpriteTextMesh>();
		ReloadAll();
	}
	
	void Update() {
		if (Input.GetKeyDown(KeyCode.Space)) {
			ReloadAll();
		}
	}
  
	/// <summary>
	/// Reloads the font dictionary, font texture and texts. It runs at start and again on Space, so
	/// edited files show up without a restart.
	/// </summary>
	void ReloadAll() {
		//-----------------Reload FontDict-----------------------
		FontDict.Reload(); //Перезагрузим FontDict.plist
		//----------------Reload Font Texture-----
		string filePath;
		MeshRenderer renderer = gameObject.GetComponent<MeshRenderer>();
		if (renderer != null) {
			filePath = FileUtils.GetAppPath() + "/Load/Fonts/FontTexture21212.png"; //Файлы шрифтов только из папки: /Load/Fonts/...
			TextureLoadParam loadParam = TextureLoadParam.Create(filePath, 1024, 1024);
			FileUtils.LoadTexture(loadParam);
			// This sets the shared material, so every renderer using that material gets the new
			// texture.
			renderer.sharedMaterial.mainTexture = loadParam.tex;
			if(Stat.isLog) Debug.Log("Loaded font texture: " + filePath);
		} 
		//-----------------Reload Texts-----------------------
		filePath = FileUtils.GetAppPath() + "/Load/Texts/Texts.plist";
		// A new table on every reload drops keys removed from the file. A missing or unparsable
		// file leaves the table empty.
		textsHash = new System.Collections.Hashtable();
		if(System.IO.File.Exists(filePath)) {
			string err = PListSerializer.LoadPlistFromFile(filePath, textsHash); //Загрузим Texts.plist в Hashtable 
			if (err != "") { Debug.LogError(err);
			} else {
				// Only the "TestFont" key updates the text mesh. The bounds are applied with the
				// text, so they stay unchanged when the key is absent.
				if(textsHash.Contains("TestFont")) {
					stm.Text = (string)textsHash["TestFont"];
					stm.TextBoundsWidth = textBounds.x;
					stm.TextBoundsHeight = textBounds.y;
				}
				if(Stat.isLog) Debug.Log("Loaded texts: " + filePath);
			}
		} else { Debug.LogError("File " + filePath + " not found"); }
	}
}

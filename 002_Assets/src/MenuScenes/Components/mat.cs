/*
 * Loads shared materials and particle templates into static fields in Start, then animates some of
 * them in Update by stepping texture offsets on a tick of about 0.03 s. Start is a coroutine: when
 * O_M_Loading supplies no ShortMessages texture, it downloads the language's PNG through WWW
 * before assigning it. Every material is loaded before the only yield, so all of them are set by
 * the first Update. FPS counts frames and OnGUI shows the count, both only while O_Menu.cheats is
 * on.
 */
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;

public class mat : MonoBehaviour {
	
	public static Material Butterfly;
	public static Material flash;
	public static Material flash2;
	public static Material sparkleBomb;
	public static Material AnimAdventurePart1;
	public static Material AnimAdventurePart2;

	public static Material ShortMessages;

	
	public static Material M_ConsoleTex;
	public static Material blocks;
	public static Material particleTex, mirrors, mirrorsV, blocksV, animDiamRed;
	/// <summary>
	/// 13 slots, but Start fills only indices 1 to 12, so index 0 stays null.
	/// </summary>
	public static GameObject[] particleSky = new GameObject[13];
	public static GameObject flyScore10, flyScore20, flyScore30, flyScore40;
	public static Material fire1;
    public static Material Princ1;
    public static Material Princ2;
    public static Material Princ3;
    public static Material Princ4;
    public static Material Princ5;
    public static Material fontTransparent;
    public static Material fontPartAlphaBlend;
    public static Material fontConsole;
    public static Material diamBlue;
	
	/// <summary>
	/// Cycles through 1 to 32 and advances once per tick.
	/// </summary>
	public static int timeDiamCadr = 0;
	private float timeDiamCadrTime = 0f;
	private float offsetX = 0f;
    private float offsetY = 0f;
	private float sparkleBombOffsetX = 0;
    private Vector2 offset = new Vector2();
	private Vector2 sparkleBombOffset = new Vector2();

	void Update () {
		// Runs at most once per frame, and only after more than 0.03 s has passed. The rate tops
		// out near 33 steps a second and falls with the frame rate.
		if (Time.time - timeDiamCadrTime > 0.03f ) {
			timeDiamCadrTime = Time.time;
			timeDiamCadr ++;
			// 33 wraps to 1, so the value is never 0 after the first tick.
			if (timeDiamCadr > 32) timeDiamCadr = 1;
			
			// Never reset: it grows 0.002 per tick on both axes, so after 500 ticks the offset is
			// (1, 1).
			offsetY += 0.002f;
			offsetX += 0.002f;
			// This local, not the field of the same name, is what gets applied.
			Vector2 offset = new Vector2(offsetX, offsetY);
	    	ShortMessages.SetTextureOffset("_Clouds",offset);
			
			// 0.125 is exact in binary. The sequence runs 0.125 up to 1.0, then 0. Because the
			// test is > 1.0, the value 1.0 lasts one tick.
			sparkleBombOffsetX += 0.125f;
	    	if (sparkleBombOffsetX > 1.0f) sparkleBombOffsetX=0.0f;
	    	Vector2 sparkleBombOffset = new Vector2(sparkleBombOffsetX, 0);
	    	sparkleBomb.SetTextureOffset("_MainTex",sparkleBombOffset);
			
	    	// An independent counter with the same 1 to 32 cycle as timeDiamCadr.
	    	cadrDiamBlue ++;
	    	if (cadrDiamBlue > 32) cadrDiamBlue = 1;
			O_DiamBlue(cadrDiamBlue);
		}
		FPS();
	}
	/// <summary>
	/// Maps a frame number to an offset on a grid of 0.125 columns and 0.25 rows. Examples: cadr 1
	/// gives b=0, a=9, offset (0.125, 1); cadr 8 gives b=1, a=8, offset (0, 0.75); cadr 32 gives
	/// b=4, a=8, offset (0, 0).
	/// </summary>
	void O_DiamBlue(float cadr) {
		
		float a, b, g;
		Vector2 offset;
		g = 8;
		b = Mathf.Floor(cadr / g);
		a = cadr - (b-1) * g;
		offset = new Vector2(a * 0.125f - 1, 1 - b * 0.25f);
    	diamBlue.SetTextureOffset("_MainTex",offset);
	}
	
    public WWW www;
    public static Texture2D ShortMessagesTex;
	public static Texture2D screenChangeTex;
    /// <summary>
    /// Yielding the WWW suspends the coroutine until the request ends; the result stays in the www
    /// field for the caller.
    /// </summary>
    private IEnumerator LoadTexture(string url) {
        www = new WWW (url);
        yield return www;
    }
    private IEnumerator Start() {
		//-------------------Texture init----------------
        Princ1 =  Resources.Load("Menu/Texture/_Princess/Princ1", typeof (Material)) as Material;
        Princ2 =  Resources.Load("Menu/Texture/_Princess/Princ2", typeof (Material)) as Material;
        Princ3 =  Resources.Load("Menu/Texture/_Princess/Princ3", typeof (Material)) as Material;
        Princ4 =  Resources.Load("Menu/Texture/_Princess/Princ4", typeof (Material)) as Material;
        Princ5 =  Resources.Load("Menu/Texture/_Princess/Princ5", typeof (Material)) as Material;
        fontTransparent =  Resources.Load("Menu/Texture/fontTransparent", typeof (Material)) as Material;
        fontPartAlphaBlend =  Resources.Load("Menu/Texture/fontPartAlphaBlend", typeof (Material)) as Material;
		
		Butterfly = Resources.Load ("Menu/Texture/_MD/Butterfly", typeof (Material)) as Material;

		AnimAdventurePart1 = Resources.Load ("Menu/Texture/_FX/AnimAdventurePart1", typeof (Material)) as Material;
		AnimAdventurePart2 = Resources.Load ("Menu/Texture/_FX/AnimAdventurePart2", typeof (Material)) as Material;

		// Sized to the screen as it is at startup, RGB24 with no mipmaps.
		screenChangeTex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		
		sparkleBomb = Resources.Load ("Menu/Texture/_FX/SparkleBomb", typeof (Material)) as Material;
		diamBlue = Resources.Load ("Menu/Texture/_FX/diamBlue", typeof (Material)) as Material;

		fire1 = Resources.Load ("Menu/Texture/_FX/Fire1", typeof (Material)) as Material;
		
		flash = Resources.Load ("Menu/Texture/_FX/flash", typeof (Material)) as Material;
		flash2 = Resources.Load ("Menu/Texture/_FX/Flash2", typeof (Material)) as Material;

		M_ConsoleTex = Resources.Load ("Menu/Texture/M_ConsoleTex", typeof (Material)) as Material;
		fontConsole = Resources.Load ("Menu/Texture/fontConsole", typeof (Material)) as Material;
		
		particleTex = Resources.Load ("Menu/Texture/ParticleTex", typeof (Material)) as Material;
		
		animDiamRed = Resources.Load ("Menu/Texture/_FX/AnimDiamRed", typeof (Material)) as Material;

		blocks = Resources.Load ("Menu/Texture/Blocks", typeof (Material)) as Material;
		blocksV = Resources.Load ("Menu/Texture/BlocksV", typeof (Material)) as Material;
		
		mirrors = Resources.Load ("Menu/Texture/Mirrors", typeof (Material)) as Material;
		mirrorsV = Resources.Load ("Menu/Texture/MirrorsV", typeof (Material)) as Material;
		
		
		
		//--------------------Particle Sky-------------
		GameObject M_Particles = Resources.Load ("Menu/M_Particles") as GameObject;
		// Starts at 1 to match the children Part1 to Part12. A missing child makes Find return
		// null, and reading .gameObject then throws.
		for (int i = 1; i <= 12; i++) {
			particleSky[i] = M_Particles.transform.Find("Part" + i).gameObject;	
			// Changes the loaded prefab itself, so later instances share this material and tag.
			particleSky[i].renderer.sharedMaterial = particleTex;
			particleSky[i].tag = "particle";
		}
		
		//----------------FlyScore----------
		flyScore10 = M_Particles.transform.Find("FlyScore10").gameObject;	
		flyScore10.renderer.sharedMaterial = particleTex;
		flyScore20 = M_Particles.transform.Find("FlyScore20").gameObject;	
		flyScore20.renderer.sharedMaterial = particleTex;
		flyScore30 = M_Particles.transform.Find("FlyScore30").gameObject;	
		flyScore30.renderer.sharedMaterial = particleTex;
		flyScore40 = M_Particles.transform.Find("FlyScore40").gameObject;	
		flyScore40.renderer.sharedMaterial = particleTex;
		
		//---------Texture---------------
		ShortMessages = Resources.Load ("Menu/Texture/ShortMessages", typeof (Material)) as Material;
		
		// Reuses a texture already held by O_M_Loading. Otherwise the file is read from the
		// streaming path under the current O_Menu.language.
		ShortMessagesTex = O_M_Loading.ShortMessagesTex;
		
		if (ShortMessagesTex == null) {
		var pathToTexFile = PathUtils.GetStreamPath() + "/Language/" + O_Menu.language + "/ShortMessages.png";
        yield return StartCoroutine(LoadTexture(pathToTexFile));
        // Fixed 512 x 1024 ARGB32 texture with no mipmaps, filled from the finished download.
        ShortMessagesTex = new Texture2D(512, 1024, TextureFormat.ARGB32, false);
        www.LoadImageIntoTexture(ShortMessagesTex);
		}
        // When a download is needed, this runs only after the coroutine resumes, so until then
        // ShortMessages keeps the material's own texture.
        ShortMessages.mainTexture = ShortMessagesTex;
    }

	
	float cadrDiamBlue;
	
   float timeFPS = 0f;
   float countFPS = 0f;
   float count2FPS = 0f;
   /// <summary>
   /// count2FPS counts calls, one per Update. When more than 1 s has passed it moves into countFPS
   /// and resets, so 60 frames in 1.02 s shows 60.
   /// </summary>
   void FPS ()
   {
	if (O_Menu.cheats) {
        count2FPS ++;
        if (Time.time - timeFPS > 1.0f) {
                timeFPS = Time.time;
                countFPS = count2FPS;
                count2FPS = 0.0f;
        }
	}
   }
   /// <summary>
   /// Shows the last completed one-second count in a small top-left label.
   /// </summary>
   void OnGUI()
   {
	if (O_Menu.cheats) {
   		GUI.Label(new Rect(10, 10, 80, 20), "FPS: " +  countFPS);
	}
   }
}

/*
 * Static factory helpers that spawn the game's visual objects. Most clone a prefab from the res or
 * mat holders, from O_Gameplay.stockFieldPlane, or from the "M_Console/piece" template. They
 * parent the clone under the current O_Level.level (some use O_Menu roots), set local position,
 * scale and name, then attach a behaviour component by string name and fill its tip and grid
 * fields. Grid cells map to local space as (-(ix-1), -(iy-1)). Callers must set O_Level.level and
 * the asset holders first. Piece and FieldArtifact also write O_Level.fieldDim2, Trophy updates
 * Player.trophyFounded, and CursorMagicDevices hands its object to TapControl.
 */
using UnityEngine;

public class Create : MonoBehaviour {
	public Create () {}

	/// <summary>
	/// Builds the level root under O_Menu.gameplay at zero offset and identity rotation. The name
	/// "Level" matters because Delete.Level finds and destroys the root by that exact name.
	/// </summary>
	public static void Level () {
		GameObject obj = (GameObject)Instantiate (res.level);
		obj.transform.parent = O_Menu.gameplay.transform;
		obj.transform.localPosition = new Vector3 (0f, 0f, 0f);
		obj.transform.localRotation = Quaternion.identity;
		obj.gameObject.name = "Level";
	}

	/// <summary>
	/// Prefixes "z_" to the name, and repeated calls stack the prefix: "piece" becomes "z_z_piece"
	/// after two calls.
	/// </summary>
	public static void NamedDown (GameObject obj) {
        obj.gameObject.name = "z_" + obj.gameObject.name;
    }

	/// <summary>
	/// Spawns a flash under parent at local (x, y, z). Tip 1 uses mat.flash2 and any other tip uses
	/// mat.flash; the tip is also passed on to the O_Flash component.
	/// </summary>
	public static void Flash (float x, float y, float z, int tip, GameObject parent) {
		GameObject flash = (GameObject)Instantiate(res.plane);

		switch(tip){
			case 1: flash.renderer.sharedMaterial = mat.flash2;
			break;
			default: flash.renderer.sharedMaterial = mat.flash; break;
		}

		flash.transform.parent = parent.transform;
		flash.transform.localPosition = new Vector3 (x, y, z);
		// Starts at zero scale, so the plane has no visible size until something scales it up.
		flash.transform.localScale = new Vector3 (0f, 0f, 0f);

		flash.AddComponent("O_Flash");
		flash.tag = "particle";
		flash.gameObject.name = "flash";
		O_Flash cs = flash.GetComponent("O_Flash") as O_Flash;
		cs.tip = tip;
	}

	/// <summary>
	/// Places the hint two units further along z than the creator by copying the creator's local
	/// coordinates into the level's space. It therefore lines up only when the creator is also a
	/// direct child of O_Level.level.
	/// </summary>
	public static void Butterfly_Hint (GameObject creator) {
		GameObject obj = (GameObject)Instantiate(res.butterflyHint);
		obj.transform.parent = O_Level.level.transform;

		float xx = creator.transform.localPosition.x;
		float yy = creator.transform.localPosition.y;
		float zz = creator.transform.localPosition.z;
		obj.transform.localPosition = new Vector3(xx, yy, zz + 2);

		obj.gameObject.name = "_Butterfly_Hint";
	}

	/// <summary>
	/// Same placement as Butterfly_Hint, using the artifact prefab.
	/// </summary>
	public static void Butterfly_Artifact (GameObject creator) {
		GameObject obj = (GameObject)Instantiate(res.butterflyArtifact);
		obj.transform.parent = O_Level.level.transform;

		float xx = creator.transform.localPosition.x;
		float yy = creator.transform.localPosition.y;
		float zz = creator.transform.localPosition.z;
		obj.transform.localPosition = new Vector3(xx, yy, zz + 2);

		obj.gameObject.name = "_Butterfly_Artifact";
	}

	/// <summary>
	/// Fixed spot in level space, the same one Trophy uses.
	/// </summary>
	public static void NoMoved () {
		GameObject noMoved = (GameObject)Instantiate (res.mNoMoved);
		noMoved.transform.parent = O_Level.level.transform;
		noMoved.transform.localPosition = new Vector3 (-9.8f, -6.8f, 10f);
		noMoved.gameObject.name = "_NoMoved";
	}

	/// <summary>
	/// Re-sends, at 100 percent, the achievement for each of the first eight trophy flags already
	/// set. Flag index i corresponds to Trophy's tip i+1.
	/// </summary>
	public static void TrophiesInGameCanter () {
		if (Player.trophyFounded [0] > 0)CallNativeCode.GC_SendAchievements("theArcade_HD", 100);
		if (Player.trophyFounded [1] > 0)CallNativeCode.GC_SendAchievements("towerKey_HD", 100);
		if (Player.trophyFounded [2] > 0)CallNativeCode.GC_SendAchievements("arcadeCompleted_HD", 100);
		if (Player.trophyFounded [3] > 0)CallNativeCode.GC_SendAchievements("wealthCollector_HD", 100);
		if (Player.trophyFounded [4] > 0)CallNativeCode.GC_SendAchievements("gemBreaker_HD", 100);
		if (Player.trophyFounded [5] > 0)CallNativeCode.GC_SendAchievements("sniper_HD", 100);
		if (Player.trophyFounded [6] > 0)CallNativeCode.GC_SendAchievements("sharpshooter_HD", 100);
		if (Player.trophyFounded [7] > 0)CallNativeCode.GC_SendAchievements("speedRacer_HD", 100);
	}

	/// <summary>
	/// Shows each trophy at most once, using flag index tip-1. Except for tip 9, the block runs
	/// only after flag 8 is set, and tip 9 is the one that sets it. For example, tip 4 with flag 8
	/// set and flag 3 clear sets flag 3, reports wealthCollector_HD and spawns M_Trophy04. When
	/// nothing is shown, tips 1, 3, 7, 8 and 9 clear O_M_LevelComplete.tr1; a shown trophy returns
	/// before reaching that step.
	/// </summary>
	public static void Trophy (int tip) {
		GameObject plane = null;
		GameObject trophy = null;
		GameObject trophyPrefab = null;
		int planeCadr = 0;

		if (Player.trophyFounded [8] > 0 || tip == 9) {
			if (Player.trophyFounded [tip - 1] == 0) {
				// The flag is set before spawning, so a later call with the same tip goes straight
				// to the tr1 handling.
				Player.trophyFounded [tip - 1] = 1;
				switch (tip) {
				case 1:
					trophyPrefab = res.mTrophy01;
					planeCadr = 11;
					CallNativeCode.GC_SendAchievements ("theArcade_HD", 100);
					break;
				case 3:
					trophyPrefab = res.mTrophy03;
					planeCadr = 13;
					CallNativeCode.GC_SendAchievements ("arcadeCompleted_HD", 100);
					break;
				case 4:
					trophyPrefab = res.mTrophy04;
					planeCadr = 14;
					CallNativeCode.GC_SendAchievements ("wealthCollector_HD", 100);
					break;
				case 5:
					trophyPrefab = res.mTrophy05;
					planeCadr = 15;
					CallNativeCode.GC_SendAchievements ("gemBreaker_HD", 100);
					break;
				case 6:
					trophyPrefab = res.mTrophy06;
					planeCadr = 16;
					CallNativeCode.GC_SendAchievements ("sniper_HD", 100);
					break;
				case 7:
					trophyPrefab = res.mTrophy07;
					planeCadr = 17;
					CallNativeCode.GC_SendAchievements ("sharpshooter_HD", 100);
					break;
				case 8:
					trophyPrefab = res.mTrophy08;
					planeCadr = 18;
					CallNativeCode.GC_SendAchievements ("speedRacer_HD", 100);
					break;
				case 9:
					trophyPrefab = res.mTrophy09;
					// Tip 9 reports no achievement here.
					planeCadr = 31;
					break;
				}

				trophy = (GameObject)Instantiate (trophyPrefab);

				// Trophy 4's five coin children, coin01 to coin05, all get texture frame 189.
				if (tip == 4) {
					for (int i = 0; i < 5; i++) {
						Utilites.SetTextureCadr (trophy.transform.Find ("M_Trophy04/coin0" + (i + 1)).gameObject, 189);
					}
				}

				// The child path is built from the tip, so tip 7 gives "M_Trophy07/plane"; the
				// single 0 in the path fits tips 1 to 9.
				plane = trophy.transform.Find ("M_Trophy0" + tip + "/plane").gameObject;
				plane.renderer.sharedMaterial = mat.mirrors;
				Utilites.SetTextureCadr (plane, planeCadr);

				trophy.transform.parent = O_Level.level.transform;
				trophy.transform.localPosition = new Vector3 (-9.8f, -6.8f, 10f);
				// Every trophy gets this name and is driven by O_M_Trophy01. The prefab must
				// already carry that component, since it is fetched here, not added.
				trophy.gameObject.name = "_Trophy01";
				O_M_Trophy01 cs = trophy.GetComponent ("O_M_Trophy01") as O_M_Trophy01;
				cs.tip = tip;
				return;
			}
		}
		switch (tip) {
		case 1:
		case 3:
		case 7:
		case 8:
		case 9:
			O_M_LevelComplete.tr1 = false;
			break;
		}
	}

	/// <summary>
	/// Spawns the page prefab without a parent, loading it from Resources when res.mPage has not
	/// been set.
	/// </summary>
	public static void ScreenChange () {
		
		GameObject page;
		if(res.mPage == null){
			page = Resources.Load ("Prefabs/M_Page") as GameObject;
		}else{
			page = res.mPage;
		}
		
		Instantiate (page);
	}

	/// <summary>
	/// Builds a width-by-height quad centred on the origin of a new object. With width 2 and height
	/// 4, pivot is (1, -2), and vertices 0 to 3 land at (-1,-2), (1,-2), (-1,2), (1,2), bottom row
	/// first, with UVs (0,0), (1,0), (0,1), (1,1).
	/// </summary>
	public static GameObject PlaneU (int width, int height, int cadr) {

		GameObject obj = new GameObject ("Plane");

		Vector3 pivot = new Vector3 (width * 0.5f, -height * 0.5f, 0f);
		
		MeshFilter filter = (MeshFilter)obj.AddComponent (typeof(MeshFilter));
		
		obj.AddComponent (typeof(MeshRenderer));
		
		Mesh mesh = new Mesh ();
		mesh.name = obj.name;
		
		Vector3[] vertices = new Vector3[4];         
		Vector2[] uv = new Vector2[4];
		int[] triangles = new int[6];
		
		int tmp = 0;
		for (int y=0; y < 2; y++)
		{
			for (int x=0; x < 2; x++)
			{
				vertices[tmp] = new Vector3((float)x * width - pivot.x, (float)y * height + pivot.y, 0f);
				
				uv[tmp] = new Vector2(x, y);
				
				tmp++;
			}
		}
		
		tmp = 0;
		// Both loops run once, so the triangles are always 0,2,1 and 2,3,1. These wind clockwise
		// when seen from negative z, the side Unity renders as front.
		for (int y=0; y < 1; y++)
		{
			for (int x=0; x < 1; x++)
			{
				triangles[tmp] = y * 2 + x;
				triangles[tmp + 1] = (y + 1) * 2 + x;
				triangles[tmp + 2] = y * 2 + x + 1;
				triangles[tmp + 3] = (y + 1) * 2 + x;
				triangles[tmp + 4] = (y + 1) * 2 + x + 1;
				triangles[tmp + 5] = y * 2 + x + 1;
				
				tmp += 6;
			}
		}
		
		mesh.vertices = vertices;
		mesh.uv = uv;
		mesh.triangles = triangles;
		
		// Normals and bounds are recomputed after the arrays are set, so lighting and culling
		// match the new vertices.
		mesh.RecalculateNormals ();
		mesh.RecalculateBounds ();
		
		filter.sharedMesh = mesh;
		obj.renderer.sharedMaterial = mat.blocks;

		// The texture frame is applied through the mesh itself, after mat.blocks is assigned.
		Utilites.SetTextureCadrM( obj, cadr, mesh);

		return obj;
	}
	
	public static void TipsTrophyWay (int tip) {
		// Unlike Tips, this ignores O_Menu.showTips, leaves the object unparented, starts it at
		// zero scale and sets maxScale 1.
		GameObject tips = (GameObject)Instantiate(res.mTips);
		tips.gameObject.name = "_Tips";
		tips.transform.localPosition = new Vector3(0f, 0f, 0f);
		tips.transform.localScale = new Vector3(0f, 0f, 0f);
		O_M_Tips cs = tips.GetComponent("O_M_Tips") as O_M_Tips;
		cs.tip = tip;
		cs.maxScale = 1f;
	}

	public static void Tips (int tip) {
		// Does nothing unless O_Menu.showTips is on.
		if(O_Menu.showTips){

		GameObject tips = (GameObject)Instantiate(res.mTips);
		tips.gameObject.name = "_Tips";
		tips.transform.parent = O_Level.level.transform;

		float xL = O_Level.level.transform.position.x;
		float yL = O_Level.level.transform.position.y;

		// Offsets by twice the level's world position, in the opposite direction: a level at (3,
		// -1) gives local (-6, 2, 8).
		tips.transform.localPosition = new Vector3(-xL*2, -yL*2, 8);

		tips.transform.localScale = new Vector3(0f, 0f, 0f);
		O_M_Tips cs = tips.GetComponent("O_M_Tips") as O_M_Tips;
		cs.tip = tip;
		cs.maxScale = 2f;
		
		// Marks that a tip is showing for the level.
		O_Level.tipsHave = true;
		}
	}

	/// <summary>
	/// Spawns a piece in grid cell (ix, iy). The prefab comes from stockFieldPlane via
	/// O_Level.SetTipPieces(tip), and the position is (-(ix-1), -(iy-1)), so ix 1 maps to x 0 and
	/// ix 3 to x -2.
	/// </summary>
	public static void Piece (int ix, int iy, int tip) {
		GameObject piece = (GameObject)Instantiate(O_Gameplay.stockFieldPlane[O_Level.SetTipPieces(tip)]);
		piece.gameObject.name = "piece";
		piece.transform.parent = O_Level.level.transform;
		// Starts at z -999 and zero scale; timeCr below records the spawn time for O_Piece.
		piece.transform.localPosition = new Vector3(-(ix-1), -(iy-1), -999);
		piece.transform.localScale = new Vector3(0f, 0f, 0f);
		piece.AddComponent("O_Piece");
		O_Piece cs = piece.GetComponent("O_Piece") as O_Piece;
		cs.tip = tip;
		cs.ix = ix;
		cs.iy = iy;
		cs.timeCr = Time.time;
		cs.levelBehaviour = 0;
		// Records the piece type in the grid. ix and iy must lie inside fieldDim2's bounds, or
		// this throws.
		O_Level.fieldDim2[ix,iy] = tip;
	}

	public static void FieldIce (int tip, int ix, int iy) {
		// Ice uses stockFieldPlane entry 254 at z 0.2, with the same cell mapping as Piece, and
		// does not change fieldDim2.
		GameObject plane = (GameObject)Instantiate(O_Gameplay.stockFieldPlane[254]);
		plane.transform.parent = O_Level.level.transform;
		plane.gameObject.name = "ice";
		plane.transform.localScale = new Vector3(1f, 1f, 1f);
		plane.transform.localPosition = new Vector3(-(ix-1), -(iy-1), 0.2f);
		plane.tag = "fieldObject";
		plane.AddComponent("O_FieldIce");
		O_FieldIce cs = plane.GetComponent("O_FieldIce") as O_FieldIce;
		cs.tip = tip;
		cs.ix = ix;
		cs.iy = iy;
	}

	/// <summary>
	/// Places a 2x2 artifact anchored at (ix, iy). The three other cells of the block are marked
	/// 700 in fieldDim2, while the anchor cell is left as it is. ix+1 and iy+1 must be in range.
	/// </summary>
	public static void FieldArtifact (int tip, int ix, int iy) {
		O_Level.fieldDim2[ix, iy+1] = 700;
		O_Level.fieldDim2[ix+1, iy] = 700;
		O_Level.fieldDim2[ix+1, iy+1] = 700;

		// Clones the piece object inside O_Menu.M_Console as a template.
		GameObject artifact_temp = O_Menu.M_Console.transform.Find("M_Console/piece").gameObject;
		GameObject artifact = (GameObject)Instantiate(artifact_temp);
		artifact.transform.parent = O_Level.level.transform;
		artifact.gameObject.name = "artifact";

		// Maps artifact tips 701 to 711 to texture frames, for example 701 to 7 and 705 to 1; any
		// other tip keeps frame 11.
		int cadr = 11;
		switch(tip){
		case 701: cadr = 7; break;
		case 702: cadr = 8; break;
		case 703: cadr = 9; break;
		case 704: cadr = 10; break;
		case 705: cadr = 1; break;
		case 706: cadr = 2; break;
		case 707: cadr = 3; break;
		case 708: cadr = 4; break;
		case 709: cadr = 5; break;
		case 710: cadr = 6; break;
		case 711: cadr = 19; break;
		}
		artifact.renderer.sharedMaterial = mat.mirrors;
		Utilites.SetTextureCadr(artifact, cadr);
		artifact.renderer.sharedMaterial = mat.mirrors;
		Utilites.EntityColor(artifact, 1f, 1f, 1f, 1f);

		// The doubled scale and half-cell shift centre the artifact on its block: ix 2, iy 2 gives
		// (-1.5, -1.5), between cells x -1 and -2.
		artifact.transform.localScale = new Vector3(2f, 2f, 2f);
		artifact.transform.localPosition = new Vector3(-(ix-1)-0.5f, -(iy-1)-0.5f, -0.4f);
		artifact.tag = "fieldObject";
		artifact.AddComponent("O_Artifact");
		O_Artifact cs = artifact.GetComponent("O_Artifact") as O_Artifact;
		cs.tip = tip;
		cs.ix = ix;
		cs.iy = iy;
	}

	/// <summary>
	/// Fire overlay on cell (ix, iy), drawn with mat.fire1 at z 0.4; O_BurningingPiece is added
	/// without settings.
	/// </summary>
	public static void BurningingPiece (int ix, int iy) {
		GameObject pieceTemplate = O_Menu.M_Console.transform.Find("M_Console/piece").gameObject;
		GameObject burningingPiece = (GameObject)Instantiate(pieceTemplate);
		burningingPiece.transform.parent = O_Level.level.transform;
		burningingPiece.gameObject.name = "burningingPiece";
		burningingPiece.renderer.sharedMaterial = mat.fire1;
		Utilites.EntityColor(burningingPiece, 1f, 1f, 1f, 1f);
		burningingPiece.transform.localScale = new Vector3(1f, 1f, 1f);

		burningingPiece.transform.localPosition = new Vector3(-(ix-1), -(iy-1), 0.4f);
		burningingPiece.AddComponent("O_BurningingPiece");
	}

	
	/// <summary>
	/// The cell is shifted by +5 columns and -5 rows before mapping, so (3, 8) ends at (-7, -2,
	/// 0.4).
	/// </summary>
	public static void BonusDaggerTrail (int ix, int iy) {
		ix += 5;
		iy -= 5;
		GameObject pieceTemplate = O_Menu.M_Console.transform.Find("M_Console/piece").gameObject;
		GameObject bonusDaggerTrail = (GameObject)Instantiate(pieceTemplate);
		bonusDaggerTrail.transform.parent = O_Level.level.transform;
		bonusDaggerTrail.gameObject.name = "daggerTrail";
		// An empty "child" object is attached under the trail.
		GameObject bonusDaggerTrailChild = new GameObject();
		bonusDaggerTrailChild.gameObject.name = "child";
		bonusDaggerTrailChild.transform.parent = bonusDaggerTrail.transform;

		bonusDaggerTrail.renderer.sharedMaterial = mat.mirrors;
		Utilites.SetTextureCadr(bonusDaggerTrail, 30);
		Utilites.EntityColor(bonusDaggerTrail, 1f, 1f, 1f, 1f);
		bonusDaggerTrail.transform.localScale = new Vector3(1f, 1f, 1f);
		bonusDaggerTrail.transform.localPosition = new Vector3(-(ix-1), -(iy-1), 0.4f);
		bonusDaggerTrail.AddComponent("O_Bonus");
		O_Bonus cs = bonusDaggerTrail.GetComponent("O_Bonus") as O_Bonus;
		// O_Bonus gets fixed values: tip 150 and levelBehaviour 81.
		cs.tip = 150;
		cs.levelBehaviour = 81;	
	}

	/// <summary>
	/// Tips 1 to 4 use frames 7 to 10, like artifacts 701 to 704; tip 5 uses 29 and any other tip
	/// 11, all with mat.mirrorsV.
	/// </summary>
	public static void CursorMagicDevices (int tip) {
		Debug.Log("CursorMagicDevices: " + tip);
		GameObject curMagicDevice_temp = O_Menu.M_Console.transform.Find("M_Console/piece").gameObject;
		GameObject curMagicDevice = (GameObject)Instantiate(curMagicDevice_temp);
		curMagicDevice.transform.parent = O_Level.level.transform;
		curMagicDevice.gameObject.name = "curMagicDevice";

		int cadr = 11;
		switch(tip){
		case 1: cadr = 7; break;
		case 2: cadr = 8; break;
		case 3: cadr = 9; break;
		case 4: cadr = 10; break;
		case 5: cadr = 29; break;
		}
		curMagicDevice.renderer.sharedMaterial = mat.mirrorsV;
		Utilites.SetTextureCadr(curMagicDevice, cadr);
		curMagicDevice.renderer.sharedMaterial = mat.mirrorsV;
		Utilites.EntityColor(curMagicDevice, 1f, 1f, 1f, 1f);

		curMagicDevice.transform.localScale = new Vector3(2f, 2f, 2f);
		curMagicDevice.AddComponent("O_CursorMagicDevices");
		O_CursorMagicDevices cs = curMagicDevice.GetComponent("O_CursorMagicDevices") as O_CursorMagicDevices;
		cs.tip = tip;

		// Hands the new object and its tip to TapControl, replacing any touch object stored there
		// before.
		TapControl.touchObjTip = tip;
		TapControl.touchObj = curMagicDevice;
	}

	/// <summary>
	/// tip indexes mat.particleSky directly, so it must be a valid index; the effect is parented
	/// under O_Menu.menu.
	/// </summary>
	public static void ParticleSky (float x, float y, float z, int tip) {
		 
		GameObject particleSky = (GameObject)Instantiate(mat.particleSky[tip]);
		Transform particleSkyTransform = particleSky.transform;
		particleSkyTransform.parent = O_Menu.menu.transform;
		particleSkyTransform.localPosition = new Vector3 (x, y, z);

		particleSky.AddComponent("O_ParticleSky");
	}

	public static void PetardTrail (GameObject creator, int tip) {

		// The trail is parented to the creator, so it moves with it.
		GameObject trail = (GameObject)Instantiate(res.petardTrail);
		trail.transform.parent = creator.transform;

		float xx = 0f;
		switch (tip) {
		case 1: xx = -0.5f; break;
		case 0: xx = 0.5f; break;
		}
		xx = -0.5f;
		trail.transform.localPosition = new Vector3(xx, 0, 0);
	}

	public static void SparkleTrail (GameObject creator, int tip) {

		GameObject particle = (GameObject)Instantiate(res.sparkle);
		particle.transform.parent = creator.transform;

		float xx = 0f;
		// Tip 1 puts the sparkle half a unit to the left, tip 0 half a unit to the right, and any
		// other tip centres it.
		switch (tip) {
		case 1: xx = -0.5f; break;
		case 0: xx = 0.5f; break;
		}
		particle.transform.localPosition = new Vector3(xx, 0, 0);
		particle.gameObject.name = "Sparkle";
	}

	public static void Lighting (GameObject creator, int tip) {

		// Only the creator's x is used; the effect sits at fixed y -4, z 2 in level space, with
		// O_Particles tip 6.
		GameObject particle = (GameObject)Instantiate(res.lighting);
		particle.transform.parent = O_Level.level.transform;

		float xx = creator.transform.localPosition.x;
		particle.transform.localPosition = new Vector3(xx, -4, 2);
		particle.AddComponent("O_Particles");
		particle.gameObject.name = "lighting";
		O_Particles cs = particle.GetComponent("O_Particles") as O_Particles;
		cs.tip = 6;
	}

	/// <summary>
	/// Same quad build as PlaneU, but with width -1, height 1 and no material. Pivot is (-0.5,
	/// -0.5), so vertex 0 lands at (0.5, -0.5) and vertex 1 at (-0.5, -0.5). Because x is mirrored,
	/// U runs right to left, and the same triangle indices wind counter-clockwise from negative z,
	/// so the quad faces positive z.
	/// </summary>
	public static GameObject PlaneSimple () {
		int width = -1;
		int height = 1;

		GameObject obj = new GameObject ("Plane");

		Vector3 pivot = new Vector3 (width * 0.5f, -height * 0.5f, 0f);
		
		MeshFilter filter = (MeshFilter)obj.AddComponent (typeof(MeshFilter));
		
		obj.AddComponent (typeof(MeshRenderer));
		
		Mesh mesh = new Mesh ();
		mesh.name = obj.name;
		
		Vector3[] vertices = new Vector3[4];         
		Vector2[] uv = new Vector2[4];
		int[] triangles = new int[6];
		
		int tmp = 0;
		for (int y=0; y < 2; y++)
		{
			for (int x=0; x < 2; x++)
			{
				vertices[tmp] = new Vector3((float)x * width - pivot.x, (float)y * height + pivot.y, 0f);
				
				uv[tmp] = new Vector2(x, y);
				
				tmp++;
			}
		}
		
		tmp = 0;
		for (int y=0; y < 1; y++)
		{
			for (int x=0; x < 1; x++)
			{
				triangles[tmp] = y * 2 + x;
				triangles[tmp + 1] = (y + 1) * 2 + x;
				triangles[tmp + 2] = y * 2 + x + 1;
				triangles[tmp + 3] = (y + 1) * 2 + x;
				triangles[tmp + 4] = (y + 1) * 2 + x + 1;
				triangles[tmp + 5] = y * 2 + x + 1;
				
				tmp += 6;
			}
		}
		
		mesh.vertices = vertices;
		mesh.uv = uv;
		mesh.triangles = triangles;
		
		mesh.RecalculateNormals ();
		mesh.RecalculateBounds ();
		
		filter.sharedMesh = mesh;
		
		return obj;	
	}

	public static GameObject PlaneHelp (Material mat, int cadr) {

		// Assigns through renderer.material, which gives this plane its own material instance,
		// before setting the frame.
		GameObject obj = PlaneSimple ();
		obj.renderer.material = mat;
		Utilites.SetTextureCadr (obj, cadr, false);
		return obj;
	}

	/// <summary>
	/// Tips 1 to 3 pick the 10, 20 and 30 score prefabs; any other tip uses the 40 one.
	/// </summary>
	public static void FlyScore (GameObject creator, int tip) {
		GameObject obj = null;
		switch(tip){
		case 1: obj = (GameObject)Instantiate(mat.flyScore10); break; 
		case 2: obj = (GameObject)Instantiate(mat.flyScore20); break;
		case 3: obj = (GameObject)Instantiate(mat.flyScore30); break;
		default: obj = (GameObject)Instantiate(mat.flyScore40); break;
		}
		obj.transform.parent = O_Level.levelTransform;
		obj.transform.localPosition = creator.transform.localPosition;

		obj.AddComponent("O_ParticleFlyScore");
	}

	/// <summary>
	/// gtip picks the source: 1 is a piece via SetTipPieces, 2 a block via the x of SetTipBlocks, 3
	/// the ice plane 254, and 4 a random stock frame from 42 to 46, since the integer Range
	/// excludes its upper bound. scale and depthZ are passed to O_PieceSplinter.
	/// </summary>
	public static void ParticlePieceSplinter (GameObject creator, int gtip, int tip) {
		GameObject particle = null;
		float scale = 1f;
		float depthZ = 3f;
		switch (gtip) {
		case 1: 
			particle = (GameObject)Instantiate(O_Gameplay.stockFieldPlane[O_Level.SetTipPieces(tip)]);
			scale = 0.93f;
			depthZ = 5f;
			break;
		case 2: 
			particle = (GameObject)Instantiate(O_Gameplay.stockFieldPlane[(int)O_Level.SetTipBlocks(tip).x]);
			scale = 1.0f;
			depthZ = 4f;
			break;
		case 3: 
			particle = (GameObject)Instantiate(O_Gameplay.stockFieldPlane[254]);
			scale = 1.0f;
			depthZ = 6f;
			break;
		case 4: 
			int cadr = UnityEngine.Random.Range(42,47);
			particle = (GameObject)Instantiate(O_Gameplay.stockFieldPlane[cadr]);
			scale = 1.0f;
			depthZ = 6f;
			break;
		}
		particle.transform.parent = O_Level.level.transform;

		particle.transform.localPosition = creator.transform.localPosition;

		particle.AddComponent("O_PieceSplinter");
		O_PieceSplinter cs = particle.GetComponent("O_PieceSplinter") as O_PieceSplinter;
		cs.z = depthZ;
		cs.scale = scale;
    }

    public static void HidePiece(GameObject creator) {
    }


	/// <summary>
	/// Wraps a copy of model in an empty parent placed at the creator's local x and y, with z 2.
	/// tip2 5000 puts it under O_Menu.M_Mirror at scale 0.7; any other value puts it under the
	/// level at scale 1. O_Particles receives tip 7, tip2 and target.
	/// </summary>
	public static void FlyOb2 (GameObject creator, GameObject model, GameObject target, int tip2) {
		float scale = 1f;
		GameObject up = new GameObject ();
		float xx = creator.transform.localPosition.x;
		float yy = creator.transform.localPosition.y;
		if(tip2 == 5000){
			scale = 0.7f;
			up.transform.parent = O_Menu.M_Mirror.transform;
		}else{
			up.transform.parent = O_Level.level.transform;
		}
		up.transform.localPosition = new Vector3 (xx, yy, 2);
		up.gameObject.name = "a_FlyOb2";
		
		GameObject child = (GameObject)Instantiate (model);
		// Removes an O_Bonus carried over from the model; Destroy takes effect at the end of the
		// frame.
		if(child.GetComponent("O_Bonus") != null)Destroy(child.GetComponent("O_Bonus"));
		
		child.transform.parent = up.transform;
		child.transform.localPosition = new Vector3 (0f, 0f, 0f);
		child.gameObject.name = "child";
		
		up.transform.localScale = new Vector3 (scale, scale, scale);
		up.AddComponent ("O_Particles");
		O_Particles cs = up.GetComponent ("O_Particles") as O_Particles;
		cs.tip = 7;
		cs.tip2 = tip2;
		cs.target = target;
	}
	
	
	/// <summary>
	/// Like FlyOb2, but positioned from the creator's world coordinates, always under the level at
	/// scale 2, with the copy rotated (0, 90, 90) and any O_Bonus kept.
	/// </summary>
	public static void FlyOb3 (GameObject creator, GameObject model, GameObject target, int tip2) {
		float scale = 2f;
		GameObject up = new GameObject ();
		up.transform.parent = O_Level.level.transform;
		
		float xx = creator.transform.position.x;
		float yy = creator.transform.position.y;
		up.transform.position = new Vector3 (xx, yy, 2);
		up.gameObject.name = "a_FlyOb2";
		
		GameObject child = (GameObject)Instantiate (model);
		
		child.transform.parent = up.transform;
		child.transform.localPosition = new Vector3 (0f, 0f, 0f);
		child.transform.localEulerAngles = new Vector3 (0f, 90f, 90f);
		child.gameObject.name = "child";
		
		up.transform.localScale = new Vector3 (scale, scale, scale);
		up.AddComponent ("O_Particles");
		O_Particles cs = up.GetComponent ("O_Particles") as O_Particles;
		cs.tip = 7;
		cs.tip2 = tip2;
		cs.target = target;
	}
	
	/// <summary>
	/// Tip 1 spawns the 200 bonus and tip 2 the 1000 bonus; the prefab must already carry
	/// O_Bonus1000.
	/// </summary>
	public static void Bonus1000 (GameObject creator, int tip) {
		GameObject bonus = null;
		switch(tip){
		case 1: bonus = (GameObject)Instantiate(res.bonus200); break;
		case 2: bonus = (GameObject)Instantiate(res.bonus1000); break;
		}
		bonus.transform.parent = O_Level.level.transform;
		bonus.transform.localPosition = creator.transform.localPosition;
		
		O_Bonus1000 boncs = bonus.GetComponent("O_Bonus1000") as O_Bonus1000;
		boncs.tip = tip;
	}
	
	/// <summary>
	/// Chooses the effect and its parent. Tip 1 is fireworks and tip 2 sparks, both under the
	/// level. Tip 10 is sparks2, unparented and 0.2 to the left. Tip 100 is sparks2, unparented, at
	/// the creator's world position. Any other tip is sparks2 under the level.
	/// </summary>
	public static void Sparks (GameObject creator, int tip) {
		GameObject spark;
		Transform parentTransform = null;
		float placeX = 0;

		float xx = creator.transform.localPosition.x;
		float yy = creator.transform.localPosition.y;
		float zz = creator.transform.localPosition.z;

		switch(tip){
		case 1: spark = res.fireworks; parentTransform = O_Level.level.transform; break;
		case 2: spark = res.sparks; parentTransform = O_Level.level.transform; break;
		case 10: spark = res.sparks2; parentTransform = null; placeX = -0.2f; break;
		case 100: spark = res.sparks2; parentTransform = null; 
			xx = creator.transform.position.x;
			yy = creator.transform.position.y;
			zz = creator.transform.position.z;
			break;
		default: spark = res.sparks2; parentTransform = O_Level.level.transform; break;
		}
		GameObject sparks = (GameObject)Instantiate(spark);
		// With a null parent, localPosition is the world position, so tip 10 treats the creator's
		// local coordinates as world ones.
		sparks.transform.parent = parentTransform;
		sparks.transform.localPosition = new Vector3(xx + placeX, yy, zz);
	}

	/// <summary>
	/// Blast effect at the creator's local position in level space.
	/// </summary>
	public static void Blast (GameObject creator, int tip) {
		GameObject blast = (GameObject)Instantiate(res.blast);
		blast.transform.parent = O_Level.level.transform;
		blast.transform.localPosition = creator.transform.localPosition;
	}
}

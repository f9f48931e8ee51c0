/*
 * Loads prefabs, effects and one material from Resources in Start and exposes them through static
 * fields for other code to use. A simple plane is created and hidden first, then cloned nine times
 * into the bonus array, with each clone given the bonus material, made inactive and named alike.
 * The static fields stay null until this Start has run, so code that reads them depends on this
 * component having started first.
 */
using UnityEngine;

public class res : MonoBehaviour
{
	
	public static GameObject level, plane, butterflyHint, butterflyArtifact, mNoMoved, mPage, mTips, petardTrail, sparkle, lighting;
	public static GameObject fireworks, sparks, sparks2, blast;
	public static GameObject mTrophy01, mTrophy03, mTrophy04, mTrophy05, mTrophy06, mTrophy07, mTrophy08, mTrophy09;
	public static GameObject[] bonus = new GameObject[10];
	public static GameObject bonus200, bonus1000;
	public static Material bonuses;
	
	void Start()
	{
		// The plane is the template for the bonus clones built further down, and deactivating it
		// with its children keeps the template itself out of view.
		plane = Create.PlaneSimple();
		plane.SetActiveRecursively(false);
		
		// Resources.Load returns null when no asset exists at the path, and the as-cast also gives
		// null on a type mismatch, so any of these fields can end up null without an error here.
		level = Resources.Load("Prefabs/Level") as GameObject;
		
		butterflyHint = Resources.Load("Prefabs/Butterfly_Hint") as GameObject;
		butterflyArtifact = Resources.Load("Prefabs/Butterfly_Artifact") as GameObject;
		
		mNoMoved = Resources.Load("Prefabs/M_NoMoved") as GameObject;
		
		fireworks = Resources.Load("Prefabs/FX/Fireworks") as GameObject;
		sparks = Resources.Load("Prefabs/FX/Sparks") as GameObject;
		sparks2 = Resources.Load("Prefabs/FX/Sparks2") as GameObject;
		blast = Resources.Load("Prefabs/FX/Blast") as GameObject;
		
		mTrophy01 = Resources.Load("Prefabs/M_Trophy01") as GameObject;
		mTrophy03 = Resources.Load("Prefabs/M_Trophy03") as GameObject;
		mTrophy04 = Resources.Load("Prefabs/M_Trophy04") as GameObject;
		mTrophy05 = Resources.Load("Prefabs/M_Trophy05") as GameObject;
		mTrophy06 = Resources.Load("Prefabs/M_Trophy06") as GameObject;
		mTrophy07 = Resources.Load("Prefabs/M_Trophy07") as GameObject;
		mTrophy08 = Resources.Load("Prefabs/M_Trophy08") as GameObject;
		mTrophy09 = Resources.Load("Prefabs/M_Trophy09") as GameObject;
		
		mPage = Resources.Load("Prefabs/M_Page") as GameObject;
		
		mTips = Resources.Load("Prefabs/M_Tips") as GameObject;
		
		petardTrail = Resources.Load("Prefabs/FX/PetardTrail") as GameObject;
		sparkle = Resources.Load("Prefabs/FX/Sparkle") as GameObject;
		lighting = Resources.Load("Prefabs/FX/FX_Lighting_p") as GameObject;
		
		// Passing typeof(Material) makes the lookup match a material asset at this path.
		bonuses = Resources.Load("Menu/Texture/bonuses", typeof(Material)) as Material;
		// Fills indices 0 through 8, which is nine of the array's ten slots, so bonus[9] stays
		// null.
		for (int i = 0; i <= 8; i++)
		{
			bonus[i] = (GameObject)UnityEngine.Object.Instantiate(plane);
			// All nine clones share one material instance, so any change to its properties shows
			// on every clone.
			bonus[i].renderer.sharedMaterial = bonuses;
			bonus[i].active = false;
			bonus[i].name = "BonusEx";
		}
		
		bonus200 = Resources.Load("Bonuses/Prefabs/Bonus200") as GameObject;
		
		bonus1000 = Resources.Load("Bonuses/Prefabs/Bonus1000") as GameObject;
	}
	
}

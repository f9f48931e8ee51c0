/*
 * Factory helpers that create a new GameObject with the given name (or "Sprite Text"), attach a
 * SpriteTextMesh and build its mesh at once, returning both in one holder. Only the two-argument
 * form can request a shared mesh.
 */
using UnityEngine;

public class SpriteText
{
	public GameObject go;
	public SpriteTextMesh stm;

	public static SpriteText Create()
	{
		var stxt = new SpriteText();
		stxt.go = new GameObject();
		stxt.go.name = "Sprite Text";
		stxt.stm = (SpriteTextMesh)stxt.go.AddComponent(typeof(SpriteTextMesh));
        stxt.stm.ReCreate(false);
		return stxt;
	}

	public static SpriteText Create(string tname)
	{
		var stxt = new SpriteText();
		stxt.go = new GameObject();
		stxt.go.name = tname;
		stxt.stm = (SpriteTextMesh)stxt.go.AddComponent(typeof(SpriteTextMesh));
		stxt.stm.ReCreate(false);
		return stxt;
	}

	public static SpriteText Create(string tname, bool sharemesh)
	{
		var stxt = new SpriteText();
		stxt.go = new GameObject();
		stxt.go.name = tname;
		stxt.stm = (SpriteTextMesh)stxt.go.AddComponent(typeof(SpriteTextMesh));
        stxt.stm.ReCreate(sharemesh);
		return stxt;
	}
}

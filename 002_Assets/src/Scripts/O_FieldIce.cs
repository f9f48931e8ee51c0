/*
 * Ice on one cell: ApplyDamage sets state 90, and the next Update clears fieldDim3 there, spawns
 * splinters and destroys the object.
 */
using UnityEngine;
 
public class O_FieldIce : MonoBehaviour 
{
	public int tip;  
	public int ix;
	public int iy;
	public int levelBehaviour;
	
	void Update()
	{
	switch(levelBehaviour)
	{
	case 0://work
	break;
	
	case 90:
	Delete();
	break;
	}
	}

	
	void Delete()
	{
	O_Audio.SoundDestroyIce();
	O_Level.fieldDim3[ix, iy] = 0;
	Create.ParticlePieceSplinter(gameObject, 3, 1);
	Destroy(gameObject);
	}
	
	void ApplyDamage(int ntip) 
	{ 
	if(levelBehaviour < 90)
	levelBehaviour = 90;

	}
	 
	void Start ()
	{
	}
	
}

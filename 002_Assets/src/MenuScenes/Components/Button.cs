/*
 * Stores a parent reference and a shared static float; its callbacks are empty.
 */
using UnityEngine;

public class Button : MonoBehaviour
{
	public GameObject parent;	
	
	public static float timeCrMenuOb;
	
	void Start()
	{
		
	}
	
	void OnMouseDown()
	{
		
	}
	

	void Update()
	{
		
	}
}

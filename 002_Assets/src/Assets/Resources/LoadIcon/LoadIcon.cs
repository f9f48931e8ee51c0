/*
 * Keeps one shared loading icon: Start loads the prefab into a static field, and Create
 * instantiates it only while no icon exists.
 */
using UnityEngine;

public class LoadIcon : MonoBehaviour {

	public static GameObject icon;
	public static GameObject iconPrefab;

	// Use this for initialization
	void Start () {
		iconPrefab = Resources.Load ("LoadIcon/LoadIcon_p") as GameObject;
		Debug.Log (iconPrefab);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Needs Start to have run first, since it instantiates iconPrefab.
	/// </summary>
	public static void Create(){
		if(icon == null){
			Debug.Log("!!!! iconPrefab.CREATE");
			icon = (GameObject)Instantiate(iconPrefab);
			icon.transform.localPosition = new Vector3(0,0,4);
		}
	}
	
	public static void Delete(){
		if(icon != null){
			Destroy(icon);
		}
	}
}

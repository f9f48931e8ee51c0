/*
 * Removes its object one second after start, detaching children first so they survive.
 */
using UnityEngine;

public class O_Blast : MonoBehaviour {
	public float timeCreated;
	public float timeLife;

	void Update () {
		timeLife=Time.time-timeCreated;
		if(timeLife>1){
			transform.DetachChildren();
			Destroy(this.gameObject);
		}
	}
	
	void Start () {
		timeCreated=Time.time;
	}
}

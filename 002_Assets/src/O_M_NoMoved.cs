/*
 * Plays a bonus sound and a slowed idle animation on the child "M_NoMoved", fires one clover
 * effect when that child drops below zero local height, and destroys itself when the animation
 * stops, clearing O_Level.calcNoMovedLaunch.
 */
using UnityEngine;

public class O_M_NoMoved : MonoBehaviour {

	GameObject body;

	bool launch;
	public O_M_NoMoved () {} // constructor

	void Update () {
		// Refreshed every frame, so this timer keeps moving for as long as the effect is alive.
		O_Level.calcNoMovedTime2=Time.time;
		if(body.transform.localPosition.y < 0 && !launch){
			launch=true;
			O_Bonus.Effect_Clover(0, 0, 0);
		}

		if(!body.animation.isPlaying){
			Destroy(gameObject);
			O_Level.calcNoMovedLaunch=false;
		}
	}
	void Start () {
		O_Audio.soundSource.PlayOneShot(O_Audio.BonusSc);
		body=gameObject.transform.Find("M_NoMoved").gameObject;
		body.animation["idle"].speed=0.3f;
		body.animation.Play();
	}
}

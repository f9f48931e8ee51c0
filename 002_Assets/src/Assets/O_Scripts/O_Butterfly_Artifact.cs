/*
 * Plays the Butterfly_Artifact child's idle animation at 0.4 speed with a bonus sound, fully
 * opaque, then destroys itself when it ends.
 */
using UnityEngine;

public class O_Butterfly_Artifact : MonoBehaviour {
	GameObject body;

	void Update () {
		if(!body.animation.isPlaying){
			Destroy(this.gameObject);
		}
	}
	
	void Start () {
		O_Audio.soundSource.PlayOneShot(O_Audio.BonusSc);
		body=this.gameObject.transform.Find("Butterfly_Artifact").gameObject;
		body.animation["idle"].speed=0.4f;
		body.animation.Play();
		body.renderer.material.color=new Color(1f,1f,1f,1f);
	}
}

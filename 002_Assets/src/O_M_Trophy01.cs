/*
 * Plays a trophy animation on the child whose name is "M_Trophy0" followed by tip, so tip 3 gives
 * "M_Trophy03". When that child's "plane" sinks below -3.44 in local height, it gives 5000 points
 * once. When the animation stops, it tells the level-complete menu for tips 1, 3, 7, 8 and 9, then
 * destroys itself.
 */
using UnityEngine;

public class O_M_Trophy01 : MonoBehaviour {

	GameObject body;
	GameObject artifact;
	public int tip=1;
	bool score;


	public O_M_Trophy01 () {} // constructor




	void Update () {
		// The score flag keeps the 5000-point award and the sparks to one time, even though the
		// plane stays below the threshold on later frames.
		if(artifact.transform.localPosition.y < -3.44f && !score){
			score=true;
			O_Audio.soundSource.PlayOneShot(O_Audio.FX_Coin);
			Create.Sparks(artifact, 100);
			O_Gameplay.playerScoreTemp+=5000;
			O_Gameplay.playerScore+=5000;
			Player.GameplayToPlayer();
			switch(tip)
			{
			case 1:
			case 3:
			case 7:
			case 8:
				break;
			}
		}

		if(!body.animation.isPlaying){
			switch(tip)
			{
			case 1:
			case 3:
			case 7:
			case 8:
			case 9:
				O_Menu.M_LevelComplete.SendMessage("ApplyTrophy");
				break;
			}
			Destroy(gameObject);
		}}
	void Start () {
		O_Audio.soundSource.PlayOneShot(O_Audio.BonusSc);
		body=gameObject.transform.Find("M_Trophy0"+tip).gameObject;
		body.animation["idle"].speed=0.3f;
		body.animation.Play();
		artifact=gameObject.transform.Find("M_Trophy0"+tip+"/plane").gameObject;
	}
}

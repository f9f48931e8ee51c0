/*
 * Plays a bonus animation on the child picked by tip (1 for Bonus200, 2 for Bonus1000) and, after
 * 0.4 seconds, watches its eight flyOb children. Each child that crosses into the zone right of x
 * 0.56 and below y -0.18 is passed once to Create.FlyOb3 with 1000+tip and hidden. The object is
 * destroyed when the animation stops.
 */
using UnityEngine;

public class O_Bonus1000 : MonoBehaviour {
	string menuChildName;
	public GameObject body;
	public int tip;

	float x;
	float y;
	float timeCr;

	Transform goTransform;

	public GameObject[] flyOb = new GameObject[8];
	public Transform[] flyObTr = new Transform[8];
	public int[] flyObC = new int[8];

	
	// Update is called once per frame
	void Update () {
		if((Time.time-timeCr)>0.4f){
			for(int i=0;i<=7;i++){
				// flyObC is 1 for children already sent, so no child is sent twice even if it
				// stays inside the zone.
				if(flyObC[i]!=1){
					x=flyObTr[i].localPosition.x;
					y=flyObTr[i].localPosition.y;
					if(x>0.56f && y<-0.18f ){
						flyObC[i]=1;
						Create.FlyOb3(flyOb[i],flyOb[i],O_M_Console.scorePivot,1000+tip);
						flyOb[i].renderer.enabled=false;
					}
				}
			}
		}
		
		// Destruction also removes any flyOb children still animating, so this check decides how
		// long the effect lasts.
		if(!body.animation.isPlaying){
			Destroy(this.gameObject);
		}
	}
	
	void Start () {
		
		O_Audio.soundSource.PlayOneShot(O_Audio.FX_Coff);
		
		timeCr=Time.time;
		goTransform=this.gameObject.transform;
		switch(tip){
			case 1:
			menuChildName="Bonus200/";
				body=goTransform.Find("Bonus200").gameObject;
			break;
			case 2:
				menuChildName="Bonus1000/";
				body=goTransform.Find("Bonus1000").gameObject;
			break;
		}
		
		body.animation["idle"].speed=0.6f;
		body.animation.Play();

		for(int i=0;i<=7;i++){
			flyObC[i]=0;
			flyOb[i]=goTransform.Find(menuChildName+"flyOb"+i).gameObject;
			flyObTr[i]=flyOb[i].transform;
		}
	}
}

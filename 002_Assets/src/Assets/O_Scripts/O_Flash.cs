/*
 * Grows the object from zero to scaleMax (0.7, or 0.2 for tip 1) and spins it slowly for 2.3
 * seconds. It then keeps spinning while shrinking to 0.001 and is destroyed.
 */
using UnityEngine;

public class O_Flash : MonoBehaviour {
	float scale;
	float scaleMax;
	float timeCr;
	int levelBeh;
	Transform goTransform;
	public int tip;

	void Update () {
		
		switch(levelBeh){
			case 0:
				scale=Utilites.CurveValue3(scale,scaleMax,1.8f);
				goTransform.localScale=new Vector3(scale,scale,scale);
				// Exact equality is needed to move on, so this phase lasts until CurveValue3
				// returns exactly scaleMax.
				if(scale==scaleMax){
					levelBeh=1;
					timeCr=Time.time;
				}
			break;
			case 1:
				goTransform.Rotate(0,0,12*Time.deltaTime);
				if((Time.time-timeCr)>2.3f){
					levelBeh=2;
				}
			break;
			case 2:
				goTransform.Rotate(0,0,12*Time.deltaTime);
				scale=Utilites.CurveValue3(scale,0.001f,2.2f);
				goTransform.localScale=new Vector3(scale,scale,scale);
				if(scale==0.001f){
					levelBeh=100;
				}
			break;
			case 100:
				Destroy(this.gameObject);
			break;
		}
		
	}

	void Start () {
		scale=0;
		scaleMax=0.7f;
		switch(tip){
			case 1:
				scaleMax=0.2f;
			break;
		}
		goTransform=this.gameObject.transform;
	}
}

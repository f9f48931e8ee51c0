/*
 * Floats a score particle up from where it was placed, with a small random sideways drift. It
 * grows toward full size for 0.8 seconds, then shrinks, and is destroyed after one second.
 */
using UnityEngine;

public class O_ParticleFlyScore : MonoBehaviour {
	float dt;
	float timeCr;
	float timeBeh;
	float timeLife;
	float alpha;
    float scale;
    float scaleD;

    float speedScale;

	float x;
	float y;
	float z;

	float xSpeed;
	float ySpeed;
    int levelBeh;
	Transform goTransform;
	// Update is called once per frame
	void Update () {
		dt=Time.deltaTime;

		timeLife=Time.time-timeCr;
		
		x=x+xSpeed*dt;
		// The subtracted term grows with age, so the upward speed of 1.2 to 1.8 slows down; at 0.5
		// seconds it takes away 1.5 units per second.
		y=y+ySpeed*dt-timeLife*3*dt;
		
		goTransform.localPosition=new Vector3(x,y,z);
        // Only the target scale changes between phases; both use the same CurveValue3 step at
        // speed 4.
        switch (levelBeh){
            case 0:
                scaleD=1;
                speedScale=4;
                if(timeLife>0.8f){
                    levelBeh=1;
                }
                break;
            case 1:
                scaleD=0.01f;
                speedScale=4;

                break;
        }
        scale=Utilites.CurveValue3(scale,scaleD,speedScale);
        goTransform.localScale=new Vector3(scale,scale,scale);
		if(timeLife>1){
			Destroy (this.gameObject);
		}
	}

	void Start () {
		timeCr=Time.time;
		goTransform=this.gameObject.transform;
        scale=0.01f;
        scaleD = scale;
        goTransform.localScale = new Vector3(scale, scale, scale);


		xSpeed=Random.Range(-0.1f,0.1f);
		ySpeed=Random.Range(1.2f,1.8f);
		x=goTransform.localPosition.x;
		y=goTransform.localPosition.y;
		z=goTransform.localPosition.z;

	}
}

/*
 * Throws a splinter upward from where it was placed, with random sideways speed and spin. It is
 * pulled down harder as it ages and destroyed after one second. The public scale is applied once
 * at start.
 */
using UnityEngine;

public class O_PieceSplinter : MonoBehaviour {

	public int tip; //Tip M_Console movebox
	float pitch;
    float yaw;
	float roll;

	float speed;

	float x;
	float y;

	float dt;
	float timeLife;
	float timeCr;

	float xSpeed;
	float ySpeed;

	public float scale;
	public float z;

	Transform goTransform;
	
	
	// Update is called once per frame
	void Update () {
		dt=Time.deltaTime*1.2f;
		goTransform.Rotate(0,0,yaw*dt*30);

		timeLife=Time.time-timeCr;
		
		x=x+xSpeed*dt;
		// At 0.15 seconds timeLife*20 reaches 3, which cancels the starting rise of 2.8 to 3.2, so
		// the splinter then falls.
		y=y+ySpeed*dt-timeLife*20*dt;
		
		goTransform.localPosition=new Vector3(x,y,z);
       
		if(timeLife>1 ){
			Destroy(this.gameObject);
		}
	
	}

	void Start () {
		this.gameObject.SetActiveRecursively(false);
		this.gameObject.SetActiveRecursively(true);
		
		goTransform=this.gameObject.transform;
        timeCr=Time.time;

		xSpeed=Random.Range(-1.2f,1.2f);
		yaw=Random.Range(-8,8);
		ySpeed=Random.Range(2.8f,3.2f);

		goTransform.localScale=new Vector3(scale,scale,scale);

		x=goTransform.localPosition.x;
		y=goTransform.localPosition.y;

	}
}

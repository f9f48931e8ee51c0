/*
 * Moves a sky particle along local y at a random negative speed while it tumbles on three random
 * axes. It is destroyed once y drops below -3.8 or whenever ApplyDamage is received.
 */
using UnityEngine;

public class O_ParticleSky : MonoBehaviour {

	public int tip;
	public int tip2;
	public float pitch;
    public float yaw;
	public float roll;

	public float speed;

	public float x;
	public float y;
	public float z;

	public float xSpeed;
	public float ySpeed;

	public float xD;
	public float yD;

	public float dt;
	public float timeFire;
	public float timeCr;

	public float timeLife;
	public float scale;

	public float alpha;
	public float delta1;
	public float delta2;

	public float xTarget;
	public float yTarget;
	public float zTarget;

	public GameObject target;
	public GameObject child;
	public GameObject particle;

	Transform goTransform;
    public float xStart;
    public float yStart;
    public float zStart;
	
	void Update () {
        // Scaling by 70 makes rates count per 1/70 second; at 60 fps dt is about 1.17.
        dt=Time.deltaTime*70;
		goTransform.Rotate(pitch*dt,yaw*dt,roll*dt);

		y=y+(speed/50)*dt;

		goTransform.localPosition=new Vector3(x,y,z);
		
		
        if (y < -3.8f){
            Destroy(this.gameObject);
        }
	}
	
	void Start()
	{
        goTransform=this.gameObject.transform;
        // Integer Random.Range excludes its upper bound, so each rate is -2, -1, 0 or 1.
        pitch=Random.Range(-2,2);
		yaw=Random.Range(-2,2);
		roll=Random.Range(-2,2);
        speed=Random.Range(-0.6f,-0.2f);

        // The scale reuses the negative speed, so every axis is negative and the size, 0.2 to 0.6,
        // matches how fast it falls.
        goTransform.localScale=new Vector3(speed,speed,speed);

        x=goTransform.localPosition.x;
        y=goTransform.localPosition.y;
        z=goTransform.localPosition.z;
        
		
	}

    /// <summary>
    /// Any damage amount destroys the particle at once.
    /// </summary>
    private void ApplyDamage(float damage){
    	Destroy(this.gameObject);
    }
}

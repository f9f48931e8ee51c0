/*
 * Runs short effects chosen by tip. Tip 3 shrinks the object away, tip 6 flickers random texture
 * frames for 0.3 seconds, and tip 7 flies toward target and, on arrival, grants the tip2 reward
 * through shared static game state. Start runs the matching setup once, and Update runs the
 * matching step.
 */
using UnityEngine;

public class O_Particles : MonoBehaviour {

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

    public float xStart;
    public float yStart;
    public float zStart;
	
	void Update () {
		// Tips 1, 2, 4 and 5 have empty cases, so such an object only goes away through
		// ApplyDamage or outside destruction.
		switch(tip){
			case 1:
			break;
			case 2:
			break;
			case 3:
			O_Particle3();
			break;
			case 4:
			break;
			case 5:
			break;
			case 6:

			O_Particle6();
			break;
            case 7:

			O_Particle7();
			break;
		}
	}
	
	void Start()
	{
		switch(tip){
			case 1:
			break;
			case 2:
			break;
			case 3:
				Start3();
			break;
			case 4:
			break;
			case 5:
			break;
			case 6:
				Start6();
			break;
            case 7:
			Start7();

			break;
		}
		
	}


	void O_Particle7(){
		dt=Time.deltaTime*50;

		// Facing target before Translate sends the local z move of 0.08 per scaled step toward it,
		// with a slight -0.02 drop in local y.
		transform.LookAt(target.transform);
		transform.Translate(0,-0.02f*dt,0.08f*dt);
		float distance=Vector3.Distance(transform.position,target.transform.position);

			switch(tip2){
				case 1001:case 1002:
				    // Score pieces 1001 and 1002 keep a fixed local rotation. Other pickups reset
				    // the child to world-aligned at the parent's origin and push it 2*dt along
				    // that z.
				    child.transform.localEulerAngles=new Vector3( 0,90,90 );	
				break;
				default:
					child.transform.eulerAngles=new Vector3( 0,0,0 );
					child.transform.localPosition=new Vector3( 0,0,0 );
					child.transform.Translate(0,0,2*dt );
				break;
			}
		
		
		// Arrival within 0.2 units applies the tip2 effect once, because the object is destroyed
		// in the same step; unknown tip2 values still spark and vanish.
		if(distance<0.2f){
			//----------------------
			switch(tip2){
				case 101://Piece for Coin
					O_Audio.soundSource.PlayOneShot(O_Audio.Dev05_EN);
					O_Gameplay.amountCouns++;
					O_M_LevelResult.coinsFound++;
				break;
				case 108://time
					O_Audio.soundSource.PlayOneShot(O_Audio.TimeFreeze);
					O_Gameplay.timeFreeze=true;
					O_Gameplay.timeFreezeTime=Time.time;
				break;
				case 109:
					O_Audio.soundSource.PlayOneShot(O_Audio.Dev05_P);
					O_Gameplay.amountClover++;
				break;
				case 110:
					O_Audio.soundSource.PlayOneShot(O_Audio.FX_CTLC);
					O_Gameplay.amountTorch++;
				break;
				case 111:
					O_Audio.soundSource.PlayOneShot(O_Audio.Dev02_EN);
					O_Gameplay.amountDagger++;
				break;
				case 112:
					O_Audio.soundSource.PlayOneShot(O_Audio.Dev04_P);
					O_Gameplay.amountMagicStick++;
				break;
				case 701:
					O_Audio.soundSource.PlayOneShot(O_Audio.Dev05_P);
					// Artifact rewards 701 to 704 set the count to 10 instead of adding, and clear
					// artifactHave.
					O_Gameplay.amountClover=10;
					O_Level.artifactHave=false;
				break;
				case 702:
					O_Audio.soundSource.PlayOneShot(O_Audio.Dev02_EN);
					O_Gameplay.amountDagger=10;
					O_Level.artifactHave=false;
				break;
				case 703:
					O_Audio.soundSource.PlayOneShot(O_Audio.FX_CTLC);
					O_Gameplay.amountTorch=10;
					O_Level.artifactHave=false;
				break;
				case 704:
					O_Audio.soundSource.PlayOneShot(O_Audio.Dev04_P);
					O_Gameplay.amountMagicStick=10;
					O_Level.artifactHave=false;
				break;
				case 705:
					// Codes 705 to 710 share one effect, each adding one to enabledMirror.
					case 706:
					case 707:
					case 708:
					case 709:
					case 710:
					O_Level.enabledMirror++;
					O_Audio.soundSource.PlayOneShot(O_Audio.FX_Coff);
					break;
				case 1001:
					O_Gameplay.playerScoreTemp+=25;
					O_Audio.SoundFlyObjectScore();
					break;
				case 1002:
					O_Gameplay.playerScoreTemp+=125;
					O_Audio.SoundFlyObjectScore();
					break;
				case 5000:
					O_Audio.soundSource.PlayOneShot(O_Audio.FX_Coff);
					break;
			}
			Create.Sparks(this.gameObject,100);
			Destroy(this.gameObject);
		}
	}

	void Start7(){
		
		timeCr=Time.time;
		// The object must have a child named child, because O_Particle7 writes to it every frame.
		child=this.gameObject.transform.Find("child").gameObject;
		O_Audio.SoundBonusSc();
		xStart=transform.localPosition.x;
		yStart=transform.localPosition.y;
		zStart=transform.localPosition.z;
		
		
	}

	void O_Particle6(){
		timeLife=Time.time-timeCr;
		
		// The integer Random.Range excludes 4, so each frame shows texture frame 1, 2 or 3.
		int step=Random.Range(1,4);
		Utilites.SetTextureCadr(this.gameObject,step);
		if(timeLife>0.3f){
			Destroy(this.gameObject);
		}
		
	}

	void Start6(){
		
		timeCr=Time.time;
		scale=1;
		transform.localScale=new Vector3(scale,scale*1.4f,scale);
		
	}
	
	void O_Particle3(){
        scale=Utilites.CurveValue3(scale,0,3.2f);
        transform.localScale=new Vector3(scale,scale,scale);
        // Destruction waits until CurveValue3 returns exactly 0.
        if(scale==0){
            Destroy(this.gameObject);
        }

	}
	
	void Start3()
	{

		scale=1;
        transform.localScale=new Vector3(scale,scale,scale);
		
	}

    /// <summary>
    /// Any damage removes the effect immediately, whatever its tip.
    /// </summary>
    private void ApplyDamage(float damage){
    	Destroy(this.gameObject);
    }
}

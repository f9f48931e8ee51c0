/*
 * Reads the first touch each frame. On Began it raycasts from the camera up to 200 units and sets
 * isGetObg on a hit; Ended clears it. While isGetObg is set, Moved or Stationary touches are
 * converted to world space and logged. All touch handling is skipped while the static touchObjTip
 * is -1. MoveTouch and MagicAction write O_Cursor's shared picked and clicked objects.
 */
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;

public class TapControl : MonoBehaviour {
    string mystate;
    string hitpoint;
    string screenheight;
    string worldheight;
    string deltapos;
    public Ray ray;
    public Ray ray2;
    public RaycastHit hit;

    TouchPhase touchPhase;
    Touch touch;

    string state = "< empty >";
    public float speed = 1.0F;
    bool isGetObg;
    Vector3 pos;
    
	public static GameObject touchObj;
	public static int touchObjTip = -1; 


    void Start() {
        screenheight = Screen.height.ToString();
        worldheight = camera.rect.yMax.ToString();
    }


    void MoveTouch(Touch t) {
		// Cleared first so that a raycast miss leaves no stale pick from an earlier touch.
		O_Cursor.globalPicketObject = null;
        ray = camera.ScreenPointToRay(t.position);
		Debug.Log ("MOVETOUCH ============== " + t.position);
        RaycastHit moveHit;
        // Range is 1000 here, against 200 for the Began raycast in Update.
        if (Physics.Raycast(ray, out moveHit, 1000.0f))  {
				Debug.Log("HIT ============== " + moveHit.collider.gameObject.name);
				O_Cursor.globalPicketObject = moveHit.collider.gameObject;
        }
    }
	
	void MagicAction () {

		Debug.Log ("MAGIC ACTION!!!");

		//--------Target clicked
		O_Cursor.wasClick = true;
		O_Cursor.wasClickTime = Time.time;
		// Copies whatever MoveTouch last picked, which is null if its raycast missed.
		O_Cursor.globalClickedObject = O_Cursor.globalPicketObject;
		}


    void Update() {

		if(Input.GetMouseButtonDown(0)){
			Vector3 p = camera.ScreenToWorldPoint(Input.mousePosition);
			Debug.Log(" " + Input.mousePosition + " / " + p + " / " + gameObject.transform.position);
		}

        if (Input.touchCount > 0) {
			// Returning here also skips the drag block below, so nothing runs for the frame.
			if(touchObjTip == -1) { isGetObg = false; return; }
            touch = Input.GetTouch(0);
            state = touch.phase.ToString();
            deltapos = touch.deltaPosition.x.ToString();                    
            if (touch.phase == TouchPhase.Began) {
				Debug.Log ("TOUCHPHASE BEGAN !!!");
                ray = camera.ScreenPointToRay(touch.position);
                if (Physics.Raycast(ray, out hit, 200.0f)) {

					Debug.Log ("RAYCAST HIT !!! isGetObg = true");
                    isGetObg = true;
                    hitpoint = hit.point.ToString();
                }
                mystate = state;
            } else if (touch.phase == TouchPhase.Ended) {
                isGetObg = false;
            } else {
                mystate = string.Empty;
            }
        }

        // With no touches this frame, touch keeps last frame's value, and isGetObg stays true
        // until an Ended phase has been seen.
        if (isGetObg) {
			Debug.Log("if(isGetObg)");
            if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary) {

                pos = camera.ScreenToWorldPoint(touch.position);
				//--------------Drag Drop+Click--------------
						Debug.Log ("MD MUST BE MOVED!!!!! from x=" + touchObj.transform.position.x + " to x=" + pos.x);
				Vector2 delta = touch.deltaPosition;
            }
        }
    }


    void OnGUI() {
    }

}

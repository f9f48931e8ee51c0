using UnityEngine;

public class O_MenuObClones : MonoBehaviour {
	
	public float timeCreated = 0f;
	public float timeLife = 0f;
	public float dirX = 0f;
	public float dirY = 0f;
	
	public float x = 0f;
	public float y = 0f;
	public float x2 = 0f;
	public float y2 = 0f;
	
	public float destX = 0f;
	public float destY = 0f;
	
	public float alpha = 0f;
	public float speed = 0f;
	public bool key = false;
	
	Transform gameObjectTransform;
	
	void Update () {
		timeLife = Time.time - timeCreated;
		Moved01();
	}
	
	void Alfed01 () {
		speed = 0.6f;
		gameObject.transform.localPosition = new Vector3 (0f,0f,0f);
		alpha = timeLife / speed;
		if(key){
			transform.localScale = new Vector3 (alpha,alpha,alpha);
			Utilites.EntityAlpha(gameObject, alpha);
		}else{
			Utilites.EntityAlpha(gameObject, 1f - alpha);
			transform.localScale = new Vector3 (1f - alpha,1f - alpha,1f - alpha);
		}
		if(timeLife > speed) {
			Destroy(gameObject,0);
		}
	}
	
	void Moved01 () {
		float absX = Mathf.Abs(gameObjectTransform.localPosition.x);
		float absY = Mathf.Abs(gameObjectTransform.localPosition.y);
		
		if(key == true){
			// Within 0.008 of the origin counts as arrived, and from then on O_Menu takes this
			// clone as the current menu.
			if(absX < 0.008f && absY < 0.008f){
				O_Menu.menuClone = gameObject;
				O_Menu.findMenuObClonesVar = false;
			}
		}else{
			// The outgoing clone is removed 0.9 s after it was created, whether or not it has
			// reached its destination.
			if(timeLife > 0.9f) {
				Destroy(gameObject);
				O_Menu.findMenuObClones2Var = false;
			}
		}
		x = Utilites.CurveValue3 (x,destX,18f);
		y = Utilites.CurveValue3 (y,destY,18f);
		x2 = x;
		y2 = y;
		gameObjectTransform.localPosition = new Vector3 (x2,y2,0f);
	}
	
	void WhatDirection (string direction) {
		switch(direction) {
			// Horizontal moves travel 12 units and vertical moves 10. An unknown direction leaves
			// the destination unchanged.
			case "Left":	destX = 12f;destY = 0f;break;
			case "Right":	destX = -12f;destY = 0f;break;
			case "Up":	destX = 0f;destY = 10f;break;
			case "Down":	destX = 0f;destY = -10f;break;
		}
	}
	
	void Clear(GameObject obj) {
		foreach(Transform t in obj.transform) {
			GameObject child = t.gameObject;
			if((child.active == false)) {
				Destroy(child);
			}
		}
	}
	
	/// <summary>
	/// A clone that starts away from the origin is the incoming one (key true) and slides to the
	/// origin. One that starts at the origin leaves toward the destination set by WhatDirection.
	/// </summary>
	void Start () {
		timeCreated = Time.time;
		gameObjectTransform = gameObject.transform;
		x = gameObjectTransform.localPosition.x;
		y = gameObjectTransform.localPosition.y;
		x2 = x;
		y2 = y;
		if(x == 0f && y == 0f){
		}else{
			key = true;
			destX = 0f;destY = 0f;
		}
	}
}

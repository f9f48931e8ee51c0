using UnityEngine;

public class FX_MenuDiam : MonoBehaviour {

	public int tip;
	Transform goTr;

	// Update is called once per frame
	void Update () {
		goTr.Rotate(0,0,tip*20*Time.deltaTime);
	}

	void Start () {
		goTr = this.gameObject.transform;
	}
}

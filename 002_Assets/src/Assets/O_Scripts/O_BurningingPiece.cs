/*
 * Plays a flame burst. Scale grows from 0.6 toward 1.5, switches at 1.4, then shrinks toward 0.4,
 * and y is raised by scale/3.6 (1.44 adds 0.4). Texture frames 1..16 of mat.fire1 cycle every 0.06
 * s, and the object is destroyed 1.8 s after Start.
 */
using UnityEngine;

public class O_BurningingPiece : MonoBehaviour {

    private float timeCr;
    private float timeCadr;
    private float x;
    private float y;
    private float z;
    private int   cadr;
    private int levelBehaviour;

    private Transform goTransform;
    private float scale = 0.6f;  //scaleTo 0.4

    private void Update() {

     switch(levelBehaviour) {
      case 0: //inc scale
       scale = Utilites.CurveValue3(scale, 1.5f, 1);
       if(scale >= 1.4f) {levelBehaviour = 1;}
      break;
      case 1:
       scale = Utilites.CurveValue3(scale, 0.4f, 1);
       if(scale == 0.4f) {levelBehaviour = 100;}
      break;
     }

     goTransform.localScale = new Vector3(scale, scale, scale );

     goTransform.localPosition = new Vector3(x, y + scale/3.6f, z);

     //Yelling and twinkle
     if(Time.time - timeCadr > 0.06f) {
      timeCadr = Time.time;
      cadr++; if(cadr > 16) {cadr = 1;}
      Utilites.SetTextureCadr(gameObject, cadr);
      renderer.material = mat.fire1;
     }

     //Destroy over... time
     if(Time.time - timeCr > 1.8f) {Destroy(gameObject);}
    }

    private void Start() {
     scale = 0.6f;

     goTransform = gameObject.transform;

     timeCr = Time.time;
     cadr = Random.Range(1, 16);

     // The base position is captured once, so each frame's lift is applied to it rather than
     // accumulating.
     x  = transform.localPosition.x;
     y  = transform.localPosition.y;
     z  = transform.localPosition.z;
    }

}

/*
 * Moves a magic-device cursor icon to the mouse each frame at depth 12. Pixels map to units with a
 * half height of 3.84 scaled by the aspect ratio, minus twice the level position. A tap
 * (ApplyDamage) destroys it.
 */
using UnityEngine;

public class O_CursorMagicDevices : MonoBehaviour {

    public int tip;
      public float offsetX;
     public float offsetY;

    private Transform goTransform;

    private void Update() {
     Vector3        v3;
     float         sw; //screen width
     float            sh; //screen height
     float            cw; //current w
     float            ch; //current h

    sw  = Screen.width;
    sh  = Screen.height;

     v3.x = -Input.mousePosition.x;
     v3.y = Input.mousePosition.y;

     float sc = 3.84f; //half 4:3

     float ar = sw/sh*sc;
     Debug.Log("tip = " + tip);

     // Mouse x is negated first. At the centre of a 1024x768 screen, ar is 5.12, so cw = 10.24 -
     // 10.24 = 0 and ch = 0.
     cw = 2 * ar + (v3.x-sw/2)/(sw/2)*ar;
     ch = (v3.y-sh/2)/(sh/2)*sc; 

     float sx = O_Level.level.transform.position.x;
     float sy = O_Level.level.transform.position.y;

     float ax = 2;
     float ay = tip == 5 ? 0.5f : 2f;
     goTransform.localPosition = new Vector3((cw*2)-sx*2 + ax, (ch*2)-sy*2 + ay, 12);


     if(O_Menu.ourPlatform == O_Menu.PLATFORM.FBIOS) { 
      renderer.enabled = true;
     } else {
      renderer.enabled = true; 
     }
    }

    private void ApplyDamage() {//tap
     Destroy(gameObject);
    }

    private void Start() {
     goTransform = gameObject.transform;
    }

}

/*
 * Holds a 2x2 artifact on the grid. Each frame while levelBehaviour is 0, it checks the four
 * O_Level.fieldDim3 cells from (ix,iy) to (ix+1,iy+1). When all four are 0, it clears the same
 * cells in fieldDim2, sends a copy flying toward a console target chosen by tip, and destroys
 * itself. Otherwise it tracks O_M_Console.globalAlpha and sets O_Level.artifactHave every frame.
 */
using UnityEngine;

public class O_Artifact : MonoBehaviour {

    public int  tip;
    public int  ix;
    public int  iy;
    public int  levelBehaviour;

    private void Update() { switch(levelBehaviour) {case 0:

     if( O_Level.fieldDim3[ix  ,iy  ] == 0 && 
      O_Level.fieldDim3[ix  ,iy+1] == 0 &&
      O_Level.fieldDim3[ix+1,iy  ] == 0 &&
      O_Level.fieldDim3[ix+1,iy+1] == 0) {O_Level.fieldDim2[ix  ,iy  ] = 0;
                     O_Level.fieldDim2[ix  ,iy+1] = 0;
                     O_Level.fieldDim2[ix+1,iy  ] = 0;
                     O_Level.fieldDim2[ix+1,iy+1] = 0;
                     C_Fly();
                     Destroy(gameObject);} else {   
          renderer.material.color = new Color(1, 1, 1,  O_M_Console.globalAlpha);
                     O_Level.artifactHave = true;
                    }

    break;}}

    private void C_Fly() {
     GameObject target = null;

     GameObject flyingCopy = (GameObject) Instantiate(gameObject);
     // The copy loses its O_Artifact script, so it does not rerun this release check.
     Destroy(flyingCopy.GetComponent("O_Artifact"));

     // artifactHave stays false only for tips 705 to 711, because tips 701 to 704 set it back to
     // true.
     O_Level.artifactHave = false;

     switch(tip) {
      case 701: target = O_M_Console.bMagic1;
          O_Level.artifactHave = true; break;
      case 702: target = O_M_Console.bMagic2;
          O_Level.artifactHave = true; break;
      case 703: target = O_M_Console.bMagic3;
          O_Level.artifactHave = true; break;
      case 704: target = O_M_Console.bMagic4;
          O_Level.artifactHave = true; break;
      case 705: case 706: case 707: case 708: case 709: case 710:
          target = O_M_Console.mirror; break;
      case 711: target = O_M_Console.mirror; break;
     }

     // Tip 711 takes the butterfly path and never uses the copy. Either way, the copy is destroyed
     // right after the call.
     switch(tip) {case 711: Create.Butterfly_Artifact(gameObject); break;
      default: Create.FlyOb2(gameObject, flyingCopy, target, tip); break;}

     Destroy(flyingCopy);
    }

    private void Start() {
     levelBehaviour = 0;
    }

}

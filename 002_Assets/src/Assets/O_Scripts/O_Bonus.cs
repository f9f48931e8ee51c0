/*
 * Runs one bonus piece through the levelBehaviour state machine. In state 0 it scales in and falls
 * through O_Level.fieldDim2 one cell per settle, straight down first and then diagonally. It
 * glides its transform to that cell and plays texture frames. ApplyDamage starts activation (91,
 * 99, 98, 100): C_Effect fires the tip's effect, and state 100 clears the cell, stamps
 * O_Level.pieceBlastActivated and destroys the object. Tips 103 to 105 enter state 81 instead and
 * move as projectiles. Area effects walk the children of O_Level.levelTransform and send
 * "ApplyDamage" codes chosen by object name. The static Effect_ methods serve cursor magic
 * devices.
 */
using UnityEngine;

public class O_Bonus : MonoBehaviour {

    public int  tip;
    public int  ix;
    public int  iy;
    public int  permitMoving;
    public int  endOfMoving;
    public int  endOfMoving2;
    public int  applyDamageNtip;

    public float x;
    public float xD;
    public float y;
    public float yD;
    public float yDown;
    public float yDownD;
    public float z;
    public float timeCr;
    public float scale;
    public float scaleD;
    public float scaleReal;
    public float scaleNeed;
    public float scaleOLD;
    public float scaleDSpeed;
    public float visota;
    public float queue;
    public float startBlastAnalizTime;

    public float xSin;
    public float ySin;
    public float xSinFaza;
    public float ySinFaza;
    public float xSinS;
    public float ySinS;

    public int  levelBehaviour;

    private GameObject child;
    private GameObject body;
    private GameObject chain;
    private GameObject sparkle;

    private Transform  goTransform;

    private float      cadrTime;
    private float      yawOffset;
    private float      petardDirection;

    private int  cadr;
    private int  cadrDirection;
    private int  cadrOffset;

    private void Update() {switch(levelBehaviour) {
     case 0:
      scaleD  = scaleNeed;
      scaleDSpeed = 3f;
      scale   = Utilites.CurveValue3(scale, scaleD, scaleDSpeed);

      // scaleReal folds in O_M_Console.globalAlpha, and scaleOLD caches the last applied value, so
      // localScale is written only when it changes.
      scaleReal = scale*O_M_Console.globalAlpha;
      if(scaleOLD != scaleReal) {
       scaleOLD = scaleReal;
       goTransform.localScale = new Vector3(scaleReal, scaleReal, scaleReal);
      }

      // FoundCell runs first, so a cell step changes ix and iy before MoveDown recomputes the
      // glide target. MoveDown then clears permitMoving until the bonus settles, which limits
      // falling to one cell per settle.
      FoundCell();
      MoveDown();
      FX();
     break;
     // State 81 is the projectile state: petards and the weight move themselves, tip 150 runs the
     // dagger trail, and the other listed tips idle.
     case 81: switch(tip) {
        case 101: break;
        case 108: break;
        case 106: break;
        case 103: MovePetardLeft (); break;
        case 104: MovePetardRight(); break;
        case 105: MoveWeight(); break;
        case 109: break;
        case 110: break;
        case 111: break;
        case 112: break;

        case 150: MoveDaggerTrail(); break;
     } break;
     case 91:
      // Waits 0.1 s past timeCr. For a bomb (tip 102) hit with code 1001, timeCr lies 0.3 s ahead,
      // so damage at t=5.0 moves on only after t=5.4.
      if(Time.time - timeCr > 0.1) {
       levelBehaviour = 99;
      }
     break;
     case 98:
      // Scale is zeroed at once here, and the object is removed on the next frame in state 100.
      scaleD  = 0f;
      scaleDSpeed = 6f;
      scale   = 0f;

      levelBehaviour = 100;
     break;
     case 99:
      // 98 is set before C_Effect, so tips that set 81 inside C_Effect (103, 104, 105) override it
      // and never reach state 100.
      levelBehaviour    = 98;
      C_Effect(gameObject);
     break;
     case 100:
      O_Level.fieldDim2[ix, iy] = 0; //drop to source cell
      // Stamping pieceBlastActivated holds every bonus's FoundCell for 0.2 s.
      O_Level.pieceBlastActivated = Time.time;
      Destroy(gameObject);            //kill myself
     break;
    }}

    private void FoundCell() {
     bool freeBelow    = O_Piece.WhatCell(ix,   iy+1);
     bool freeBelowRight = O_Piece.WhatCell(ix+1, iy+1);
     bool freeBelowLeft = O_Piece.WhatCell(ix-1, iy+1);

     // Movement needs editor mode off and permitMoving set by MoveDown once settled. It also needs
     // 0.2 s since the last piece blast and 0.5 s since any bonus activation.
     if(
   O_Gameplay.itsEditor == 0        &&
   permitMoving == 1                && 
     Time.time - O_Level.pieceBlastActivated > 0.2 &&
   Time.time - O_Level.bonusActivatedTime > 0.5
     ) {
      // A straight fall always wins and arms endOfMoving2, which allows one diagonal attempt on
      // the next blocked step.
      if(freeBelow == true) {
       endOfMoving2 = 1;
       O_Level.fieldDim2[ix,iy] = 0;                 //drop to source cell
       iy = iy + 1;                                      //move.;
       O_Level.fieldDim2[ix, iy] = tip;                     //set to new
     } else {
       // endOfMoving2 is cleared before the diagonal tries, so if neither diagonal is free the
       // bonus stays and tries no diagonal until it falls straight again. Right beats left: from
       // (3,5) with both free it moves to (4,6).
       if(endOfMoving2 == 1) {
        endOfMoving2 = 0;
        if(freeBelowRight == true) {
         O_Level.fieldDim2[ix,iy] = 0;                 //drop to source cell
         iy = iy + 1; ix = ix + 1;                           //move.;
         O_Level.fieldDim2[ix, iy] = tip;                     //set to new
         endOfMoving2 = 1;
        } else {
         if(freeBelowLeft == true) {
          O_Level.fieldDim2[ix,iy] = 0;                 //drop to source cell
          iy = iy + 1; ix = ix - 1;                           //move.;
          O_Level.fieldDim2[ix, iy] = tip;                     //set to new
          endOfMoving2 = 1;
         }
        }
       }
      } 
     }
    }

    /// <summary>
    /// Returns true only when the fieldDim2 cell is 0 and the fieldDim value is 1 or lies between
    /// 501 and 598. For example, 550 gives true and 599 gives false.
    /// </summary>
    public static bool WhatCell(int iix, int iiy) {
     bool r = false;//ret false == no platform

     int   f = O_Level.fieldDim[iix,iiy];    //source

     if(O_Level.fieldDim2[iix,iiy] == 0) {
      if(f == 1)
        {r = true;}   //ret true == have platform
      else
       if(f > 500 && f < 599)
        {r = true;}   //ret true == have platform
     }

     return r;
    }

    private void FX() {switch(tip) {
     case 101: case 102: case 103: case 104: 
     case 105: case 106: case 107: case 108:
      // Tips 101 to 108 loop cadr through 0..31 and show frame cadr+1+cadrOffset every 0.04 s. For
      // tip 102 (offset 64), cadr 31 shows frame 96, then wraps to frame 65.
      if(Time.time - cadrTime > 0.04f) {
       cadrTime = Time.time;
       cadr++;
       if(cadr > 31) {cadr = 0;}
       Utilites.SetTextureCadr(gameObject, cadr + 1 + cadrOffset, true);
      } break;


     // Tips 109 to 112 ping-pong cadr between 0 and 7. The random start of 1..6 from Start keeps
     // it inside that range, so the turn points at 7 and 0 are hit.
     case 109: case 110: case 111: case 112: 
      if(Time.time - cadrTime > 0.04f) {
       cadrTime = Time.time;
       cadr = cadr + cadrDirection;
       switch(cadrDirection) {
        case 1: if(cadr == 7) {cadrDirection = -1;} break;
        case -1: if(cadr == 0) {cadrDirection = 1;} break;
       }
       Utilites.SetTextureCadr(gameObject, cadr + 1 + cadrOffset, true);
      } break;
    }}

    void MoveDown() {
     //MoveX
     xD     = -(ix - 1);
     x      = Utilites.CurveValue3(x, xD, 4);
     // The vertical rate visota/2+4 grows with the row, so row 8 uses rate 8 and deeper cells
     // catch up faster.
     visota= iy; yD = -(iy-1); y = Utilites.CurveValue3(y, yD, visota/2+4f); z = goTransform.localPosition.z;

     xSin = Mathf.Cos(Time.time * xSinS + xSinFaza);
     ySin = Mathf.Sin(Time.time * ySinS + ySinFaza);

     yDown = Utilites.CurveValue3(yDown, 0, 4);

     // ySin/50 adds a bob of at most 0.02 units, and yDown is an extra offset driven back toward
     // 0.
     goTransform.localPosition = new Vector3(x, (y + ySin / 50) + yDown, z);

     //-- detect end of moving  and give access to new Step in Level (futher)
     if(y == yD && x == xD && Time.time - timeCr > 0.3) {
      // Reached only when x and y equal their targets exactly and 0.3 s have passed since timeCr,
      // which Start sets.
      permitMoving = 1; endOfMoving = 1;
     } else {
      permitMoving = 0;
      // SoundEndOfMoving plays once, on the first unsettled frame after a settled one.
      if(endOfMoving == 1) {endOfMoving = 0; O_Audio.SoundEndOfMoving();
      yDown = -0f;}
     }
    }

    /// <summary>
    /// Sends code 1001 to every piece, bonus, fieldPlane or ice child within Utilites.DistanceZ
    /// 0.4. The moving bonus is named "_enabledBonus" by then, so it does not hit itself.
    /// </summary>
    void CheckToOther() {
     GameObject   g;
     string   gn;
     float   d;

     foreach (Transform item in O_Level.levelTransform) {
      g  = item.gameObject;

      d = Utilites.DistanceZ(gameObject, g);

      if(d < 0.4f) {
       gn = g.name;
       if(gn == "piece" ||
        gn == "bonus" ||
        gn == "fieldPlane" ||
        gn == "ice") {g.SendMessage("ApplyDamage", 1001);}
      }
     }
    }

    void MovePetardLeft() {
     float delta = Time.deltaTime;

     AnimPetard();
     
       // Translate uses local axes: with petardDirection 1, tip 103 moves along local +x at 3
       // units/s and is removed past local x 9.
       goTransform.Translate(petardDirection * 3 * delta, 0, 0);

      CheckToOther();

     if(goTransform.localPosition.x > 9) {Destroy(gameObject);}
    }

    private void AnimPetard() {switch(tip) {
     case 103: case 104:
      if(Time.time - cadrTime > 0.04f) {
       cadrTime = Time.time;
       cadr++;
       if(cadr > 31) {cadr = 0;}
       Utilites.SetTextureCadr(gameObject, cadr + 1 + cadrOffset, true);
      } break;
    }}

    void MovePetardRight() {
     float delta = Time.deltaTime;

       // Tip 104 is yawed 180 degrees in Start, so the same local +x move carries it the opposite
       // way to tip 103. It is removed below local x -28.
       goTransform.Translate(3 * delta, 0, 0);

     AnimPetard();

      CheckToOther();

     if(goTransform.localPosition.x < -28) {Destroy(gameObject);}
    }

    void MoveWeight() {
     float delta = Time.deltaTime;

     // Falls at 3 units/s while spinning 80 degrees/s about y. A y spin leaves the local fall axis
     // unchanged.
     goTransform.Translate(0, -3 * delta, 0);
        goTransform.Rotate(0, 80 * delta, 0);

      CheckToOther();

     if(goTransform.localPosition.y < -14) {Destroy(gameObject);}
    }

    void MoveDaggerTrail() {
     // Scale is pinned to 2.2 every frame, with scale and scaleD kept equal to it. The move is 9
     // units/s right and 9 down, about 12.7 units/s along the diagonal.
     goTransform.localScale = new Vector3(2.2f, 2.2f, 2.2f);
     scaleD = 2.2f; scale = scaleD;

     float delta = Time.deltaTime;

     goTransform.Translate(9 * delta, -9 * delta, 0);

      CheckToOther();

     if(goTransform.localPosition.y < -14) {Destroy(gameObject);}
    }

    void ApplyDamage(int ntip) {

     // touchObjTip is reset on every hit, even when the bonus is already active.
     TapControl.touchObjTip = -1;

     // Only states below 80 accept damage, so an active bonus (81, or 91 and above) cannot restart
     // its sequence.
     if(levelBehaviour < 80) {
      // applyDamageNtip is kept for Effect_Rainbow. bonusActivatedTime pauses every bonus's fall
      // for 0.5 s.
      applyDamageNtip = ntip;
       O_Level.bonusActivatedTime = Time.time;

      switch(ntip) {case 1001:
        levelBehaviour = 91;
        if(tip == 102) {timeCr = Time.time + 0.3f;} else timeCr = Time.time;

      break;
      default:
        levelBehaviour = 91;
        timeCr = Time.time;
      break;}
     }
    }

    void C_Effect(GameObject creator) {
     // Renaming drops the bonus out of every "bonus" name check, so area effects, its own
     // included, no longer damage it.
     name = "_enabledBonus";

     // Tips without a case produce no effect here and still go on to state 100.
     switch (tip) {
      case 101: //Coin
       O_Audio.soundSource.PlayOneShot(O_Audio.FX_Coin); 
       Create.Sparks(gameObject, 0);
       Create.FlyOb2(gameObject, gameObject, O_M_Console.bCoin, 101);

      break;
      case 107: //lighting
       Effect_Lighting();
      break;
      case 108: //Time for turn
       O_Audio.soundSource.PlayOneShot(O_Audio.FX_TFR);
       Create.Sparks(gameObject, 100);
       Create.FlyOb2(gameObject, gameObject, O_M_Console.timeBarD, 108);
      break;
      case 102: //Bonus Bomb
       Effect_Bomb();
      break;
      case 106: //Rainbow
       Effect_Rainbow();
      break;
      // Petards and the weight free their cell now, because they switch to state 81 and skip state
      // 100, where other tips clear it.
      case 103:
       O_Audio.soundSource.PlayOneShot(O_Audio.Bonus3EN);
       levelBehaviour = 81;
       O_Level.fieldDim2[ix, iy] = 0;
       Create.PetardTrail(gameObject, 1);
      break;
      case 104: 
       O_Audio.soundSource.PlayOneShot(O_Audio.Bonus3EN);
       levelBehaviour = 81;
       O_Level.fieldDim2[ix, iy] = 0;
       Create.PetardTrail(gameObject, 0);
      break;
      case 105:
       O_Audio.soundSource.PlayOneShot(O_Audio.Bonus4EN);
       Create.Sparks(gameObject, 100);
       levelBehaviour = 81;
       O_Level.fieldDim2[ix, iy] = 0;
       goTransform.localEulerAngles = new Vector3(0, 0,0);
      break;
      // Tips 110 and 111 fly to bMagic3 and bMagic2 respectively, not in tip order.
      case 109: 
       O_Audio.soundSource.PlayOneShot(O_Audio.Dev05_EN);
       Create.Sparks(gameObject, 0);
       Create.FlyOb2(gameObject, gameObject, O_M_Console.bMagic1, tip);
      break;
      case 110:
       O_Audio.soundSource.PlayOneShot(O_Audio.Dev05_EN);
       Create.Sparks(gameObject, 0);
       Create.FlyOb2(gameObject, gameObject, O_M_Console.bMagic3, tip);
      break;
      case 111:
       O_Audio.soundSource.PlayOneShot(O_Audio.Dev05_EN);
       Create.Sparks(gameObject, 0);
       Create.FlyOb2(gameObject, gameObject, O_M_Console.bMagic2, tip);
      break;
      case 112: 
       O_Audio.soundSource.PlayOneShot(O_Audio.Dev05_EN);
       Create.Sparks(gameObject, 0);
       Create.FlyOb2(gameObject, gameObject, O_M_Console.bMagic4, tip);
      break;


     }
    }

    private void Effect_Lighting() {
     O_Audio.Sound_Bonus6EN();
     Create.Lighting(gameObject, 0);

     GameObject   g;
     string     gn;
     float     d;

     foreach (Transform item in O_Level.levelTransform) {
      g    = item.gameObject;
      gn   = g.name;

      // Column match: positions are -(ix-1), so for ix=4 an object at local x -3 gives d=0 and is
      // hit.
      d    = Mathf.Abs(ix-1) - Mathf.Abs(g.transform.localPosition.x);
      d    = Mathf.Abs(d);

      if(d < 0.02f) {
       if(gn == "piece" ||
        gn == "bonus" ||
        gn == "fieldPlane" ||
        gn == "ice") {g.SendMessage("ApplyDamage", 1001);}
      }
     }
    }

    private void Effect_Bomb() {
           O_Audio.Sound_Blast(); Create.Blast(gameObject, 0);

           GameObject   g;
           string     gn;
           float     d;

           foreach (Transform item in O_Level.levelTransform) {
            g    = item.gameObject;
            gn   = g.name;

            d    = Vector3.Distance(g.transform.position, goTransform.position);
            if(d < 1.2f) {
             if(gn == "piece" ||
               gn == "bonus" ||
              gn == "fieldPlane" ||
              gn == "ice") {g.SendMessage("ApplyDamage", 1001);}
            }
           }
    }

    private void Effect_Rainbow() {
           O_Audio.Sound_Bonus5EN(); Create.Sparks(gameObject, 1);

           int t = 1; 
           // A hit code from 1 to 9 is used as t, so ntip 3 sends 2003. Any other code, such as
           // 1001 from a chain, takes t from O_FieldPlane.SetRandomPieceTip.
           if(applyDamageNtip > 0 && applyDamageNtip < 10) {t = applyDamageNtip;}
           else t = O_FieldPlane.SetRandomPieceTip();

           GameObject   g;
           string     gn;
           float     d;

           foreach (Transform item in O_Level.levelTransform) {
            g    = item.gameObject;
            gn   = g.name;

            if(gn == "piece") {
             d    = Vector3.Distance(g.transform.position, gameObject.transform.position);
             if(d < 1.2f) {g.SendMessage("ApplyDamage", 2000+t);}
            }
           }
    }

    public static void Effect_Clover(int ix, int iy, int tip) {
           O_Audio.soundSource.PlayOneShot(O_Audio.Dev01_EN);
    O_Audio.soundSource.PlayOneShot(O_Audio.FX_PNM);
           GameObject   g;
           string     gn;

     foreach (Transform item in O_Level.levelTransform) {
      g    = item.gameObject;
      gn   = g.name;

      // Sends 5000 to every piece whose fieldDim3 cell is 0, wherever it sits on the field.
      if(gn == "piece") {O_Piece p = (O_Piece) g.GetComponent("O_Piece");
       if(O_Level.fieldDim3[p.ix, p.iy] == 0) {
        g.SendMessage("ApplyDamage", 5000);
       }
      }
     }

     // Only tip 1 clears the cursor device and the clover count.
     if(tip == 1) {
      O_Gameplay.cursorMagicDeviceTip = 0;
      O_Gameplay.amountClover = 0;
      O_M_Console.D_CursorMagicDevices();
     }
    }

    public static void Effect_Dagger(int ix, int iy) {
           O_Audio.soundSource.PlayOneShot(O_Audio.Dev02_EN);
           // Spawns the trail from the tapped cell, then clears the cursor device and the dagger
           // count.
           Create.BonusDaggerTrail(ix, iy);
           O_Gameplay.cursorMagicDeviceTip = 0;
           O_Gameplay.amountDagger = 0;
           O_M_Console.D_CursorMagicDevices();
    }

    public static void Effect_Torch(GameObject activator, int ix, int iy) {
           O_Audio.soundSource.PlayOneShot(O_Audio.FX_CTLC);

           GameObject   g;
           string     gn;
           float       d;

     foreach (Transform item in O_Level.levelTransform) {
      g    = item.gameObject;
      gn   = g.name;

      if(gn == "piece") {
        d    = Vector3.Distance(g.transform.position, activator.transform.position);
        // The 1.4 radius is measured in world space from the activator.
        if(d < 1.4f) {g.SendMessage("ApplyDamage", 6000);}
      }
     }

     O_Gameplay.cursorMagicDeviceTip = 0;
     O_Gameplay.amountTorch  = 0;
     O_M_Console.D_CursorMagicDevices();
    }

    public static void Effect_MagicStick(int ix, int iy) {
           O_Audio.soundSource.PlayOneShot(O_Audio.Dev04_EN);
    // The tip in the clicked fieldDim2 cell selects the targets: every piece with that tip
    // anywhere in the level gets 1001.
    int   clickedTip = O_Level.fieldDim2[ix, iy];
    GameObject   g;  string gn;

    foreach (Transform item in O_Level.levelTransform) {
           g  = item.gameObject; gn = g.name;

           if(gn == "piece") {O_Piece p = (O_Piece) g.GetComponent("O_Piece");
            if(clickedTip == p.tip)  {g.SendMessage("ApplyDamage", 1001);}
           }
    }

    O_Gameplay.cursorMagicDeviceTip = 0;
    O_Gameplay.amountMagicStick  = 0;
    O_M_Console.D_CursorMagicDevices();
    }

    private void Start() {
     goTransform = gameObject.transform;
     cadrDirection = 1;

     scaleNeed = 1.1f;

     petardDirection = 1f;
     yawOffset = 0f;

     // Integer Random.Range excludes its upper bound, so cadr starts at 1..30 and bonuses animate
     // out of step.
     cadr = Random.Range(1, 31);
     // Tips without a case keep (tip-100)*32; for example, 150 gives 1600. Tip 104 shares tip
     // 103's frames and gets a 180-degree yaw.
     cadrOffset = (tip - 100)*32;

     switch(tip) {
      case 101: cadrOffset = 32; break;
      case 102: cadrOffset = 64; break;
      case 103: cadrOffset = 96; break;
      case 104: cadrOffset = 96; yawOffset = 180; break;
      case 105: cadrOffset = 128; break;
      case 106: cadrOffset = 160; break;
      case 107: cadrOffset = 192; break;
      case 108: cadrOffset = 224; break;
      case 109:
       cadrOffset = 0;
       cadr = Random.Range(1, 7);
      break;
      case 110:
       cadrOffset = 8;
       cadr = Random.Range(1, 7);
      break;
      case 111:
       cadrOffset = 16;
       cadr = Random.Range(1, 7);
      break;
      case 112:
       cadrOffset = 24;
       cadr = Random.Range(1, 7);
      break;

      
     }

     // Starting on the targets means a new bonus does not glide in; settling then waits only on
     // the 0.3 s check.
     yD    = -(iy-1); y = yD;
     xD    = -(ix - 1); x = xD;

     timeCr   = Time.time;
     // The integer overload gives phases -6..5, while the speeds use the float overload.
     xSinFaza  = Random.Range(-6, 6);
     ySinFaza  = Random.Range(-6, 6);
     xSinS = Random.Range(2f, 3.2f) * 1.6f;
     ySinS = Random.Range(3.8f, 6.2f);

     // In editor mode the scale starts at 0.9.
     if(O_Gameplay.itsEditor == 1) {scaleD  = 0.9f;  scale = scaleD;}

     goTransform.localEulerAngles = new Vector3(0, yawOffset, 0);
    }

}

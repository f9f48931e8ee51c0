/*
 * Drives one grid piece through a state machine kept in levelBehaviour. A standing piece eases
 * toward the position of its cell, falls into free cells below it, counts neighbours of the same
 * tip and reacts to a flag in fieldDim4. A blasted piece shows splinters, adds combo score and
 * removes itself after timed delays. Pieces share state only through O_Level's static grids,
 * indexed [ix, iy]. In those grids, fieldDim2 holds the tip in each cell and fieldDim5 holds the
 * count of same-tip neighbours.
 */
using UnityEngine;

public class O_Piece : MonoBehaviour {

	public int tip;
	public int ix, iy;
	public int permitMoving;
	public int endOfMoving;
	public int endOfMoving2;

	int amountIter;

	float globalSpeed=1.0f;
	
	public float x, xD;
	public float y, yD;
	public float yDown, yDownD;
	
	public float z;
	
	public float timeCr;
	
	public float scale;
	public float scaleD;
	public float scaleDSpeed;

	public float queue;


	
	public float startBlastAnalizTime;
	
	public float xSin, ySin;
	public float xSinFaza, ySinFaza;
	public float xSinS, ySinS;

	public float timeQuake;

	/// <summary>
	/// Besides the values listed below, 5000–5002 run the quake shake and fall, and 6000–6001 run
	/// the burning fade. 999999 matches no case and freezes the piece.
	/// </summary>
	public int levelBehaviour;
	// 0 * stand and falling
	// 91 * PieceBlast anaiz - eliminate 
	// 99 * clear
	// 100 * Destroy


	int pieceWasKillBomb;

	Transform gameObjectTransform;

	public O_Piece () {} // constructor



	void Update () {
	
		switch(levelBehaviour)
		{
		case 0:  // standing
			scaleD=1;
			scaleDSpeed=3;
			if(scale!=scaleD)
			{
				// While the piece is standing, scale eases toward 1, so a piece that starts
				// smaller grows into place.
				scale=Utilites.CurveValue3(scale, scaleD, scaleDSpeed);
				gameObjectTransform.localScale=new Vector3(scale, scale, scale);
			}

			if(O_Level.fieldDim3[ix, iy]==0){FoundCell();}
			MoveDown();
			CalcNoMoved();
			if(O_Level.fieldDim4[ix, iy]==1)
			{
			   	OnMouseDown_FromFieldPlane();
			}
			break;
			
		case 91: // piece blast eliminate
			// Waits 0.1 s after ApplyDamage stamped timeCr. timeCr is then stamped again, so case
			// 99 counts its 0.3 s from the blast.
			if(Time.time-timeCr>0.1)
			{
				levelBehaviour=99;
				O_Level.PieceBlast(gameObject, tip);
				timeCr=Time.time;
				C_ParticlePieceSplinterBlast(gameObject);
				gameObject.renderer.enabled=false;
			}
			break;
			
		case 99:  // true destroy
			if(Time.time-timeCr>0.3)
			{
				levelBehaviour=100;
			}
			break;
		
		case 100:  // after destroy
			// Each matching task counter goes down by one and never drops below zero.
			if(tip==O_Level.taskLevel3_1_Tip && O_Level.taskLevel3_1>0){O_Level.taskLevel3_1--;}
			if(tip==O_Level.taskLevel3_2_Tip && O_Level.taskLevel3_2>0){O_Level.taskLevel3_2--;}
			if(tip==O_Level.taskLevel3_3_Tip && O_Level.taskLevel3_3>0){O_Level.taskLevel3_3--;}
			O_M_LevelResult.piecesDestroyed++;
			
			D_Piece();
			break;
		
		

		case 5000:
			timeQuake=Time.time;
			levelBehaviour=5001;
			break;
		
		case 5001:
			O_Level.calcNoMovedTime2=Time.time;
			
			z=gameObjectTransform.localPosition.z;
			// Converts the grid cell to a local position, so ix 3 gives x -2 and iy 1 gives y 0.
			x=-(ix-1);
			y=-(iy-1);
			
			xD=Random.Range(-0.1f, 0.1f);
			yD=Random.Range(-0.1f, 0.1f);
			gameObjectTransform.localPosition=new Vector3(x+xD, y+yD, z);
			gameObjectTransform.localEulerAngles=new Vector3(0, 0, 0);

			// The shake lasts 3 - iy/6 + ySinS/10 seconds. For example, iy 6 with ySinS 5 gives
			// 2.5 s, so lower rows fall sooner.
			if(Time.time-timeQuake > 3-(iy/6.0f)+ySinS/10.0f)
			{
				levelBehaviour=5002;
				yDown=0;
			}
			break;

		
		case 5002:
			z=gameObjectTransform.localPosition.z;
			x=-(ix-1);
			y=-(iy-1);
			
			yDown=Utilites.CurveValue3(yDown, -15, 10);
			
			gameObjectTransform.localPosition=new Vector3(x, y+yDown, z);
			gameObjectTransform.Rotate(0, 0, xSinFaza*0.8f);
			// The piece removes itself only once yDown equals -15 exactly.
			if(yDown == -15){D_Piece();}
			break;

		case 6000:
			timeQuake=Time.time;
			Create.BurningingPiece(ix, iy);
			levelBehaviour=6001;
			gameObject.renderer.sharedMaterial=mat.blocksV;
			break;
		
		case 6001:
			// xD is reused here as brightness: it starts at 1 and reaches 0.2 at 1.6 s, when the
			// piece switches to the falling state.
			xD=1-(Time.time-timeQuake)/2.0f;
			Utilites.EntityColor(gameObject, xD, xD, xD, 1);
			if(Time.time-timeQuake > (1.6f))
			{
				levelBehaviour=5002;
			}
			break;

		}  // end of switch levelBehaviour
	}
	/// <summary>
	/// Stamping pieceBlastActivated makes FoundCell hold back every fall for 0.01 s after any
	/// removal.
	/// </summary>
	void D_Piece(){
		O_Level.fieldDim2[ix, iy]=0;
		O_Level.pieceBlastActivated=Time.time;
		Destroy (gameObject);}
	void FoundCell(){
		// Reads cells at ix-1, ix+1 and iy+1, so every piece needs cells inside the array on those
		// sides.
		bool freeBelow=WhatCell(ix, iy+1);
		bool freeBelowRight=WhatCell(ix+1, iy+1);
		bool freeBelowLeft=WhatCell(ix-1, iy+1);
		// A fall needs all three of these: not in the editor, the piece settled (MoveDown sets
		// permitMoving), and 0.01 s since the last removal.
		if(O_Gameplay.itsEditor == 0)
		if(permitMoving == 1)
		if(Time.time-O_Level.pieceBlastActivated > 0.01)
		{
			if(freeBelow)
			{
				// A move clears the old cell in fieldDim2 and fieldDim5, changes ix and iy, then
				// writes the tip into the new cell. MoveDown then animates the slide.
				endOfMoving2=1;
				O_Level.fieldDim2[ix, iy]=0;
				O_Level.fieldDim5[ix, iy]=0;
				iy=iy+1;
				O_Level.fieldDim2[ix, iy]=tip;}
			else
			{
				// A diagonal move is tried only while endOfMoving2 is 1. It is reset here and set
				// again only by a diagonal move or a straight fall, so a failed diagonal try stops
				// further diagonal tries until then.
				if(endOfMoving2 == 1)
				{
					endOfMoving2=0;
					if(freeBelowRight)
					{   // right down
						O_Level.fieldDim2[ix, iy]=0;
						O_Level.fieldDim5[ix, iy]=0;
						iy=iy+1;
						ix=ix+1;
						O_Level.fieldDim2[ix, iy]=tip;
						endOfMoving2=1;}
					else
					{if(freeBelowLeft)
						{   // left down
							O_Level.fieldDim2[ix, iy]=0;
							O_Level.fieldDim5[ix, iy]=0;
							iy=iy+1;
							ix=ix-1;
							O_Level.fieldDim2[ix, iy]=tip;
							endOfMoving2=1;}}
				}}
		}
		
	}
	public static bool WhatCell(int iix, int iiy)
	{ // is the cell free to move into
		bool isFree=false;
		// A cell is free when no tip occupies it and its kind is 1 or lies in 501..598.
		int cellTip=O_Level.fieldDim[iix, iiy];
		if(O_Level.fieldDim2[iix, iiy] == 0)
		{
			if(cellTip == 1){isFree=true;}
			if(cellTip > 500 && cellTip < 599){isFree=true;}
		}
		return isFree;}
	void MoveDown(){
		// Lower rows move faster: iy 8 gives a speed of (2+4)·1 = 6.
		float moveSpeed=(iy/4.0f+4.0f)*globalSpeed;
		xD=-(ix-1);
		x=Utilites.CurveValue3(x, xD, moveSpeed);
		yD=-(iy-1);
		y=Utilites.CurveValue3(y, yD, moveSpeed);
		if(O_Level.fieldDim3[ix, iy]==0)
		{
			// The wobble phase advances only while fieldDim3 is 0 for this cell.
			xSin=Mathf.Cos(Time.time*xSinS+xSinFaza);
			ySin=Mathf.Sin(Time.time*xSinS+ySinFaza);}
		yDown=Utilites.CurveValue3(yDown, 0, 4);
		
		// z is forced to 0 here, while the quake states keep the stored z.
		gameObjectTransform.localPosition=new Vector3(x, y+ySin/50+yDown, 0);
		
		gameObjectTransform.localEulerAngles=new Vector3(0, 0, xSin*4);
		// The piece counts as settled only when it sits exactly on its target and 0.2 s have
		// passed since timeCr. Otherwise it stamps the shared move timer and blocks falling.
		if(y==yD && x == xD && Time.time-timeCr > 0.2)
		{
			permitMoving=1;
			endOfMoving=1;
		}
		else{
			O_Level.calcNoMovedMovePieceTime=Time.time;
			permitMoving=0;
			// The end-of-moving sound plays once, on the first frame the piece is moving after
			// having been settled.
			if(endOfMoving == 1)
			{
				endOfMoving=0;
				O_Audio.SoundEndOfMoving();
					yDown=0-0;
			}
		}
	}
	void CalcNoMoved(){
		O_Level.calcNoMovedStart=true;
		int pr=0;
		int le=0;
		int vi=0;
		int ni=0;
		// Counts matching neighbours above, below, left and right, so the result in fieldDim5
		// ranges from 0 to 4.
		if(O_Level.fieldDim2[ix+1, iy] == tip){pr=1;}
		if(O_Level.fieldDim2[ix-1, iy] == tip){le=1;}
		if(O_Level.fieldDim2[ix, iy+1] == tip){vi=1;}
		if(O_Level.fieldDim2[ix, iy-1] == tip){ni=1;}
		O_Level.fieldDim5[ix, iy]=pr+le+vi+ni;
				
	}

	void OnMouseDown_FromFieldPlane () {
		O_Level.fieldDim4[ix, iy]=0;
		O_Level.fieldDim5[ix, iy]=0;
		O_Level.startBlastAnalizTime=Time.time;
		O_Level.PieceBlastAnaliz(gameObject, tip);
		// A blast happens only when analysis from this piece pushed startBlastAnaliz above 2;
		// otherwise accuracyAmateurTrophy7 is set to 1.
		if(O_Level.startBlastAnaliz > 2)
		{
			if(levelBehaviour < 90)
			{
				O_Level.PieceBlast(gameObject, tip);
				levelBehaviour=99;
				C_ParticlePieceSplinterBlast(gameObject);
				gameObject.renderer.enabled=false;
			}
		}
		else
		{
			O_Gameplay.accuracyAmateurTrophy7=1;
		}
	}
	void Analiz(int ntip){ // if Analized Piece Reactive
		// Each piece answers at most once per 0.2 s, and only while it is below state 90. A
		// matching tip raises the shared counter and carries the analysis on from this piece.
		if(levelBehaviour < 90)
			if(Time.time- startBlastAnalizTime > 0.2)
		{
			startBlastAnalizTime=Time.time;
			if(ntip == tip)
			{
				O_Level.startBlastAnaliz++;
				O_Level.PieceBlastAnaliz(gameObject, tip);
			}
		}
	}
	
	void ApplyDamage(int ntip){ // PieceBlast analiz
		if(levelBehaviour == 0 && Time.time-timeCr > 0.3)
		if(ntip == 2000 || (ntip > 2000 && ntip < 2010) || ntip == 2003 || ntip == 2004 || ntip == 2005 || ntip == 2006 || ntip == 2007 || ntip == 2008 || ntip == 2009)
		{
			levelBehaviour=999999;
			ChangeTip(ntip-2000);
		}
		else{if(ntip == 1001)
			{  // destroy bomb
				// This flag keeps a bomb kill out of the combo counts in
				// C_ParticlePieceSplinterBlast.
				pieceWasKillBomb=1;
				levelBehaviour=99;
				C_ParticlePieceSplinterBlast(gameObject);
				gameObject.renderer.enabled=false;
			}
			else{if(ntip == 5000)
				{  // quake
					levelBehaviour=5000;
				}
				else{if(ntip == 6000)
					{  // burning
						levelBehaviour=6000;
					}
					else
					{
						if(ntip == tip)
				 			{
				 				levelBehaviour=91;
				 				timeCr=Time.time;
				 			}
					}
				}
			}
		}
	}
	
	void ChangeTip(int newTip){ // from matryoshka to ...
		tip=newTip;
		// Destroy takes effect at the end of the frame, so the lines below still run. Create.Piece
		// puts a new piece in the same cell.
		Destroy (gameObject);
		Create.Piece(ix, iy, tip);
		scaleD=0.2f;
	}
	void C_ParticlePieceSplinterBlast(GameObject creator){
		O_Audio.SoundDestroyPiece();
		Create.ParticlePieceSplinter(creator, 1, tip);
		O_Level.pieceBlastTip=tip;
		// A blast of the same tip within 0.3 s of the last one extends the combo. Any other blast
		// restarts the combo at 0 and records its tip for comparison.
		if(Time.time-O_Level.pieceBlastTime < 0.3 && O_Level.pieceBlastTip == O_Level.pieceBlastTipOLD)
		{  // another piece of the same tip destroyed within 0.3 seconds
			if(pieceWasKillBomb != 1)
			{
				O_Level.pieceBlastAmount++;
				O_Level.pieceBlastAmountSniper++;
			}
			O_Level.topCollapseLocal++;
			O_Level.pieceBlastTime=Time.time;}
		else
		{
			O_Level.pieceBlastTipOLD=O_Level.pieceBlastTip;
			O_Level.topCollapseLocal=0;
			O_Level.pieceBlastAmount=0;
			O_Level.pieceBlastAmountSniper=0;
			O_Level.pieceBlastTime=Time.time;
		}
		// The first blast of a chain has amount 0, so blasts 1–3 score 10, blasts 4–5 score 20,
		// blasts 6–8 score 30 and later blasts score 40.
		switch((int)O_Level.pieceBlastAmount)
		{
		case 0:case 1:case 2: Create.FlyScore(creator, 1); O_Gameplay.playerScoreTemp+=10; break;
		case 3:case 4: Create.FlyScore(creator, 2); O_Gameplay.playerScoreTemp+=20; break;
		case 5:case 6:case 7: Create.FlyScore(creator, 3); O_Gameplay.playerScoreTemp+=30; break;
		default: Create.FlyScore(creator, 4); O_Gameplay.playerScoreTemp+=40; break;
		}
		O_Level.pivotBonusTransform.position=gameObject.transform.position;
		// Keeps the longest chain seen. The local counter starts at 0, so 1 is added.
		if(O_M_LevelResult.topCollapse < O_Level.topCollapseLocal+1){O_M_LevelResult.topCollapse=O_Level.topCollapseLocal+1;}
	}
	
	
	
void Start () {
		gameObjectTransform=gameObject.transform;
		// Snaps x and y straight to the cell so a new piece does not slide in. endOfMoving2 at 1
		// allows a diagonal try on its first stop.
		endOfMoving2=1;
		z=transform.localPosition.z;
		timeCr=Time.time;
		
		yD=-(iy-1);
		y=yD;

		xD=-(ix-1);
		x=xD;
		timeCr=Time.time;
		// The integer overload excludes the upper bound, so each phase is a whole number from -6
		// to 5.
		xSinFaza=Random.Range(-6, 6);
		ySinFaza=Random.Range(-6, 6);
		xSinS=Random.Range(2.0f, 3.2f)*1.6f;
		ySinS=Random.Range(3.8f, 6.2f);

		// Editor pieces start at scale 0.9; case 0 then eases them to 1.
		if(O_Gameplay.itsEditor == 1)
		{
			scaleD=0.9f;
			scale=scaleD;
		}

}

}

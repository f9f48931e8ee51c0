/*
 * Controls one cell of the playing field, with its kind in tip and its grid position in ix, iy.
 * Each frame it animates tip 337 through texture frames. In play, spawner tips drop new pieces or
 * bonuses into the open cell below; in the editor, empty cells are shown and get colliders. A
 * click passed in through O_Cursor.globalClickedObject is handled afterwards. Breaking or
 * weakening a block, and editor painting of field or block tips, replace the plane: a new one is
 * made with O_Level.C_FieldPlane and this one is deleted.
 */
using UnityEngine;

public class O_FieldPlane : MonoBehaviour 
{
	public int tip;  
	public int ix;
	public int iy; 
	public int whichPieceTip;
	/////////////////////////
	float timeCr;
	float cadrTime;
	private int cadr;
	Vector3 poi;
	

	void Update()
	{
	if(Input.GetMouseButtonDown(0))
	{
	}
	switch (tip)
	{
	case 337: //mesto spauna butterfly
	
			// Steps cadr through 0..3 every 0.06 s, showing texture frames 81 to 84.
			if(Time.time - cadrTime > 0.06)
			{
			cadrTime = Time.time;
			cadr++;
			if(cadr == 4) 
			cadr = 0;			
			
			Utilites.SetTextureCadr(gameObject, 81 + cadr);	
			}			
	break;	
	}
	
	switch (O_Gameplay.itsEditor)
	{
	case 0:	
	O_Play();
	
	Butterfly_Hint();
	break;
	
	case 1:
	// In the editor, planes with tip 0 are shown and every plane gets a BoxCollider, which
	// OnMouseOver needs in order to fire.
	if(tip == 0) 
	renderer.enabled = true; //in EDIT MODE, etsli net piece	
	
	if(GetComponent("BoxCollider") == null)
	gameObject.AddComponent("BoxCollider");
	break;
	}
	 
	O_Clicked();  
	}
	
	void O_Play()
	{
	int cellBelow;
	//Next  
	bool cellBelowOpen = false;
	
	switch (tip)
	{
	// These tips act as spawners. The cell below must be open (fieldDim 1 or 501..599) and hold
	// nothing in fieldDim2. Row iy + 1 is read, so a spawner must not sit on the last row of the
	// grid.
	case 24: case 25: case 26: case 29: case 30:
	case 3: case 4:
	case 17:
	cellBelow = O_Level.fieldDim[ix, iy + 1];
	
	if(cellBelow == 1) cellBelowOpen = true;
	if((cellBelow > 500) && (cellBelow < 600))  cellBelowOpen = true;
	
	if((cellBelowOpen) && (O_Level.fieldDim2[ix, iy + 1] == 0)) 
	{
	whichPieceTip = SetRandomPieceTip();
	
	// Values under 100 are pieces; 101..112 are passed to C_Bonus.
	if(whichPieceTip < 100)
	Create.Piece(ix, iy + 1, whichPieceTip);
	else	
	O_Level.C_Bonus(ix, iy + 1, whichPieceTip);
	}
	break;
	}
	}
	
	
	/// <summary>
	/// youNeedBonus grows by youNeedBonus2 on each call; once it reaches 30 it resets and a bonus
	/// is drawn instead of a piece. Example: with youNeedBonus2 at 5 and starting from 0, calls one
	/// to five give pieces and the sixth, at 30, gives a bonus. Integer Random.Range excludes its
	/// upper bound, so pieces are 1..9 and bonuses 1..12 before 100 is added. The loops redraw
	/// until a permitted index comes up, so at least one must be enabled.
	/// </summary>
	public static int SetRandomPieceTip()
	{
	O_Level.youNeedBonus += O_Level.youNeedBonus2; 
	
	int newPiece;
	if(O_Level.youNeedBonus < 30)
	{
	do
	{
	newPiece = Random.Range(1, 10);
	}while(O_Level.permitPiece[newPiece] == false); 	
	}
	else
	{
	O_Level.youNeedBonus = 0;
	do
	{
	newPiece = Random.Range(1, 13);
	}while(O_Level.permitBonus[newPiece] == false); 	
	newPiece += 100;
	}
	
	return newPiece;
	}
	
	void Butterfly_Hint()
	{
	// Fires when exactly one cell or block remains. The flag is set before creation, so no other
	// plane creates a second hint.
	if((O_Level.amountCell + O_Level.amountBlock == 1) && (!O_Level.createButterflyHint) && (tip > 100 && tip < 700) && (Player.adventureProgressLevels > 8))
	{
	//one item left - show butterfly hint
	O_Level.createButterflyHint = true;
	Create.Butterfly_Hint(gameObject);
	}
	}
	
	/// <summary>
	/// Only planes whose fieldDim entry exceeds 100 take damage. An ntip of 1000 or more (bonus)
	/// destroys at once; smaller values need 0.3 s since timeCr. Tips 101..198 and 501..598 break
	/// in one hit. Tips 201..298 and 301..398 break when SetTipBlocks(tip).y is 1; otherwise tip
	/// rises by one and M_Block rebuilds the block.
	/// </summary>
	void ApplyDamage(int ntip) 
	{   
	if(O_Level.fieldDim[ix, iy] > 100)
	{
	if(ntip < 1000) {
	if(Time.time - timeCr > .3)
	{
	if((tip >100)&&(tip < 199))
	{
	D_Block();
	}
	else
	if((tip >500)&&(tip < 599))
	{
	D_Block();
	}
	else
	if((tip >300)&&(tip < 399))//3HP
	{	
	int hitPoints = (int)O_Level.SetTipBlocks(tip).y;
	if(hitPoints == 1)		
	{
	D_Block();
	}
	else
	{
	tip = tip + 1;
	M_Block(tip);
	}	
	}
	else
	if((tip >200)&&(tip < 299))//2HP
	{
	int hitPoints = (int)O_Level.SetTipBlocks(tip).y;	
	if(hitPoints == 1)
	{
	D_Block();
	}
	else
	{
	tip = tip + 1;
	M_Block(tip);
	}	
	}
	}//konec time
	}else { //bonus
	D_Block();}
	}
	}
	
	/// <summary>
	/// Receives the already incremented tip, which shadows the field. It decrements the matching
	/// counter, builds the new plane at the same cell and removes this one, without writing
	/// fieldDim.
	/// </summary>
	void M_Block(int tip) //transform harw block to low hp
	{
	O_Audio.soundSource.PlayOneShot(O_Audio.Piets03D);
	for(int i = 1; i <= 3; i++)
	{
	Create.ParticlePieceSplinter(gameObject, 4 ,0);      
	}
	
	timeCr = Time.time;
	
	if((tip >500)&&(tip < 599))
	O_Level.amountCell --;
	else
	O_Level.amountBlock --;
	
	O_Level.C_FieldPlane(ix, iy, tip);
	Delete.FieldPlane(gameObject);
	}
	
	void D_Block()
	{
	timeCr = Time.time;
	
	if((tip >500)&&(tip < 599))//count destroyed items result
	{
	O_M_LevelResult.cellsDestroyed ++;
	O_Level.amountCell --;
	}
	else
	{
	O_M_LevelResult.blocksDestroyed ++;
	O_Level.amountBlock --;
	}
	
	// 1 marks the cell open, which the spawners in O_Play accept as free.
	O_Level.fieldDim[ix, iy] = 1;
	C_BlockBlast(gameObject);
	O_Level.C_FieldPlane(ix, iy, 1);
	Delete.FieldPlane(gameObject);
	}
	
	void C_BlockBlast(GameObject creator)
	{
	O_Audio.SoundDestroyBlock3(); 
	Create.ParticlePieceSplinter(creator, 2, tip); //2- kusochki
	}
	
	
	void O_Clicked()  
	{ 
	// Clearing the shared reference first means this plane handles the click only once.
	if(O_Cursor.globalClickedObject == gameObject)
	{  
	O_Cursor.globalClickedObject = null;
	
	OnMouseDownUriy(); 
	}
	}
	
	void OnMouseDownUriy()  
	{ 
	// Piece actions need fieldDim2 in 1..99, which is a piece and not a bonus; device 0 is skipped
	// when fieldDim3 holds ice. Clover and dagger (devices 1 and 2) apply whatever the cell holds.
	if((O_Gameplay.gameplayIsActive)&&(O_Gameplay.itsEditor != 1)&&(!O_Level.levelCompleteHave))
	{	
	if((O_Level.fieldDim2[ix, iy] > 0)&&(O_Level.fieldDim2[ix, iy] < 100))
	{	
	switch(O_Gameplay.cursorMagicDeviceTip)
	{	
	case 0:	if(O_Level.fieldDim3[ix, iy] == 0) //special mode
	Click_Piece(ix, iy);
	break;
	
	case 3://torch fire 
	O_Bonus.Effect_Torch(gameObject, ix, iy); break;
	
	case 4://magic stick 
	if(O_Level.fieldDim[ix, iy] != 0)
	{
	Create.Sparks(gameObject, 0);
	O_Bonus.Effect_MagicStick(ix, iy); 
	}
	break;
	}		
	}
	
	switch(O_Gameplay.cursorMagicDeviceTip)
	{		
	case 1:
	O_Bonus.Effect_Clover(ix, iy, 1);
	break;
	
	case 2:
	O_Bonus.Effect_Dagger(ix, iy);
	break;		
	}
	}
}	
	
	


	/// <summary>
	/// Single-switch variant: any nonzero fieldDim2, bonuses included, allows every device.
	/// </summary>
	void OnMouseDownUriyOLD()  
	{ 
	if((O_Gameplay.gameplayIsActive)&&(O_Gameplay.itsEditor != 1)&&(O_Level.fieldDim2[ix, iy] != 0))
	{	
	switch(O_Gameplay.cursorMagicDeviceTip)
	{	
	case 0:	if(O_Level.fieldDim3[ix, iy] == 0) //special mode
	Click_Piece(ix, iy);//piece
	break;
	
	case 1:
	O_Bonus.Effect_Clover(ix, iy, 1); //3x3 clover effect
	break;
	
	case 2:
	O_Bonus.Effect_Dagger(ix, iy); //x-dagrer effect
	break;
	
	case 3://torch fire 
	O_Bonus.Effect_Torch(gameObject, ix, iy);
	break;
	
	case 4://magic stick 
	if(O_Level.fieldDim[ix, iy] != 0)
	{
	Create.Sparks(gameObject, 0);
	O_Bonus.Effect_MagicStick(ix, iy); 
	}
	break;
	}		
	}
	}
	
	void OnMouseOver()  
	{ 
	// GetMouseButton stays true while held, so dragging paints every cell passed. The right button
	// clears and the left places currentGTip; in bonus and piece modes the old object is removed
	// first, so a cell never holds two.
	if((O_Gameplay.gameplayIsActive)&&(O_Gameplay.itsEditor == 1)) 
	{
	switch (O_Editor.editorMode)
        {
        case 1://Bonuses
			if(Input.GetMouseButton(1))			
			{
			O_Level.fieldDim2[ix, iy] = 0;
			D_CurrentPiece(ix, iy);
			}
			
			if(Input.GetMouseButton(0))
			{		
			D_CurrentPiece(ix, iy);		
			O_Level.fieldDim2[ix, iy] = O_Editor.currentGTip;
			O_Level.C_Bonus(ix, iy, O_Editor.currentGTip);
			}			
        break;
       
 		case 3://Blocks
			if(Input.GetMouseButton(1))			
			{
			O_Level.fieldDim2[ix, iy] = 0;
			D_CurrentPiece(ix, iy);				
			// Clearing a block resets the cell to tip 1, the open cell value.
			tip = 1;	
			O_Level.fieldDim[ix, iy] = tip;	
			O_Level.C_FieldPlane(ix, iy, tip);
			Delete.FieldPlane(gameObject);
			}
			
			if(Input.GetMouseButton(0))//tile
			{
			O_Level.fieldDim2[ix, iy] = 0;
			D_CurrentPiece(ix, iy);	
			tip = O_Editor.currentGTip;
			O_Level.fieldDim[ix, iy] = tip;	
			O_Level.C_FieldPlane(ix, iy, tip);
			Delete.FieldPlane(gameObject);
			}
        break;
		
 		case 4://Pieces
			if(Input.GetMouseButton(1))			
			{
			O_Level.fieldDim2[ix, iy] = 0;
			D_CurrentPiece(ix, iy);
			}
			
			if(Input.GetMouseButton(0))//piece
			{
			D_CurrentPiece(ix, iy);
			O_Level.fieldDim2[ix, iy] = O_Editor.currentGTip;
			Create.Piece(ix, iy, O_Editor.currentGTip);
			}			
        break;
		
 		case 0:
			if(Input.GetMouseButton(1)) //reset mouse
			{
			// Field mode right click sets tip 0, and a plane whose tip is 0 deletes itself in
			// Start.
			tip = 0;	
			O_Level.fieldDim[ix, iy] = tip;	
			O_Level.C_FieldPlane(ix, iy, tip);
			Delete.FieldPlane(gameObject);
			}
			
			if(Input.GetMouseButton(0))//fon
			{
			tip = O_Editor.currentGTip;
			O_Level.fieldDim[ix, iy] = tip;	
			O_Level.C_FieldPlane(ix, iy, tip);
			Delete.FieldPlane(gameObject);
			}			
        break;
        }
 
	}
	}
	
	
	void Click_Piece(int ix, int iy)
	{
	//clicked piece
	O_Level.fieldDim4[ix, iy] = 1; 
	}
	
	/// <summary>
	/// Scans the children of O_Level.levelTransform for objects named "piece" or "bonus" at ix, iy
	/// and destroys them; matching relies on those exact names.
	/// </summary>
	void D_CurrentPiece(int ix, int iy)
	{
	GameObject gameObj;
	string objName;
	foreach (Transform item in O_Level.levelTransform)
	{
	//duplicat piece mesto
	gameObj = item.gameObject;	
	objName = gameObj.name;
	
	if(objName == "piece")
	{
			O_Piece piece = gameObj.GetComponent("O_Piece") as O_Piece;
			if(ix == piece.ix)
			if(iy == piece.iy)
			Destroy(gameObj);
	}
	
	if(objName == "bonus")
	{
			O_Bonus bonus = gameObj.GetComponent("O_Bonus") as O_Bonus;
			if(ix == bonus.ix)
			if(iy == bonus.iy)
			Destroy(gameObj);	
	}
	}

	}
	
	
	/// <summary>
	/// Starting timeCr here makes a freshly created plane ignore non-bonus damage for its first 0.3
	/// s.
	/// </summary>
	void Awake()
	{
	timeCr = Time.time;
	}

	void Start ()
	{
	
	// A plane whose tip is still 0 when Start runs removes itself.
	if(tip == 0) 
	Delete.FieldPlane(gameObject);
	}


	
}

/*
 * Moves a 3D cursor with the mouse, raycasts under it to find the hovered object, and publishes
 * hovered and clicked objects in static fields that menu and gameplay scripts poll. A click lives
 * in globalClickedObject for 0.2 s unless a reader clears it. It also chooses between the system
 * cursor and the custom cursor body, and animates the body's texture as a strip of frames.
 */
using UnityEngine;

public class O_Cursor : MonoBehaviour
{
	public string whichCursor; // Which cursor picked
	public string whichCursorOLD; // Which cursor picked OLD
	
	public string nameC; // Test name C
	/// <summary>
	/// Time of the last click on a non-null object, used to expire globalClickedObject after 0.2 s.
	/// </summary>
	public static float globalClickedObjectTime; // Global Clicked Object Time
	public static float wasClickTime; // was Click Time
	
	Transform cursorTransform; // Cursor Transform
	public Texture2D cursorDefaultTex; // Cursor Default Texture
	
	public static GameObject cursor; // Cursor
	public static GameObject body; // Сursor Object
	/// <summary>
	/// Object under the cursor in this frame, or null; OLD holds the previous frame's value, used
	/// for the hover sound.
	/// </summary>
	public static GameObject globalPicketObject; // Global Picket Object
	public static GameObject globalPicketObjectOLD; // Global Picket Object OLD
	public static GameObject globalClickedObject; // Global Clicked Object
	/// <summary>
	/// True for 0.2 s after any mouse press that is not ignored, including presses over nothing.
	/// </summary>
	public static bool wasClick; // was Click
	
	// Update is called once per frame
	void Update () 
	{
		// MoveCursor
		MoveCursor();
		
		// Cursor and Cursor Anim
		if (O_Menu.ourPlatform != O_Menu.PLATFORM.MacAppStore)
		{
			// whichCursor is always Default here, so in practice SetCursors reruns only when
			// O_Menu.customCursor changes.
			whichCursor = "Default";
			if (whichCursor != whichCursorOLD || O_Menu.customCursor != O_Menu.customCursorOLD)
			{
				whichCursorOLD = whichCursor;
				O_Menu.customCursorOLD = O_Menu.customCursor;
				SetCursors(whichCursor);
			}
			CursorTexAnim(whichCursor);
		}
		
		// Reset was Click
		if (Time.time - wasClickTime > 0.2f)
		{
			wasClick = false;
		}
		
		// Reset Global Clicked Object
		if (Time.time - globalClickedObjectTime > 0.2f)
		{
			globalClickedObject = null;
		}
		
		// Global Clicked Object
		if (Input.GetMouseButtonDown(0))
		{
			// A press over an object whose renderer is not visible is dropped, and the early
			// return also skips the drag handling below for this frame.
			if (globalPicketObject != null && globalPicketObject.renderer.isVisible == false)
			{
				return;
			}
			wasClick = true;
			wasClickTime = Time.time;
			// A press over nothing still sets the clicked object to null and flags wasClick.
			globalClickedObject = globalPicketObject;
			if (globalPicketObject != null)
			{
				globalClickedObjectTime = Time.time;
				if (globalPicketObject.tag != "fieldObject")
				{
					O_Audio.soundSource.PlayOneShot(O_Audio.menu_MC);
				}
			}
		}
		
		// Tip values 1 to 5 turn the mouse release into a click on the hovered object and destroy
		// the dragged TapControl object; any other value destroys it every frame.
		switch (O_Gameplay.cursorMagicDeviceTip)
		{
			case 1:
				if (Input.GetMouseButtonUp(0))
				{
					globalClickedObject = globalPicketObject;
					Object.Destroy(TapControl.touchObj);
					TapControl.touchObjTip = -1;
				}
			break;
			case 2:
				if (Input.GetMouseButtonUp(0))
				{
					globalClickedObject = globalPicketObject;
					Object.Destroy(TapControl.touchObj);
					TapControl.touchObjTip = -1;
				}
			break;
			case 3:
				if (Input.GetMouseButtonUp(0))
				{
					globalClickedObject = globalPicketObject;
					Object.Destroy(TapControl.touchObj);
					TapControl.touchObjTip = -1;
				}
			break;
			case 4:
				if (Input.GetMouseButtonUp(0))
				{
					globalClickedObject = globalPicketObject;
					Object.Destroy(TapControl.touchObj);
					TapControl.touchObjTip = -1;
				}
			break;
			case 5:
				if (Input.GetMouseButtonUp(0))
				{
					globalClickedObject = globalPicketObject;
					Object.Destroy(TapControl.touchObj);
					TapControl.touchObjTip = -1;
				}
			break;
			default:
				Object.Destroy(TapControl.touchObj);
				TapControl.touchObjTip = -1;
			break;
		}
	}

	// --------------------------------- Void SetCursors -----------------------------------
	void SetCursors(string whichCursor)
	{
		// On the platform that Update skips, both cursors are hidden except in the editors.
		// Otherwise exactly one of the system cursor or the custom body is shown, chosen by
		// customCursor.
		switch (O_Menu.ourPlatform)
		{
		case O_Menu.PLATFORM.MacAppStore:
			body.renderer.enabled = false;
			Screen.showCursor = false;
			switch (Application.platform)
			{
			case RuntimePlatform.OSXEditor:
			case RuntimePlatform.WindowsEditor:
				Screen.showCursor = true;
				break;
			}
			break;
		default:
			Screen.showCursor = !O_Menu.customCursor;
			body.renderer.enabled = O_Menu.customCursor;
			break;
		}
	}

	// --------------------------------- Void MoveCursor -----------------------------------
	void MoveCursor()
	{
		float sx, sy;
		Vector3 screenPos;
		Vector3 posA, posB;
		float width = Screen.width; float height = Screen.height;
		
		// Cursor AK -----------------	
		screenPos.x = -Input.mousePosition.x;
		screenPos.y = Input.mousePosition.y;
		float scrH = 3.84f; // apparent height of camera
		// On a 1024×768 screen, scrW is 5.12; mouse x 0, 512 and 1024 map to 5.12, 0 and −5.12,
		// and mouse y 0 to 768 maps to −3.84 to 3.84.
		float scrW = width / height * scrH; // apparent width of camera

		sx = 2f * scrW + (screenPos.x - width/2f) / (width/2f) * scrW;
		sy = (screenPos.y - height/2f) / (height/2f) * scrH ;
		
		cursorTransform.localPosition = new Vector3(sx, sy, 1f);
		
		// Cursor Dragging
		if (TapControl.touchObjTip > 0)
		{
			// While dragging, every tip except 5 offsets the cursor by (1, 1) from the pointer.
			if(TapControl.touchObjTip == 5)
			{
				cursorTransform.localPosition = new Vector3(sx , sy, 1f);
			}
			else
			{
				cursorTransform.localPosition = new Vector3(sx + 1f, sy + 1f , 1f);
			}
		}
		
		// Cursor AK -----------------
		posA = cursorTransform.position;
		posB = new Vector3(cursorTransform.position.x, cursorTransform.position.y, cursorTransform.position.z - 20f);
		globalPicketObject = null;
		RaycastHit hit;
		bool isHit = Physics.Linecast(posA, posB, out hit);
		if(isHit)
		{
			globalPicketObject = hit.collider.gameObject;
		}
		
		// The hover sound plays only when the hovered object changes to a non-null one that is not
		// a fieldObject.
		if(globalPicketObject != globalPicketObjectOLD)
		{
			globalPicketObjectOLD = globalPicketObject;
			if (globalPicketObject != null && O_Menu.findMenuObClonesVar == false && globalPicketObject.tag != "fieldObject")
			{
				O_Audio.soundSource.PlayOneShot(O_Audio.menu_MM);
			}
		}

	}

	// --------------------------------- Void CursorTexAnim -----------------------------------
	void CursorTexAnim(string whichCursor) // Cursor and Cursor Anim
	{
		GameObject cur = cursorTransform.Find("Cursor").gameObject;
		cur.renderer.sharedMaterial.mainTexture = cursorDefaultTex;
		cur.transform.localEulerAngles = new Vector3(0,0,0);
		
		// Movie Texture
		float columnCount = 16f;
		float rowCount = 1f;
		float animationSpeed = 18f;
		
		// 16 frames at 18 per second loop about every 0.89 s; at t = 1, frame 18 % 16 = 2 gives x
		// offset 0.125. These changes go to sharedMaterial, so every user of that material
		// animates too.
		float frame = Mathf.Floor(Time.time * animationSpeed);
			frame = frame % (columnCount * rowCount);
		
		Vector2 size = new Vector2 (1f/columnCount, 1f/rowCount);
		float column = Mathf.Floor(frame%(columnCount));
		float row = Mathf.Floor(frame/(columnCount));
		
		Vector2 offset = new Vector2 (column*size.x, 1f - size.y - row*size.y);
		cur.renderer.sharedMaterial.SetTextureOffset ("_MainTex", offset);
		cur.renderer.sharedMaterial.SetTextureScale ("_MainTex", size);
	}
		
	// --------------------------------- Void Start -----------------------------------
	void Start ()
	{
		// Caches the cursor, its transform and its body, which MoveCursor and SetCursors use on
		// every frame.
		cursor = gameObject; // Cursor
		cursorTransform = cursor.transform; // Cursor Transform
		body = cursorTransform.Find("Cursor").gameObject; // Сursor Object
		cursorDefaultTex = Resources.Load("Menu/Cursor/Cursor_Default") as Texture2D;
		
		SetCursors(whichCursor);
	}
}

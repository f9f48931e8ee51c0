/*
 * Removes every "_Gameplay" child named "Level", the root that Create.Level builds. Each such
 * level first has its "piece" children destroyed and its "fieldPlane" children dismantled, then is
 * destroyed itself.
 */
using UnityEngine;

public class Delete : MonoBehaviour {

	void Update () {
	}

	void Start () {
	}

	public static void Level () {
		GameObject obj = null;
			string name = "";

			GameObject gameplay = GameObject.Find ("_Gameplay");

			foreach (Transform child in gameplay.transform)
			{
				obj = child.gameObject;
				name = obj.gameObject.name;
	            if(name == "Level"){
					LevelChild(obj);
					Destroy (obj);

				}
			}
	}

	public static void LevelChild (GameObject obj) {
		GameObject objChild;
				string childName;
				
				foreach(Transform child in obj.transform)
				{
					objChild = child.gameObject;
					childName = objChild.gameObject.name;
					if(childName == "piece")
						Destroy(objChild);
					if(childName == "fieldPlane")
						FieldPlane(objChild);
				}
	}

	public static void FieldPlane (GameObject obj) {
		// DestroyImmediate removes the BoxCollider at once, with asset destruction allowed; the
		// O_FieldPlane and the object go at frame end.
		if (obj.GetComponent ("BoxCollider") != null)
			DestroyImmediate (obj.GetComponent ("BoxCollider"), true);
		O_FieldPlane cs = obj.GetComponent ("O_FieldPlane") as O_FieldPlane;
		Destroy (cs);
		Destroy (obj);
	}

}

/*
 * Shows a snapshot of the screen on a page model for two seconds. Start records the time, shows
 * the native indicator and starts ReadScreen, which grabs the frame into a texture, puts it on the
 * page, hides the Box children and plays the idle animation. Update destroys the object two
 * seconds after Start.
 */
using System.Collections;
using UnityEngine;

public class O_M_Page : MonoBehaviour
{
	public float timeCreated;
	public float timeLife;
	public GameObject body;
	public GameObject page;
	public AnimationClip clip;

	private void Update()
	{
		timeLife = Time.time - timeCreated;
		if (timeLife > 2) {
			Destroy(gameObject);
		}
	}

	private IEnumerator ReadScreen()
	{
		Rect rect = new Rect(0, 0, Screen.width, Screen.height);

		Debug.Log("rect = " + rect);
		Texture2D newTex;
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			if (iPhoneSettings.generation == iPhoneGeneration.iPad3Gen) {
				newTex =
					new Texture2D(2048, 2048, TextureFormat.RGB24, false);
			} else {
				newTex =
					new Texture2D(1024, 1024, TextureFormat.RGB24, false);
			}
		} else if (Application.platform == RuntimePlatform.Android) {
			newTex =
				new Texture2D(1024, 600, TextureFormat.RGB24, false);
		} else {
			newTex =
				new Texture2D(1024, 1024, TextureFormat.RGB24, false);
		}
		page = transform.Find("M_Page/Page").gameObject;

		// ReadPixels must run after the frame has finished rendering; the read rect is the smaller
		// of screen and texture, so a larger screen is cropped to the texture size.
		yield return new WaitForEndOfFrame();
		newTex.ReadPixels(new Rect(0, 0, Mathf.Min(rect.width, newTex.width), Mathf.Min(rect.height, newTex.height)), 0, 0, false);

		newTex.Compress(false);
		yield return null;
		newTex.Apply();

		page.renderer.material.mainTexture = newTex;
		transform.localPosition = new Vector3(0.005f, 0.005f, 5f);
		Boxes(gameObject);
		body = transform.Find("M_Page").gameObject;
		body.transform.localScale = new Vector3(Ratio.getCurrentRatio(), 1f, 1f);
		body.animation["idle"].speed = 0.6f;
		body.animation.Play("idle");

		CallNativeCode.HideIndicatorView();
	}

	private void Start()
	{
		timeCreated = Time.time;
		CallNativeCode.ShowIndicatorView();

		StartCoroutine(ReadScreen());
	}

	/// <summary>
	/// Recurses through every descendant, hiding the renderer of each one whose name starts with
	/// Box, compared ordinally.
	/// </summary>
	public static void Boxes(GameObject obj)
	{
		GameObject childObj;
		foreach (Transform child in obj.transform) {
			childObj = child.gameObject;
			if (childObj.name.StartsWith("Box", System.StringComparison.Ordinal)) {
				childObj.renderer.enabled = false;
			}

			Boxes(childObj);
		}
	}
}

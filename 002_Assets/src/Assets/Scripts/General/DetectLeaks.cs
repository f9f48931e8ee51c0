/*
 * Shows a debug overlay with how many engine objects of each kind are loaded, so that growth in
 * any count can be watched while the game runs. When showCounts is on, OnGUI draws a panel in the
 * bottom-right corner of the screen and calls Resources.FindObjectsOfTypeAll for each type on
 * every GUI event. Update separately counts the direct children of the /_Gameplay/Level object
 * each frame and stores the number in levelAmount for OnGUI to print.
 */
using System;
using UnityEngine;

public class DetectLeaks : MonoBehaviour {
    public int fpsCollect = 30;
    public bool showCounts;
    private GameObject level;
    private float dTime;
    private int levelAmount;

    public DetectLeaks()
    {
    }

    private void OnGUI()
    {
        if (!this.showCounts)
        {
            return;
        }
        // The 140 by 400 panel is placed so its right and bottom edges meet the screen's edges; on
        // a 1920 by 1080 screen it starts at x 1780, y 680.
        int width = 140;
        int height = 400;
        int x = Screen.width - width;
        int y = Screen.height - height;
        GUILayout.BeginArea(new Rect((float) x, (float) y, (float) width, (float) height));
        GUI.Box(new Rect(0f, 0f, (float) width, (float) height), string.Empty);
        // FindObjectsOfTypeAll also returns assets and inactive objects, not only objects in the
        // scene, so these totals include loaded resources that nothing in the scene uses.
        GUILayout.Label("All: " + Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Object)).Length, new GUILayoutOption[0]);
        GUILayout.Label("Textures: " + Resources.FindObjectsOfTypeAll(typeof(Texture)).Length, new GUILayoutOption[0]);
        GUILayout.Label("AudioClips: " + Resources.FindObjectsOfTypeAll(typeof(AudioClip)).Length, new GUILayoutOption[0]);
        GUILayout.Label("Meshes: " + Resources.FindObjectsOfTypeAll(typeof(Mesh)).Length, new GUILayoutOption[0]);
        GUILayout.Label("Materials: " + Resources.FindObjectsOfTypeAll(typeof(Material)).Length, new GUILayoutOption[0]);
        GUILayout.Label("GameObjects: " + Resources.FindObjectsOfTypeAll(typeof(GameObject)).Length, new GUILayoutOption[0]);
        GUILayout.Label("Components: " + Resources.FindObjectsOfTypeAll(typeof(Component)).Length, new GUILayoutOption[0]);
        GUILayout.Label("Fonts: " + Resources.FindObjectsOfTypeAll(typeof(Font)).Length, new GUILayoutOption[0]);
        GUILayout.Label("ScriptableObjects: " + Resources.FindObjectsOfTypeAll(typeof(ScriptableObject)).Length, new GUILayoutOption[0]);
        GUILayout.Label("AnimationClips: " + Resources.FindObjectsOfTypeAll(typeof(AnimationClip)).Length, new GUILayoutOption[0]);
        GUILayout.Label("AssetBundles: " + Resources.FindObjectsOfTypeAll(typeof(AssetBundle)).Length, new GUILayoutOption[0]);
        GUILayout.Label("Flares: " + Resources.FindObjectsOfTypeAll(typeof(Flare)).Length, new GUILayoutOption[0]);
        GUILayout.Label("PhysicMaterial: " + Resources.FindObjectsOfTypeAll(typeof(PhysicMaterial)).Length, new GUILayoutOption[0]);
        GUILayout.Label("Shader: " + Resources.FindObjectsOfTypeAll(typeof(Shader)).Length, new GUILayoutOption[0]);
        // This label runs no object query: it prints the child count cached by Update, and it
        // keeps showing the last value after the level object is gone.
        GUILayout.Label("levelAmount: " + this.levelAmount, new GUILayoutOption[0]);
        GUILayout.Label("TextAsset: " + Resources.FindObjectsOfTypeAll(typeof(TextAsset)).Length, new GUILayoutOption[0]);
        // This is a quality setting, not an object count.
        GUILayout.Label("maxQueuedFrames: " + QualitySettings.maxQueuedFrames, new GUILayoutOption[0]);
        GUILayout.EndArea();
    }

    private void Start()
    {
    }

    private void Update()
    {
        // The level is looked up by absolute path every frame; when the lookup returns null,
        // levelAmount keeps its old value.
        this.level = GameObject.Find("/_Gameplay/Level");
        if (this.level != null)
        {
            // The count is reset first so it reflects only the current children rather than a
            // running sum. Only direct children are counted, not grandchildren.
            this.levelAmount = 0;
            foreach (Transform child in this.level.transform)
            {
                this.levelAmount++;
            }
        }
    }
}

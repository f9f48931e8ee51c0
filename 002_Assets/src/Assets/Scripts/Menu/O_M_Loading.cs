/*
 * Runs the start-up screen. Awake reads the language and loads the text tables, the Start
 * coroutine loads the splash, loading and message textures in turn, and Update steps through a
 * fade sequence keyed by levelBeh. The sequence fades the splash in and out, swaps in the loading
 * picture, starts loading the gameplay scene additively, then fades out and destroys the loader.
 * Update waits in states 0 and 40 until Start has delivered the texture it needs, so the two run
 * side by side.
 */
using UnityEngine;
using System.Collections;

public class O_M_Loading : MonoBehaviour
{
    private float timeCr;
    private float alpha;
    private GameObject Camera2d;
    private GameObject back;
    private GameObject plane;
    private GameObject plane2;
    public Texture2D splash1;
    public Texture2D loading;
    public string pathToTexFile;
    public string language;
    public WWW www;
    public string pathToFile;
    /// <summary>
    /// Fade state: -1 waits on the native modules, 0 waits for the splash, and 10 to 30 fade the
    /// splash in, hold it and fade it out. States 40 to 71 show the loading picture and load the
    /// game, and 80 clears up.
    /// </summary>
    public int levelBeh;
    public static Texture2D ShortMessagesTex;
    private void Update()
    {
        float deltaTime = Time.deltaTime;
        // The two planes spin in opposite directions at 20 degrees per second for as long as the
        // screen exists.
        plane.transform.Rotate(0f, 0f, 20f * deltaTime);
        plane2.transform.Rotate(0f, 0f, -20f * deltaTime);

        // Start sets state -1 only on iPhone; it holds until the native modules report inactive.
        if (!CallNativeCode.bfgModulesIsActive() && levelBeh == -1)
        {
            levelBeh = 0;
        }

        // A click while the splash is showing blacks it out and jumps to the fade-out state.
        switch (levelBeh)
        {
            case 10:
            case 20:
            case 30:
                if (Input.GetMouseButtonDown(0))
                {
                    back.GetComponent<Renderer>().sharedMaterial.color = new Color(0f, 0f, 0f, 1f);
                    levelBeh = 30;
                }
                break;
        }

        switch (levelBeh)
        {
            case 0:
                if (splash1 != null)
                {
                    back.GetComponent<Renderer>().sharedMaterial.mainTexture = splash1;
                    levelBeh = 10;
                }
                break;
            case 10:
                // Fades brightness toward white with the alpha channel kept at 1. The state
                // changes only once CurveValue3 brings alpha exactly to 1.
                alpha = Utilites.CurveValue3(alpha, 1f, 0.5f);
                back.GetComponent<Renderer>().sharedMaterial.color = new Color(alpha, alpha, alpha, 1f);
                if (alpha == 1f)
                {
                    levelBeh = 20;
                    timeCr = Time.time;
                }
                break;
            case 20:
                if (Time.time - timeCr > 1f)
                {
                    levelBeh = 30;
                }
                break;
            case 30:
                alpha = Utilites.CurveValue3(alpha, 0f, 0.5f);
                back.GetComponent<Renderer>().sharedMaterial.color = new Color(alpha, alpha, alpha, 1f);
                if (alpha == 0f)
                {
                    levelBeh = 40;
                    timeCr = Time.time;
                }
                break;
            case 40:
                // Start sets loading after the splash, so this state waits for it. The splash
                // texture is destroyed once it has been replaced.
                if (loading != null)
                {
                    back.GetComponent<Renderer>().sharedMaterial.mainTexture = loading;
                    if (splash1 != null)
                    {
                        Destroy(splash1);
                    }
                    levelBeh = 50;
                    CallNativeCode.ShowIndicatorView();
                }
                break;
            case 50:
                alpha = Utilites.CurveValue3(alpha, 1f, 0.5f);
                back.GetComponent<Renderer>().sharedMaterial.color = new Color(alpha, alpha, alpha, 1f);
                if (alpha == 1f)
                {
                    levelBeh = 60;
                    // The gameplay scene starts loading only after the loading picture is fully
                    // shown.
                    StartCoroutine(LoadGame());
                    timeCr = Time.time;
                }
                break;
            case 60:
                if (Time.time - timeCr > 2f)
                {
                    levelBeh = 70;
                }
                break;
            case 70:
            case 71:
                // These states fade the alpha channel rather than brightness. State 71 marks that
                // the native indicator was hidden once alpha dropped under 0.4, so it is hidden
                // only once.
                alpha = Utilites.CurveValue3(alpha, 0f, 0.9f);
                back.GetComponent<Renderer>().sharedMaterial.color = new Color(1f, 1f, 1f, alpha);
                if (alpha == 0f)
                {
                    levelBeh = 80;
                    timeCr = Time.time;
                }
                if (alpha < 0.4f && levelBeh == 70)
                {
                    levelBeh = 71;
                    CallNativeCode.HideIndicatorView();
                }
                break;
            case 80:
                // Removes the loading texture and the loader object itself.
                Destroy(loading);
                Destroy(gameObject);
                break;
        }
    }

    private IEnumerator LoadGame()
    {
        // Loads "_Gameplay" additively, so the loader stays in place until state 80 destroys it.
        // The loop yields every frame until loading is done.
        AsyncOperation async = Application.LoadLevelAdditiveAsync("_Gameplay");
        while (!async.isDone)
        {
            yield return 0;
        }
    }

    private void OnGUI()
    {

    }

    /// <summary>
    /// Stores the request in the www field; callers read the texture from www after yielding on
    /// this coroutine.
    /// </summary>
    private IEnumerator LoadTexture(string url)
    {
        www = new WWW(url);
        yield return www;
    }

    /// <summary>
    /// Loads textures one after another: first the splash (a separate image in demo builds), then
    /// the localized loading image, then ShortMessages. ShortMessages is decoded into a new 512 by
    /// 1024 ARGB32 texture held in a static field.
    /// </summary>
    private IEnumerator Start()
    {
        timeCr = Time.time;
        alpha = 0f;
        Camera2d = gameObject.transform.Find("Camera2d").gameObject;
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // iPhone gets a small camera offset; other platforms keep the camera at the origin on
            // x and y.
            Camera2d.transform.localPosition = new Vector3(-0.005f, -0.005f, 10f);
        }
        else
        {
            Camera2d.transform.localPosition = new Vector3(0f, 0f, 10f);
        }
        back = gameObject.transform.Find("M_Loading/Back").gameObject;
        plane = gameObject.transform.Find("M_Loading/plane").gameObject;
        plane2 = gameObject.transform.Find("M_Loading/plane2").gameObject;
        back.GetComponent<Renderer>().sharedMaterial.color = new Color(0f, 0f, 0f, 1f);
        plane.GetComponent<Renderer>().sharedMaterial.color = new Color(1f, 1f, 1f, 0f);
        plane2.GetComponent<Renderer>().sharedMaterial.color = new Color(1f, 1f, 1f, 0f);
        if (CallNativeCode.isDemoBuild())
        {
            pathToTexFile = PathUtils.GetStreamPath() + "/Splash/SplashAppleDemo.jpg";
        }
        else
        {
            pathToTexFile = PathUtils.GetStreamPath() + "/Splash/splash_1.png";
        }
        yield return StartCoroutine(LoadTexture(pathToTexFile));
        splash1 = www.texture;
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            levelBeh = -1;
        }

        Debug.Log("----------------------------------Application.dataPath = " + Application.dataPath);
        Debug.Log("----------------------------------Application.persistentDataPath = " + Application.persistentDataPath +
                  "/../shared_prefs");
        Debug.Log("----------------------------------Application.streamingAssetsPath = " + Application.streamingAssetsPath);
        Debug.Log("----------------------------------Application.temporaryCachePath = " + Application.temporaryCachePath);
        pathToTexFile = PathUtils.GetStreamPath() + "/Language/" + language + "/Loading.jpg";
        yield return StartCoroutine(LoadTexture(pathToTexFile));
        loading = www.texture;
        back.GetComponent<Renderer>().sharedMaterial.color = new Color(0f, 0f, 0f, 1f);
        pathToTexFile = PathUtils.GetStreamPath() + "/Language/" + language + "/ShortMessages.png";
        yield return StartCoroutine(LoadTexture(pathToTexFile));
        ShortMessagesTex = new Texture2D(512, 1024, TextureFormat.ARGB32, false);
        www.LoadImageIntoTexture(ShortMessagesTex);
    }

    /// <summary>
    /// Reads the language from Settings.plist, defaulting to English when the file is missing, then
    /// passes it to O_Menu and loads the text tables. Awake runs before Start, so language is set
    /// before Start uses it to build the localized texture paths. A missing Config.plist leaves the
    /// full-screen flag true.
    /// </summary>
    private void Awake()
    {
        string configFullPath = PathUtils.GetPathConfig() + "/Config.plist";
        Hashtable configData = new Hashtable();
        bool isFullScreen;
        if (System.IO.File.Exists(configFullPath))
        {
            PListSerializer.LoadPlistFromFile(configFullPath, configData);
            isFullScreen = (bool) configData["FullScreen"];
        }
        else
        {
            isFullScreen = true;
        }
        Debug.Log("Screen.currentResolution.width = " +
                  Screen.currentResolution.width);
        Debug.Log("Screen.currentResolution.height = " +
                  Screen.currentResolution.height);
        CallNativeCode.ShowDashboard();

        string settingsPath = PathUtils.GetAppPath() + "/Settings.plist";
        Hashtable settingsData = new Hashtable();
        if (System.IO.File.Exists(settingsPath))
        {
            PListSerializer.LoadPlistFromFile(settingsPath, settingsData);
            language = (string)settingsData["Language"];
        }
        else
        {
            language = "English";
        }
        O_Menu.SetPathes();
        O_Menu.language = language;
        text.Load();
    }
}

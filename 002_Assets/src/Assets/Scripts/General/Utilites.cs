/*
 * Shared static helpers used across the game: easing and movement scaled by frame time, clamping,
 * recursive child search, tinting through mesh vertex colors or materials, sprite-sheet frame
 * selection by rewriting mesh UVs, smooth yaw turning, line-of-sight checks, waypoint choice and
 * typed player-name input. Most take a GameObject and act directly on its transform, renderer or
 * mesh, and several recurse through every descendant. Helpers that multiply by Time.deltaTime give
 * per-second rates and assume one call per frame. Some read or move state held elsewhere, such as
 * O_Menu.pivot, O_Menu.cheats, O_Menu.menuClone and the O_Cursor objects.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public class Utilites : MonoBehaviour
{
    public Utilites()
    {
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// Eases with a minus factor of 1, so the result is not negated.
    /// </summary>
    public static float CurveValue(float current, float destination, float curve)
    {
        return CurveValue(current, destination, curve, 1);
    }

    /// <summary>
    /// Moves current a fraction of the remaining gap toward destination. curve becomes a divisor by
    /// dividing it by deltaTime and by 10: with curve 5 at deltaTime 0.02 the divisor is 25, so one
    /// call from 0 toward 100 returns 4. A shorter frame gives a larger divisor. The result is then
    /// multiplied by minus, so passing -1 returns the negated value.
    /// </summary>
    public static float CurveValue(float current, float destination, float curve, int minus)
    {
        curve = curve / Time.deltaTime / 10f;
        current += (destination - current) / curve;
        current = minus * current;
        return current;
    }

    /// <summary>
    /// Moves current toward destination at a steady curve units per second and stops exactly on it.
    /// With curve 10 at deltaTime 0.1 the step is 1; from 0 toward 0.5 that step would overshoot,
    /// so 0.5 is returned.
    /// </summary>
    public static float CurveValue3(float current, float destination, float curve)
    {
        curve = curve * Time.deltaTime;
        float step = curve * Mathf.Sign(destination - current);
        if (Mathf.Abs(step) > Mathf.Abs(destination - current))
        {
            current = destination;
            return current;
        }
        current += step;
        return current;
    }

    /// <summary>
    /// Returns the first amount characters, or an empty string when name is shorter: CutName("dia",
    /// 4) is empty, not "dia".
    /// </summary>
    public static string CutName(string name, int amount)
    {
        string result = string.Empty;
        if (name.Length >= amount)
        {
            result = name.Substring(0, amount);
        }
        return result;
    }

    public static float Distance(GameObject obj1, GameObject obj2)
    {
        return Vector3.Distance(obj1.transform.position, obj2.transform.position);
    }

    /// <summary>
    /// Moves the shared O_Menu.pivot object to obj1's x and y at obj2's z, then measures the
    /// distance to obj2. The result is therefore the distance in the XY plane with depth ignored,
    /// and the pivot stays where it was put.
    /// </summary>
    public static float DistanceZ(GameObject obj1, GameObject obj2)
    {
        GameObject pivot = O_Menu.pivot;
        float x = obj1.transform.position.x;
        float y = obj1.transform.position.y;
        float z = obj2.transform.position.z;
        pivot.transform.position = new Vector3(x, y, z);
        return Vector3.Distance(pivot.transform.position, obj2.transform.position);
    }

    /// <summary>
    /// Each object tagged particle receives ApplyDamage(1); the Length check only skips the loop
    /// when there are none.
    /// </summary>
    public static void D_Particles()
    {
        GameObject[] particles = GameObject.FindGameObjectsWithTag("particle");
        if (particles.Length > 0)
        {
            foreach (GameObject particle in particles)
            {
                particle.gameObject.SendMessage("ApplyDamage", 1f);
            }
        }
    }

    /// <summary>
    /// Searches depth-first: at each level a direct Find comes before descending into the children
    /// in order, so a match near the top wins over a deeper one. Returns null when nothing matches.
    /// </summary>
    public static Transform deepSearch(Transform t, string s)
    {
        Transform found = t.Find(s);
        if (found)
        {
            return found;
        }
        foreach (Transform child in t)
        {
            found = deepSearch(child, s);
            if (found)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// Clamps val to the range lo to hi. When lo is greater than hi, the hi check runs last and
    /// wins: FixValue(5, 10, 3) returns 3.
    /// </summary>
    public static float FixValue(float val, float lo, float hi)
    {
        if (val < lo)
        {
            val = lo;
        }
        if (val > hi)
        {
            val = hi;
        }
        return val;
    }

    /// <summary>
    /// Returns the waypoint nearest the player that seeker can see, or player itself when none
    /// qualifies or every waypoint is 10000 or more away. First each waypoint's Cube child is
    /// painted white. Inside the loop the current best is painted blue before each test, which does
    /// nothing while that is still player, and the final pick is painted red. Every waypoint needs
    /// a Cube child, or the lookup throws.
    /// </summary>
    public static GameObject FindWayPoint(GameObject seeker, GameObject player)
    {
        GameObject nearest = player;
        float minDistance = 10000f;
        GameObject[] wayPoints = GameObject.FindGameObjectsWithTag("WayPoint");
        foreach (GameObject wayPoint in wayPoints)
        {
            GameObject cube = wayPoint.transform.Find("Cube").gameObject;
            cube.renderer.sharedMaterial.color = Color.white;
        }
        foreach (GameObject wayPoint in wayPoints)
        {
            MarkWayPoint(nearest, player, 0f);
            float distance = Distance(wayPoint, player);
            if (distance < minDistance)
            {
                if (EntityVisible(seeker, wayPoint))
                {
                    minDistance = distance;
                    nearest = wayPoint;
                }
            }
        }
        MarkWayPoint(nearest, player, 1f);
        return nearest;
    }

    /// <summary>
    /// Adds the key, or overwrites its value if it is already present, so no duplicate-key
    /// exception is raised.
    /// </summary>
    public static void HashSet(Hashtable hash, string key, object val)
    {
        if (hash.Contains(key))
        {
            hash[key] = val;
        }
        else
        {
            hash.Add(key, val);
        }
    }

    public static void HideEntity(GameObject entity)
    {
        entity.SetActiveRecursively(false);
    }

    /// <summary>
    /// Hides the object by shrinking it to 0.0001 rather than deactivating it, so it stays active
    /// with its scripts and colliders. show restores the 0.6 width used for buttons.
    /// </summary>
    public static void HS_Button(GameObject obj, bool show)
    {
        if (show)
        {
            obj.transform.localScale = new Vector3(0.6f, 1f, 1f);
        }
        else
        {
            obj.transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
        }
    }

    /// <summary>
    /// Follows the O_Menu.cheats flag: shown means active at button scale, and hidden means
    /// inactive and scaled to zero.
    /// </summary>
    public static void HS_CheatsButton(GameObject button)
    {
        if (O_Menu.cheats)
        {
            button.SetActiveRecursively(true);
            button.transform.localScale = new Vector3(0.6f, 1f, 1f);
        }
        else
        {
            button.SetActiveRecursively(false);
            button.transform.localScale = new Vector3(0f, 0f, 0f);
        }
    }

    /// <summary>
    /// Shows the object at unit scale or hides it at zero scale; it stays active either way.
    /// </summary>
    public static void HS_Diam(GameObject obj, bool show)
    {
        if (show)
        {
            obj.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else
        {
            obj.transform.localScale = new Vector3(0f, 0f, 0f);
        }
    }

    /// <summary>
    /// Takes the current name and returns the updated one. A Backspace press removes the last
    /// character and returns at once, which drops any characters typed in the same frame. Otherwise
    /// only letters and digits from Input.inputString are appended, and the name is cut to 9
    /// characters: "ABCDEFGH" plus typed "xy" becomes "ABCDEFGHx".
    /// </summary>
    public static string InputPlayerName(string name)
    {
        if (Input.GetKeyDown(KeyCode.Backspace))
        {
            if (name.Length != 0)
            {
                name = name.Substring(0, name.Length - 1);
            }
            return name;
        }
        string inputString = Input.inputString;
        for (int i = 0; i < inputString.Length; i++)
        {
            char character = inputString[i];
            if (char.IsLetter(character) || char.IsDigit(character))
            {
                name = name + character;
            }
        }
        if (name.Length > 9)
        {
            name = name.Substring(0, 9);
        }
        return name;
    }

    /// <summary>
    /// size 1 paints the Cube child red and any other size paints it blue. Nothing happens when
    /// wayPoint is the player. The color is set on the shared material.
    /// </summary>
    public static void MarkWayPoint(GameObject wayPoint, GameObject player, float size)
    {
        if (wayPoint != player)
        {
            GameObject cube = wayPoint.transform.Find("Cube").gameObject;
            if (size == 1f)
            {
                cube.renderer.sharedMaterial.color = Color.red;
            }
            else
            {
                cube.renderer.sharedMaterial.color = Color.blue;
            }
        }
    }

    /// <summary>
    /// Перемещение объекта
    /// </summary>
    public static void MoveEntity(GameObject obj1, float x, float y, float z)
    {
        // x, y and z are speeds per second; multiplying by deltaTime turns them into this frame's
        // step, applied in the object's local space, which is Translate's default.
        float deltaTime = Time.deltaTime;
        obj1.transform.Translate(x * deltaTime, y * deltaTime, z * deltaTime);
    }

    /// <summary>
    /// Покраска меша
    /// </summary>
    public static void MeshColor(GameObject obj, float r, float g, float b, float a)
    {
        // Tints by writing one vertex color per vertex, so shaders that ignore vertex colors show
        // no change. Objects without a MeshFilter are skipped. Reading .mesh gives this object its
        // own mesh copy, so other objects that share the mesh are not affected.
        MeshFilter filter = obj.GetComponent<MeshFilter>();
        if (filter)
        {
            Mesh mesh = obj.GetComponent<MeshFilter>().mesh;
            Vector3[] vertices = mesh.vertices;
            Color[] colorArray = new Color[vertices.Length];
            for (int i = 0; i < vertices.Length; i++)
            {
                colorArray[i] = new Color(r, g, b, a);
            }
            mesh.colors = colorArray;
        }
    }

    /// <summary>
    /// Покраска меша O L D
    /// </summary>
    public static void MeshColorOLD(GameObject obj, float r, float g, float b, float a)
    {
        MeshFilter filter = obj.GetComponent<MeshFilter>();
        if (filter)
        {
            Mesh mesh = filter.mesh;
            Vector3[] vertices = mesh.vertices;
            Color[] colorArray = new Color[vertices.Length];
            for (int i = 0; i < vertices.Length; i++)
            {
                colorArray[i] = new Color(r, g, b, a);
            }
            mesh.colors = colorArray;
            filter.mesh = mesh;
        }
    }

    /// <summary>
    ///Разворот диаманта 
    /// </summary>
    public static void RotateDiam(Transform objTr, float roll)
    {
        // roll is in degrees per second around the local Z axis.
        objTr.Rotate(0f, 0f, roll * Time.deltaTime);
    }

    /// <summary>
    /// Установка аниматоров для Diam 
    /// </summary>
    public static void RotateAnimDiam(GameObject obj, int tip)
    {
        // Walks every descendant. Children whose names start with d get the current diamond frame
        // from mat.timeDiamCadr and a spin around Z: 20 degrees per second for names starting with
        // diam or diamL, and -20 for names starting with diamR. The recursive call passes 0 as
        // tip.
        string prefix;
        float speed = 0f;
        foreach (Transform childTr in obj.transform)
        {
            GameObject child = childTr.gameObject;
            prefix = CutName(child.name, 1);
            if (prefix == "d")
            {
                prefix = CutName(child.name, 4);
                if (prefix == "diam")
                {
                    speed = 20f;
                }
                prefix = CutName(child.name, 5);
                if (prefix == "diamL")
                {
                    speed = 20f;
                }
                if (prefix == "diamR")
                {
                    speed = -20f;
                }
                // This writes the UVs of the shared mesh, so every object using that mesh shows
                // the same frame.
                SetTextureCadrSM(child, mat.timeDiamCadr);
                child.transform.Rotate(0f, 0f, speed * Time.deltaTime);
            }
            RotateAnimDiam(child, 0);
        }
    }

    public static void Rotate(GameObject obj1, float x, float y, float z)
    {
        // Sets an absolute local rotation, whereas Turn adds a rotation per second.
        obj1.transform.localEulerAngles = new Vector3(x, y, z);
    }

    public static void Turn(GameObject obj1, float x, float y, float z)
    {
        float deltaTime = Time.deltaTime;
        obj1.transform.Rotate(x * deltaTime, y * deltaTime, z * deltaTime);
    }

    /// <summary>
    /// Recurses over all descendants. Each one whose name starts with diam gets the mat.diamBlue
    /// material and a new FX_MenuDiam with tip 1, or tip -1 when the name starts with diamR.
    /// </summary>
    public static void SetAnimDiam(GameObject obj)
    {
        string prefix;
        foreach (Transform childTr in obj.transform)
        {
            GameObject child = childTr.gameObject;
            prefix = CutName(child.name, 4);
            if (prefix == "diam")
            {
                child.renderer.material = mat.diamBlue;
                child.AddComponent("FX_MenuDiam");
                FX_MenuDiam diam = child.GetComponent("FX_MenuDiam") as FX_MenuDiam;
                diam.tip = 1;
                prefix = CutName(child.name, 5);
                if (prefix == "diamL")
                {
                    diam.tip = 1;
                }
                if (prefix == "diamR")
                {
                    diam.tip = -1;
                }
            }
            Utilites.SetAnimDiam(child);
        }
    }

    /// <summary>
    /// Установка диамата как maindiam
    /// </summary>
    public static Transform SetDiamTransform(GameObject parent, string patch)
    {
        // Sets the shared material slot, so no material copy is made. Throws if patch names no
        // child.
        GameObject target = parent.transform.Find(patch).gameObject;
        target.renderer.sharedMaterial = mat.diamBlue;
        return target.transform;
    }

    public static void SetPosition(GameObject obj1, GameObject obj2, int tip)
    {
        // Copies the world position. With tip 1, obj2's world rotation is also written as obj1's
        // local rotation; the two match only when obj1's parent is unrotated.
        obj1.transform.position = obj2.transform.position;
        if (tip == 1)
        {
            obj1.transform.localEulerAngles = obj2.transform.eulerAngles;
        }
    }

    /// <summary>
    /// Shows the text.tips entry stored under textName on the goName child; a missing key gives
    /// null. When mat is given, it replaces the shared material.
    /// </summary>
    public static void SetText(string goName, GameObject parent, string textName, Material mat = null)
    {
        GameObject textMesh = parent.transform.Find(goName).gameObject;
        U_Text(textMesh, (string)text.tips[textName]);
        if (mat != null)
        {
            textMesh.renderer.sharedMaterial = mat;
        }
    }

    /// <summary>
    /// Uses the same frame mapping as SetTextureCadr with edge trimming always on, but writes the
    /// UVs into the mesh that is passed in.
    /// </summary>
    public static void SetTextureCadrM(GameObject obj, int cadr, Mesh mesh)
    {
        Vector2 scale = obj.renderer.sharedMaterial.mainTextureScale;
        float width = obj.renderer.sharedMaterial.mainTexture.width;
        float height = obj.renderer.sharedMaterial.mainTexture.height;
        float columns = Mathf.Floor(width / (width * scale.x));
        float rows = Mathf.Floor(height / (height * scale.y));
        float row = Mathf.Ceil(cadr / columns);
        float column = cadr - (row - 1f) * columns;
        Vector3[] vertices = mesh.vertices;
        Vector2[] uvs = new Vector2[vertices.Length];
        float u, v;
        float cut = 1.032f;
        for (int i = 0; i < uvs.Length; i++)
        {
            u = Mathf.Floor(vertices[i].x) / cut - (cut - 1f) / 2f;
            v = Mathf.Floor(vertices[i].y) / cut - (cut - 1f) / 2f;
            uvs[i] = new Vector2(column - 1f - u, 1f - row + v + rows);
        }
        mesh.uv = uvs;
    }

    /// <summary>
    /// Trims the frame edges by default.
    /// </summary>
    public static void SetTextureCadr(GameObject obj, int cadr)
    {
        SetTextureCadr(obj, cadr, true);
    }

    /// <summary>
    /// Shows frame cadr of a sprite sheet, counted from 1 left to right and then top to bottom. The
    /// grid comes from mainTextureScale: a scale of 0.25 by 0.5 gives 4 columns and 2 rows. For
    /// cadr 6, row = ceil(6 / 4) = 2 and column = 6 - 4 = 2.
    /// </summary>
    public static void SetTextureCadr(GameObject obj, int cadr, bool cutPixel)
    {
        Vector2 scale = obj.renderer.sharedMaterial.mainTextureScale;
        float width = obj.renderer.sharedMaterial.mainTexture.width;
        float height = obj.renderer.sharedMaterial.mainTexture.height;
        float columns = Mathf.Floor(width / (width * scale.x));
        float rows = Mathf.Floor(height / (height * scale.y));
        float row = Mathf.Ceil(cadr / columns);
        float column = cadr - (row - 1f) * columns;
        // .mesh gives this object its own mesh copy, so only this object changes frame.
        Mesh mesh = obj.GetComponent<MeshFilter>().mesh;
        Vector3[] vertices = mesh.vertices;
        Vector2[] uvs = new Vector2[vertices.Length];
        float u, v;
        float cut = 1f;
        if (cutPixel)
        {
            cut = 1.032f;
        }
        // Vertex coordinates are floored, so a unit quad centred on the origin, with corners at
        // ±0.5, yields -1 and 0. These select the two edges of the chosen tile in tile units, and
        // the material's texture scale then shrinks them to one tile. With cut 1.032 the edges
        // become about -0.985 and -0.016, which pulls the UVs in by about 1.6% on each side, away
        // from the tile border.
        for (int i = 0; i < uvs.Length; i++)
        {
            u = Mathf.Floor(vertices[i].x) / cut - (cut - 1f) / 2f;
            v = Mathf.Floor(vertices[i].y) / cut - (cut - 1f) / 2f;
            uvs[i] = new Vector2(column - 1f - u, 1f - row + v + rows);
        }
        mesh.uv = uvs;
    }

    /// <summary>
    /// Same mapping as SetTextureCadr with trimming, but it edits sharedMesh, so every object using
    /// that mesh changes frame together.
    /// </summary>
    public static void SetTextureCadrSM(GameObject obj, int cadr)
    {
        Vector2 scale = obj.renderer.sharedMaterial.mainTextureScale;
        float width = obj.renderer.sharedMaterial.mainTexture.width;
        float height = obj.renderer.sharedMaterial.mainTexture.height;
        float columns = Mathf.Floor(width / (width * scale.x));
        float rows = Mathf.Floor(height / (height * scale.y));
        float row = Mathf.Ceil(cadr / columns);
        float column = cadr - (row - 1f) * columns;
        Mesh mesh = obj.GetComponent<MeshFilter>().sharedMesh;
        Vector3[] vertices = mesh.vertices;
        Vector2[] uvs = new Vector2[vertices.Length];
        float u, v;
        float cut = 1.032f;
        for (int i = 0; i < uvs.Length; i++)
        {
            u = Mathf.Floor(vertices[i].x) / cut - (cut - 1f) / 2f;
            v = Mathf.Floor(vertices[i].y) / cut - (cut - 1f) / 2f;
            uvs[i] = new Vector2(column - 1f - u, 1f - row + v + rows);
        }
        mesh.uv = uvs;
    }

    /// <summary>
    /// Направление объекта на цель
    /// </summary>
    public static bool PointSmoothY(GameObject obj1, GameObject obj2, float smooth)
    {
        float angle;
        bool result = false;
        float deltaTime = Time.deltaTime;
        // Turns obj1 toward obj2's world yaw with zero pitch and roll, covering the fraction
        // deltaTime * smooth of the remaining turn on each call. Returns true once the two yaws
        // are within 20 degrees, counting wrap-around: 355 and 5 differ by 350, which folds to 10.
        float y = obj2.transform.eulerAngles.y;
        Quaternion to = Quaternion.Euler(0f, y, 0f);
        obj1.transform.rotation = Quaternion.Lerp(obj1.transform.rotation, to, deltaTime * smooth);
        angle = Mathf.Abs(obj1.transform.eulerAngles.y - obj2.transform.eulerAngles.y);
        if (angle > 180f) angle = 360f - angle;
        if (angle < 20f)
        {
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Compares local yaws while applying the turn to the world rotation, and uses a 10 degree
    /// threshold.
    /// </summary>
    public static bool PointSmoothYOLD(GameObject obj1, GameObject obj2, float smooth)
    {
        float angle;
        bool result = false;
        float y = obj2.transform.localEulerAngles.y;
        Quaternion to = Quaternion.Euler(0f, y, 0f);
        obj1.transform.rotation = Quaternion.Lerp(obj1.transform.rotation, to, Time.deltaTime * smooth);
        float current = obj1.transform.localEulerAngles.y;
        angle = Mathf.Abs(y - current);
        if (angle > 180f) angle = 360f - angle;
        if (angle < 10f)
        {
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Показать сущность
    /// </summary>
    public static void ShowEntity(GameObject entity)
    {
        entity.SetActiveRecursively(true);
    }

    public static void ShowMenu(GameObject obj)
    {
        // The previous menu clone is removed before obj is activated. Destroy completes at the end
        // of the frame, so both exist until then.
        if (O_Menu.menuClone != null)
        {
            UnityEngine.Object.Destroy(O_Menu.menuClone);
        }
        obj.SetActiveRecursively(true);
    }

    /// <summary>
    /// Линия прямой видимости между двумя сущностями
    /// </summary>
    public static bool EntityVisible(GameObject obj1, GameObject obj2)
    {
        RaycastHit hit;
        bool visible = false;
        Vector3 start = obj1.transform.position;
        Vector3 end = obj2.transform.position;
        // Only the first collider on the line from obj1 to obj2 counts. obj2 is visible when that
        // collider's name equals obj2's name, so a different object with the same name also
        // passes. With no hit at all, for example when obj2 has no collider, the result is false.
        bool hitSomething = Physics.Linecast(start, end, out hit);
        if (hitSomething)
        {
            string hitName = hit.collider.name;
            string targetName = obj2.name;
            visible = false;
            if (hitName == targetName)
            {
                visible = true;
            }
        }
        return visible;
    }

    /// <summary>
    /// Прозрачность сущности
    /// </summary>
    public static void EntityAlpha(GameObject obj, float alpha)
    {
        // Also resets the tint to white.
        EntityColor(obj, 1f, 1f, 1f, alpha);
    }

    /// <summary>
    /// Прозрачность сущности. Число или Bool(Проверка)
    /// </summary>
    public static void EntityAlpha(GameObject obj, bool alphaB)
    {
        // true maps to fully opaque and false to fully transparent.
        float alpha = !alphaB ? 0f : 1f;
        EntityAlpha(obj, alpha);
    }

    /// <summary>
    /// Paints obj and every descendant through MeshColor. Objects without a MeshFilter are skipped,
    /// but their children are still visited.
    /// </summary>
    public static void EntityColor(GameObject obj, float r, float g, float b, float a)
    {
        MeshColor(obj, r, g, b, a);
        foreach (Transform childTr in obj.transform)
        {
            GameObject child = childTr.gameObject;
            MeshColor(child, r, g, b, a);
            EntityColor(child, r, g, b, a);
        }
    }

    /// <summary>
    /// Прозрачность сущности
    /// </summary>
    public static void EntityMatAlpha(GameObject obj, float alpha)
    {
        // Uses .material, which gives each renderer its own material instance, and sets white with
        // the given alpha on obj and all its descendants.
        Renderer rend = obj.GetComponent<Renderer>();
        if (rend)
        {
            obj.renderer.material.color = new Color(1f, 1f, 1f, alpha);
        }
        foreach (Transform childTr in obj.transform)
        {
            GameObject child = childTr.gameObject;
            rend = child.GetComponent<Renderer>();
            if (rend)
            {
                child.renderer.material.color = new Color(1f, 1f, 1f, alpha);
            }
            EntityMatAlpha(child, alpha);
        }
    }

    /// <summary>
    /// Текст
    /// </summary>
    public static void U_Text(GameObject textMesh, string text)
    {
        // textMesh must have a SpriteTextMesh, otherwise this line throws a
        // NullReferenceException.
        textMesh.GetComponent<SpriteTextMesh>().Text = text;
    }

    /// <summary>
    /// Текст
    /// </summary>
    public static void U_Text(GameObject textMesh, string text, Material mat)
    {
        textMesh.GetComponent<SpriteTextMesh>().Text = text;
        textMesh.renderer.material = mat;
    }

    public static void WriteFile()
    {
        string path = @"c:\111111111.txt";
        float x = O_Cursor.cursor.transform.localPosition.x;
        float y = O_Cursor.cursor.transform.localPosition.y;
        using (StreamWriter sw = File.AppendText(path))
        {
            // Appends one line per call containing the cursor's local x and y inside a case
            // statement written as text. The invariant culture keeps a dot as the decimal
            // separator whatever the system locale.
            sw.WriteLine("case :Create.Flash( " + x.ToString(System.Globalization.CultureInfo.InvariantCulture) + "f , " + y.ToString(System.Globalization.CultureInfo.InvariantCulture) + "f , 1.0f ,  0 , gameObject );break;");
        }
    }
}
